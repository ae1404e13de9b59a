/*
 * Backs the base class's configuration properties with a RegistryEditor. Each of the four
 * overrides passes its arguments unchanged to one editor call. The two-argument forms go to the
 * key-only calls, and the three-argument forms go to the calls that also take a value name.
 */
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.Utilities {

    [CoverageEx]
    public class RegistryConfigProvider : RegistryConfigProviderBase {
        /// <summary>
        /// Created once in the constructor and used by every override.
        /// </summary>
        private readonly RegistryEditor _registryEditor;

        public RegistryConfigProvider() {

            _registryEditor = new RegistryEditor();
        }

        protected override string GetConfigValue(string key, string defaultValue) {
            return _registryEditor.GetRegistryValueOrDefault(key, defaultValue);
        }

        protected override string GetConfigValue(string key, string valueName, string defaultValue) {
            return _registryEditor.GetRegistryValue(key, valueName, defaultValue);
        }

        protected override void SetConfigValue(string key, string valueName, string value) {
            _registryEditor.SetRegistryValue(key, valueName, value);
        }

        protected override void SetConfigValue(string key, string value) {
            _registryEditor.SetRegistryValue(key, value);
        }
    }

}
