// Tests of ACEAssembly.AssemblyInfo over the CCC runtime stand-in's graphics caste, and without a runtime.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using NUnit.Framework;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Caste.Graphics.Shared;
using PRIRETIA.ACE.CLI.Aspect.OverDrive3.Graphics.Shared;
using PRIRETIA.ACE.CLI.Aspect.DisplaysColour2.Graphics.Shared;
using PRIRETIA.ACE.LOG.Foundation;

namespace ACEAssembly.Tests
{
    [TestFixture]
    public class AssemblyInfoTests
    {
        /// <summary>
        /// This is the UI culture AssemblyInfo is expected to take over from the runtime, which is
        /// started with LANG set to German.
        /// </summary>
        const string RuntimeLanguage = "de-DE";
        Process Runtime_;
        IAdapter Adapter_;

        /// <summary>Starts the runtime as the README does (bin/CCC bin/CCCRuntime.exe), speaking German.</summary>
        [TestFixtureSetUp]
        public void StartRuntime()
        {
            string bin = Path.GetDirectoryName(typeof(AssemblyInfoTests).Assembly.Location);
            // The runtime path is quoted so that a directory containing spaces stays one argument.
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(bin, "CCC"), "\"" + Path.Combine(bin, "CCCRuntime.exe") + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["LANG"] = "de_DE.UTF-8";
            // LC_ALL takes precedence over LANG in locale selection, so it is removed to let the
            // German LANG decide.
            start.EnvironmentVariables.Remove("LC_ALL");
            Runtime_ = Process.Start(start);

            Communications.Initialize(false, "Graphics.Tests");

            // Polls up to 300 times with 100 ms sleeps, about 30 seconds, until ConnectToObject
            // finds Runtime, and stops early if the process exits. The first adapter of the
            // graphics caste is kept so the tests can read what AssemblyInfo writes.
            for (int tries = 0; Adapter_ == null && tries < 300 && !Runtime_.HasExited; tries++)
            {
                IComponent runtime = Communications.ConnectToObject("Runtime") as IComponent;
                if (runtime != null)
                {
                    Adapter_ = runtime.GetSCaste(SGraphicsCaste.CasteName).ICaste.GetSAdapters()[0].IAdapter;
                }
                else
                {
                    Thread.Sleep(100);
                }
            }
            Assert.IsNotNull(Adapter_, "the runtime stand-in did not publish Runtime");
        }

        [TestFixtureTearDown]
        public void StopRuntime()
        {
            // The guard covers a setup that failed before the process existed, or a process that
            // has already ended.
            if (Runtime_ != null && !Runtime_.HasExited)
            {
                Runtime_.Kill();
                Runtime_.WaitForExit();
            }
        }

