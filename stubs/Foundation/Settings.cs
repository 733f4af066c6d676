// Stand-in for the ACE foundation's settings: real reads of the ACE registry keys under HKLM.
using Microsoft.Win32;

namespace PRIRETIA.ACE.LOG.Foundation.Private
{
    public sealed class PackageInfo
    {
        public string Location;
        public string Name;
    }

    public static class Settings
    {
        const string SettingsKey = @"Software\PRIRETIA\ACE\Backup\Settings";
        const string PackagesKey = @"SOFTWARE\PRIRETIA\ACE\Packages";

        /// <summary>The value under Settings\&lt;path&gt;, as a string; null when absent.</summary>
        public static string ReadSetting(string[] path, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsKey + @"\" + string.Join(@"\", path)))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        /// <summary>The package registered under Packages\&lt;name&gt;; null when absent.</summary>
        public static PackageInfo ReadPackage(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PackagesKey + @"\" + name))
            {
                if (key == null)
                {
                    return null;
                }
                PackageInfo package = new PackageInfo();
                package.Location = (string)key.GetValue("Location");
                package.Name = (string)key.GetValue("NAME");
                return package;
            }
        }
    }
}
