/*
 * Reads and writes the registry through key paths that start with the hive name. The forms
 * without a value name address the key's own (default) value; the others a named value under it.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class RegistryEditor : IRegistryEditor
    {
        /// <summary>
        /// Null when the key or the value is missing.
        /// </summary>
        public string GetRegistryValue(string key)
        {
            return GetRegistryValue(key, string.Empty, null);
        }

        public string GetRegistryValueOrDefault(string key, string defaultValue)
        {
            return GetRegistryValue(key, string.Empty, defaultValue);
        }

        public void SetRegistryValue(string key, string value)
        {
            SetRegistryValue(key, string.Empty, value);
        }

        public bool KeyExists(string key)
        {
            using (var registryKey = OpenKey(key))
                return registryKey != null;
        }

        /// <summary>
        /// Written through at once: Mono otherwise keeps a change in memory for a few seconds, and
        /// a program started meanwhile would read the old value.
        /// </summary>
        public void SetRegistryValue(string key, string valueName, string value)
        {
            using (var registryKey = Hive(key).CreateSubKey(SubKey(key)))
            {
                registryKey.SetValue(valueName, value ?? string.Empty);
                registryKey.Flush();
            }
        }

        public string GetRegistryValue(string key, string valueName)
        {
            return GetRegistryValue(key, valueName, null);
        }

        public Dictionary<string, string> GetRegistryValues(string key)
        {
            var values = new Dictionary<string, string>();
            using (var registryKey = OpenKey(key))
            {
                if (registryKey == null) return values;
                foreach (var valueName in registryKey.GetValueNames())
                    values[valueName] = registryKey.GetValue(valueName).ToString();
            }
            return values;
        }

        public void DeleteKey(string key)
        {
            Hive(key).DeleteSubKeyTree(SubKey(key), false);
        }

        public string GetRegistryValue(string key, string valueName, string defaultValue)
        {
            var value = Registry.GetValue(key, valueName, null);
            return value == null ? defaultValue : value.ToString();
        }

        private static RegistryKey OpenKey(string key)
        {
            return Hive(key).OpenSubKey(SubKey(key));
        }

        private static RegistryKey Hive(string key)
        {
            return key.StartsWith(@"HKEY_CURRENT_USER\") ? Registry.CurrentUser : Registry.LocalMachine;
        }

        /// <summary>
        /// The path below the hive, e.g. Software\Mivolin for HKEY_LOCAL_MACHINE\Software\Mivolin\.
        /// </summary>
        private static string SubKey(string key)
        {
            return key.Substring(key.IndexOf('\\') + 1).TrimEnd('\\');
        }
    }
}
