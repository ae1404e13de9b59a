/*
 * Exposes named settings as typed properties built on four abstract get and set primitives that a
 * subclass binds to a store. The two-argument primitives address a key alone, while the
 * three-argument ones address a value name under a key. The last-transaction fields share one key,
 * with one value name each. URLs and paths that can be derived from other settings are computed on
 * each read rather than stored, and the retry timings are fixed constants.
 */
using Mivolin.Common.Settings;

namespace Mivolin.Integ.Domain.Utilities {

    [CoverageEx]
    public abstract class RegistryConfigProviderBase {
        /// <summary>
        /// Subclasses implement these four primitives, and every property below reads and writes
        /// only through them.
        /// </summary>
        protected abstract string GetConfigValue(string key, string defaultValue);

        protected abstract string GetConfigValue(string key, string valueName, string defaultValue);

        protected abstract void SetConfigValue(string key, string value);

        protected abstract void SetConfigValue(string key, string valueName, string value);

        public string IntegrationServerBaseURL {
            // Falls back to the production server when nothing is stored, and the trailing slash
            // is added on read, so a stored value may lack it.
            get { return ensureTrailingSlash(GetConfigValue(RegistryKeys.INTEGRATION_SERVER_URL, IntegrationServers.PRODUCTION)); }
            set { SetConfigValue(RegistryKeys.INTEGRATION_SERVER_URL, value); }
        }

        public string IntegrationServerTerminalsURL {
            // Relies on the base URL ending in a slash: a base of "abc" is read as "abc/" and
            // becomes "abc/terminals".
            get { return string.Format("{0}terminals", IntegrationServerBaseURL); }
        }

        public string AfterpayGatewayBaseURL {
            // Same default-then-slash rule as the integration server URL.
            get { return ensureTrailingSlash(GetConfigValue(RegistryKeys.AFTERPAY_GATEWAY_URL, AfterpayGatewayServers.PRODUCTION)); }
            set { SetConfigValue(RegistryKeys.AFTERPAY_GATEWAY_URL, value); }
        }

        public string TerminalKey {
            // Reads through the private one-argument helper, so the default when nothing is found
            // is an empty string.
            get { return GetConfigValue(RegistryKeys.TERMINAL_KEY); }
            set { SetConfigValue(RegistryKeys.TERMINAL_KEY, value); }
        }

        public string PosName {
            get { return GetConfigValue(RegistryKeys.POS_NAME); }
            set { SetConfigValue(RegistryKeys.POS_NAME, value); }
        }

        public string PrinterType {
            get { return GetConfigValue(RegistryKeys.PRINTER_TYPE); }
            set { SetConfigValue(RegistryKeys.PRINTER_TYPE, value); }
        }

        public string DefaultMerchantID {
            get { return GetConfigValue(RegistryKeys.MERCHANT_ID); }
            set { SetConfigValue(RegistryKeys.MERCHANT_ID, value); }
        }

        public string DefaultTerminalID {
            get { return GetConfigValue(RegistryKeys.TERMINAL_ID); }
            set { SetConfigValue(RegistryKeys.TERMINAL_ID, value); }
        }

        public string LogFileUploadUrl {
            get { return GetConfigValue(RegistryKeys.LOGGING_FILE_UPLOAD_URL); }
            set { SetConfigValue(RegistryKeys.LOGGING_FILE_UPLOAD_URL, value); }
        }

        public string LastTransactionID {
            // A null or empty value in the setter is ignored, so the previously stored value stays
            // in place; the getter defaults to an empty string.
            get { return GetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_ID, string.Empty); }
            set {
                if (!string.IsNullOrEmpty(value)) SetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_ID, value);
            }
        }

        public string LastTransactionAmount {
            get { return GetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_AMOUNT, string.Empty); }
            set {
                if (!string.IsNullOrEmpty(value)) SetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_AMOUNT, value);
            }
        }

        public string LastTransactionType {
            get { return GetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_TYPE, string.Empty); }
            set {
                if (!string.IsNullOrEmpty(value)) SetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_TYPE, value);
            }
        }

        public string LastTransactionCashoutAmount {
            get { return GetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_CASHOUT_AMOUNT, string.Empty); }
            set {
                if (!string.IsNullOrEmpty(value)) SetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_CASHOUT_AMOUNT, value);
            }
        }

        public string LastTransactionError {
            get { return GetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_ERROR, string.Empty); }
            // Unlike the other last-transaction setters, this one writes any value, so assigning
            // an empty string clears the stored error.
            set { SetConfigValue(RegistryKeys.LAST_TRANSACTION_DETAIL, RegistryKeys.LAST_TRANSACTION_ERROR, value); }
        }

        public int MilliSecondsBetweenRetries {
            // Fixed at 2500 ms and not read from configuration.
            get { return 2500; }
        }

        public int MilliSecondsToPauseOnError {
            // Fixed at 3000 ms and not read from configuration.
            get { return 3000; }
        }

        public string FileWatcherDirectory {
            // Default is the system drive plus Mivolin\FileWatcher, for example
            // "C:\Mivolin\FileWatcher" when SystemDrive is "C:".
            get { return GetConfigValue(RegistryKeys.FileWatcher.FOLDER_PATH, "", System.Environment.GetEnvironmentVariable("SystemDrive") + Mivolin.Common.IO.Dir.Sep + "Mivolin" + Mivolin.Common.IO.Dir.Sep + "FileWatcher"); }
            // The setter writes through the key-only form, while the getter reads through the
            // three-argument form with an empty value name.
            set { SetConfigValue(RegistryKeys.FileWatcher.FOLDER_PATH, value); }
        }

        public string InstallDirectory {
            // Read-only, and read from an absolute key path rather than a named registry constant.
            get { return GetConfigValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\", "InstallDir", string.Empty); }
        }

        public string FileWatcherFilePath {
            // The install directory is joined directly with no separator added, so it must already
            // end in one. For example, "D:\App\" gives "D:\App\FileWatcher" plus the separator and
            // the file name, and an empty install directory gives a relative path.
            get { return string.Format("{0}FileWatcher{1}{2}", InstallDirectory, Mivolin.Common.IO.Dir.Sep, FileNames.FILE_WATCHER); }
        }

        public bool FileWatcherInterfaceEnabled {
            get {
                try {
                    // The interface counts as enabled exactly when the fixed value name under the
                    // key holds a non-empty string.
                    return !string.IsNullOrEmpty(GetConfigValue(RegistryKeys.FileWatcher.ENABLED, "Mivolin Terminal Adapter - FileWatcher Interface", string.Empty));
                }
                catch (System.Exception) {
                    // key may not always exist, so return false on exception
                    return false;
                }
            }
            set {
                // Enabling stores the current FileWatcherFilePath as the value, and disabling
                // stores an empty string, which the getter then reports as false.
                if (value)
                    SetConfigValue(RegistryKeys.FileWatcher.ENABLED, "Mivolin Terminal Adapter - FileWatcher Interface", FileWatcherFilePath);
                else
                    SetConfigValue(RegistryKeys.FileWatcher.ENABLED, "Mivolin Terminal Adapter - FileWatcher Interface", string.Empty);
            }
        }

        private string GetConfigValue(string key) {
            // Gives the key-only read an empty-string default for the simple properties above.
            return GetConfigValue(key, string.Empty);
        }

        private string ensureTrailingSlash(string url) {
            // Appends a slash only when one is missing: "abc" becomes "abc/", and "abc/" is left
            // unchanged. A null url would throw at EndsWith.
            return url.EndsWith("/") ? url : url + "/";
        }

        #region Private fields

        private string[] settingsFileLines = null;

        #endregion
    }

}
