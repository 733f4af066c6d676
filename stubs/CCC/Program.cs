// Stand-in for the CCC runtime host program (process name CCC, started by CCC.EXE): publishes the
// event manager as "AEM", loads the event sources and the packages named in the registry, then
// publishes the runtime as "Runtime" and keeps running until it is killed.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.LOG.Foundation.Private;

namespace PRIRETIA.ACE.CCC
{
    public static class Program
    {
        static readonly string REG_PACKAGES_KEY = @"SOFTWARE\PRIRETIA\ACE\Packages";

        public static void Main(string[] args)
        {
            Communications.Initialize(Array.IndexOf(args, "Debug") >= 0, "CCC");
            EventManager eventManager = new EventManager();
            Communications.PublishObject(eventManager, "AEM");
            eventManager.LoadSources();
            LoadPackages(new HAdapter());
            // published last: whoever finds the runtime finds the sources and the packages' objects too
            Communications.PublishObject(new Runtime(), "Runtime");
            Console.WriteLine("CCC: runtime " + Process.GetCurrentProcess().Id + " running");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>For each registered package, calls Check(adapter, filter) of the aspects its manifest &lt;Location&gt;/&lt;NAME&gt;.xml names.</summary>
        public static void LoadPackages(HAdapter adapter)
        {
            string[] names;
            using (RegistryKey packagesKey = Registry.LocalMachine.OpenSubKey(REG_PACKAGES_KEY))
            {
                names = packagesKey == null ? new string[0] : packagesKey.GetSubKeyNames();
            }
            foreach (string name in names)
            {
                try
                {
                    PackageInfo package = Settings.ReadPackage(name);
                    string manifest = Path.Combine(package.Location, package.Name + ".xml");
                    if (!File.Exists(manifest))
                    {
                        LogMessages.LogError("CCC: package " + name + " has no manifest " + manifest);
                        continue;
                    }
                    XmlDocument document = new XmlDocument();
                    document.Load(manifest);
                    foreach (XmlElement aspect in document.SelectNodes("/Package/Aspect"))
                    {
                        Assembly assembly = Assembly.LoadFrom(Path.Combine(package.Location, aspect.GetAttribute("Assembly") + ".dll"));
                        MethodInfo check = assembly.GetType(aspect.GetAttribute("Type"), true).GetMethod("Check", new[] { typeof(HAdapter), typeof(string) });
                        check.Invoke(null, new object[] { adapter, aspect.GetAttribute("Filter") });
                    }
                    Console.WriteLine("CCC: package " + package.Name + " loaded");
                }
                catch (Exception exception)
                {
                    LogMessages.Exception(exception is TargetInvocationException ? exception.InnerException : exception);
                }
            }
        }
    }
}
