/*
 * Reads, writes and deletes registry data addressed by a key path, either a key's own value or a
 * named value under it, with overloads that take a default to return instead.
 */
using System.Collections.Generic;

namespace Mivolin.Common.Utility
{
    public interface IRegistryEditor
    {
        string GetRegistryValue(string key);

        string GetRegistryValueOrDefault(string key, string defaultValue);

        void SetRegistryValue(string key, string value);

        bool KeyExists(string key);

        void SetRegistryValue(string key, string valueName, string value);

        string GetRegistryValue(string key, string valueName);

        /// <summary>
        /// Returns every value under the key as a dictionary from value name to value.
        /// </summary>
        Dictionary<string, string> GetRegistryValues(string key);

        void DeleteKey(string key);

        string GetRegistryValue(string key, string valueName, string defaultValue);
    }
}
