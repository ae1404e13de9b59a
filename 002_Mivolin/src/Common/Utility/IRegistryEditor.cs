using System.Collections.Generic;

namespace Mivolin.Common.Utility {
    /// <summary>
    /// Keys are full registry paths. Values are read and written as strings.
    /// </summary>
    public interface IRegistryEditor {
        string GetRegistryValue(string key);

        string GetRegistryValueOrDefault(string key, string defaultValue);

        void SetRegistryValue(string key, string value);

        bool KeyExists(string key);

        void SetRegistryValue(string key, string valueName, string value);

        string GetRegistryValue(string key, string valueName);

        Dictionary<string, string> GetRegistryValues(string key);

        void DeleteKey(string key);

        string GetRegistryValue(string key, string valueName, string defaultValue);
    }
}
