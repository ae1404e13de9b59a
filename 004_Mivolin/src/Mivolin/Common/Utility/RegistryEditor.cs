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
            using (var registryKey = OpenKey(key, false))
                return registryKey != null;
        }

        /// <summary>
        /// Written through at once: Mono otherwise keeps a change in memory for a few seconds, and
        /// a program started meanwhile would read the old value.
        /// </summary>
        public void SetRegistryValue(string key, string valueName, string value)
        {
            var separator = key.IndexOf('\\');
            using (var hive = Hive(key.Substring(0, separator)))
            using (var registryKey = hive.CreateSubKey(key.Substring(separator + 1).TrimEnd('\\')))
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
            using (var registryKey = OpenKey(key, false))
            {
                if (registryKey == null) return values;
                foreach (var valueName in registryKey.GetValueNames())
                    values[valueName] = registryKey.GetValue(valueName).ToString();
            }
            return values;
        }

        public void DeleteKey(string key)
        {
            var separator = key.IndexOf('\\');
            using (var hive = Hive(key.Substring(0, separator)))
                hive.DeleteSubKeyTree(key.Substring(separator + 1), false);
        }

        public string GetRegistryValue(string key, string valueName, string defaultValue)
        {
            var value = Registry.GetValue(key, valueName, null);
            return value == null ? defaultValue : value.ToString();
        }

        private static RegistryKey OpenKey(string key, bool writable)
        {
            var separator = key.IndexOf('\\');
            using (var hive = Hive(key.Substring(0, separator)))
                return hive.OpenSubKey(key.Substring(separator + 1).TrimEnd('\\'), writable);
        }

        private static RegistryKey Hive(string name)
        {
            return name == "HKEY_CURRENT_USER" ? Registry.CurrentUser : Registry.LocalMachine;
        }
    }
}
