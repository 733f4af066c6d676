// Example: does the part of the bridge test form. Creates AssemblyInfo (which connects to the CCC
// runtime's graphics caste), calls each member and prints what comes back.
using System;
using ACEAssembly;
using PRIRETIA.ACE.LOG.Foundation;

namespace ACEAssembly.Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            // The colour profile index defaults to 1. A non-numeric first argument makes int.Parse
            // throw FormatException before any connection is made.
            int profile = args.Length > 0 ? int.Parse(args[0]) : 1;

            AssemblyInfo info = new AssemblyInfo();
            Console.WriteLine("UI culture: '{0}'", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            Console.WriteLine("GetCanRunDOT: {0}", info.GetCanRunDOT());

            int temperature;
            info.GetGPUTemperature(out temperature);
            Console.WriteLine("GetGPUTemperature: {0}", temperature);

            float gpu, gpuMin, gpuMax, mem, memMin, memMax;
            bool limits = info.GetDefMinMaxClock(out gpu, out gpuMin, out gpuMax, out mem, out memMin, out memMax);
            Console.WriteLine("GetDefMinMaxClock: {0} core {1} [{2}..{3}] memory {4} [{5}..{6}]", limits, gpu, gpuMin, gpuMax, mem, memMin, memMax);

            info.SetClk(100, 450);
            // A second AssemblyInfo reads the clocks back, so the printed values show what the
            // runtime kept rather than anything held in info.
            new AssemblyInfo().GetClk(out gpu, out mem);
            Console.WriteLine("SetClk(100, 450), kept by the runtime: core {0} memory {1}", gpu, mem);

            // The colour step is skipped when DesktopAttribute is null. Otherwise profile must be
            // a valid index into it, or the name lookup below fails.
            if (info.DesktopAttribute != null)
            {
                info.SetVIVIDStatus(profile);
                info.ApplyValue();
                Console.WriteLine("SetVIVIDStatus({0}) '{1}' put and applied", profile, info.DesktopAttribute[profile].GetName());
            }

            info.SetDefaultClk();
            info.ApplyValue();
            // The clocks are read back again after the defaults are applied, through a new object
            // for the same reason as above.
            new AssemblyInfo().GetClk(out gpu, out mem);
            Console.WriteLine("SetDefaultClk, kept by the runtime: core {0} memory {1}", gpu, mem);

            Communications.Destroy();
        }
    }
}