        [Test]
        public void ProfileAndClocksReachTheRuntime()
        {
            // Constructing AssemblyInfo switches the thread's UI culture to the runtime's
            // language. The old culture is restored in finally so later tests keep theirs.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            AssemblyInfo info;
            try
            {
                info = new AssemblyInfo();
                Assert.AreEqual(RuntimeLanguage, Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            Assert.IsTrue(info.GetCanRunDOT());

            SOverDrive3 overDrive3 = (SOverDrive3)Adapter_.GetSAspect(SOverDrive3.AspectName);
            SLimitedProperty<int> core = overDrive3.CoreClock.Control;
            SLimitedProperty<int> memory = overDrive3.MemoryClock.Control;
            int temperature;
            // The temperature and the clock limits read through AssemblyInfo must match what the
            // adapter's OverDrive3 aspect reports. The six outputs come as default, minimum and
            // maximum for the core, then the same three for memory.
            info.GetGPUTemperature(out temperature);
            Assert.AreEqual(overDrive3.Temperature.Control.Current, temperature);
            float gpu, gpuMin, gpuMax, mem, memMin, memMax;
            Assert.IsTrue(info.GetDefMinMaxClock(out gpu, out gpuMin, out gpuMax, out mem, out memMin, out memMax));
            Assert.AreEqual(new float[] { core.Default, core.MinLimit, core.MaxLimit, memory.Default, memory.MinLimit, memory.MaxLimit },
                            new float[] { gpu, gpuMin, gpuMax, mem, memMin, memMax });

            // a profile is put as requested values, and becomes current once applied
            info.SetVIVIDStatus(2);
            // The DesktopAttribute index is the same status number passed to SetVIVIDStatus above.
            DisplayColorProfile profile = info.DesktopAttribute[2];
            SDisplaysColour2 colour = (SDisplaysColour2)Adapter_.GetSAspect(SDisplaysColour2.AspectName);
            Assert.AreEqual(profile.GetContrastRed(), colour.Desktop.Control.Requested.Contrast_Red);
            // Current still differs, so SetVIVIDStatus only puts requested values. The aspect is
            // fetched again after ApplyValue to read the new current ones.
            Assert.AreNotEqual(profile.GetContrastRed(), colour.Desktop.Control.Current.Contrast_Red);
            info.ApplyValue();
            colour = (SDisplaysColour2)Adapter_.GetSAspect(SDisplaysColour2.AspectName);
            Assert.AreEqual(new float[] { profile.GetBrightnessBlue(), profile.GetContrastGreen(), profile.GetGammaRed(),
                                          profile.Get3DFullScreenBrightnessRed(), profile.Get3DFullScreenContrastBlue(), profile.Get3DFullScreenGammaGreen() },
                            new float[] { colour.Desktop.Control.Current.Brightness_Blue, colour.Desktop.Control.Current.Contrast_Green, colour.Desktop.Control.Current.Gamma_Red,
                                          colour.FullScreen3D.Control.Current.Brightness_Red, colour.FullScreen3D.Control.Current.Contrast_Blue, colour.FullScreen3D.Control.Current.Gamma_Green });

            // clocks are given in units of 100; one below the minimum is raised to it
            info.SetClk(core.MinLimit / 100 - 1, memory.MinLimit / 100 + 1);
            // A new AssemblyInfo reads the clocks back, so the values come from the runtime and
            // not from the instance that set them.
            new AssemblyInfo().GetClk(out gpu, out mem);
            Assert.AreEqual(new float[] { core.MinLimit, memory.MinLimit + 100 }, new float[] { gpu, mem });

            // SetDefaultClk puts both clocks back to the defaults the OverDrive3 aspect reports.
            info.SetDefaultClk();
            new AssemblyInfo().GetClk(out gpu, out mem);
            Assert.AreEqual(new float[] { core.Default, memory.Default }, new float[] { gpu, mem });
        }
    }

    [TestFixture]
    public class AssemblyInfoWithoutRuntimeTests
    {
        [Test]
        public void EverythingAnswersZero()
        {
            // Console.Error is redirected around the constructor only, to capture the message it
            // writes when no runtime answers. The finally block restores it even if the
            // constructor throws.
            StringWriter log = new StringWriter();
            TextWriter error = Console.Error;
            Console.SetError(log);
            AssemblyInfo info;
            try
            {
                info = new AssemblyInfo();
            }
            finally
            {
                Console.SetError(error);
            }
            StringAssert.Contains("PRIRETIA ACE Runtime not found!", log.ToString());

            // Without a runtime the setters are expected to return without throwing, and every
            // getter answers zero or false.
            info.SetVIVIDStatus(1);
            info.SetClk(500, 500);
            info.SetDefaultClk();
            info.ApplyValue();
            Assert.IsFalse(info.GetCanRunDOT());
            int temperature;
            info.GetGPUTemperature(out temperature);
            float gpu, gpuMin, gpuMax, mem, memMin, memMax;
            Assert.IsFalse(info.GetDefMinMaxClock(out gpu, out gpuMin, out gpuMax, out mem, out memMin, out memMax));
            float clock, memory;
            info.GetClk(out clock, out memory);
            // new float[9] is nine zeros, compared against the outputs in the order listed.
            Assert.AreEqual(new float[9], new float[] { temperature, gpu, gpuMin, gpuMax, mem, memMin, memMax, clock, memory });
        }
    }
}
