/*
 * Builds full registry paths as strings from a hive prefix, a product root and an item name,
 * recomputing them on every get. Machine-wide settings sit under HKEY_LOCAL_MACHINE, and per-user
 * ones, such as terminal and POS details, sit under HKEY_CURRENT_USER, with Service and Update
 * sub-keys for scheduling and update data. Nothing here reads the registry; the strings go to the
 * code that does, and the nested classes follow the same pattern.
 */
using Microsoft.Win32;
using Mivolin.Common.IO;

namespace Mivolin.Common.Settings
{
    [CoverageEx]
    public class RegistryKeys
    {
        /// <summary>
        /// Hive prefixes end with a backslash so the root can be appended directly, and the root
        /// ends with one too, so item names follow without another separator.
        /// </summary>
        private const string CURRENT_USER = @"HKEY_CURRENT_USER\";
        private const string LOCAL_MACHINE = @"HKEY_LOCAL_MACHINE\";
        private const string TTA_ROOT = @"Software\Mivolin\";
        /// <summary>
        /// Public so that other code can build paths under the machine-wide root; MIGRATED, for
        /// example, resolves to HKEY_LOCAL_MACHINE\ followed by the root and then Migrated.
        /// </summary>
        public static string LOCAL_MACHINE_TTA { get { return LOCAL_MACHINE + TTA_ROOT; } }
        private static string CURRENT_USER_TTA { get { return CURRENT_USER + TTA_ROOT; } }
        /// <summary>
        /// Sub-key prefixes end with a backslash, so UPDATE_LAST_RUN_TIME becomes the machine root
        /// plus Update\Last.Run.Time.
        /// </summary>
        private static string SERVICE { get { return LOCAL_MACHINE_TTA + @"Service\"; } }
        private static string INSTALL { get { return LOCAL_MACHINE_TTA + @"Install\"; } }
        private static string UPDATE { get { return LOCAL_MACHINE_TTA + @"Update\"; } }

        /// <summary>
        /// The OLD_ items sit directly under the machine root, whereas UPDATE_ALLOWED_XML_LOCATION
        /// sits under the Update sub-key.
        /// </summary>
        public static string OLD_UPDATE_XML_LOCATION { get { return LOCAL_MACHINE_TTA + "Mivolin.Terminal.Adapter.UpdateLocation"; } }
        public static string OLD_UPDATE_ALLOWED_XML_LOCATION { get { return LOCAL_MACHINE_TTA + "Mivolin.Terminal.Adapter.UpdateAllowedLocation"; } }

        public static string BOOTSTRAPPER_XML_LOCATION { get { return LOCAL_MACHINE_TTA + "Mivolin.Terminal.Adapter.BootStrapper.UpdateLocation"; } }

        public static string INTEGRATION_SERVER_URL { get { return LOCAL_MACHINE_TTA + "Mivolin.IntegrationServer.Url"; } }

        public static string AFTERPAY_GATEWAY_URL { get { return LOCAL_MACHINE_TTA + "Mivolin.AfterpayGateway.Url"; } }

        public static string LOGGING_CONFIG_LOCATION { get { return LOCAL_MACHINE_TTA + "Mivolin.Terminal.Adapter.Logging.Config"; } }
        public static string LOGGING_FILE_LOCATION { get { return LOCAL_MACHINE_TTA + @"Log.File"; } }
        public static string LOGGING_FILE_UPLOAD_URL { get { return LOCAL_MACHINE_TTA + @"Log.Url"; } }

        public static string VERSION_NUMBER { get { return LOCAL_MACHINE_TTA + "Mivolin.Terminal.Adapter.VersionNumber"; } }

        public static string MERCHANT_ID { get { return CURRENT_USER_TTA + "Pos.MerchantID"; } }
        public static string LAST_TRANSACTION_DETAIL { get { return CURRENT_USER_TTA + "Last.Transaction.Detail"; } }
        /// <summary>
        /// These return bare names with no hive or root prefix, unlike the properties around them.
        /// </summary>
        public static string LAST_TRANSACTION_ID { get { return "TransactionId"; } }
        public static string LAST_TRANSACTION_AMOUNT { get { return "TransactionAmount"; } }
        public static string LAST_TRANSACTION_TYPE { get { return "TransactionType"; } }
        public static string LAST_TRANSACTION_CASHOUT_AMOUNT { get { return "TransactionCashoutAmount"; } }
        public static string LAST_TRANSACTION_ERROR { get { return "TransactionError"; } }
        public static string POS_NAME { get { return CURRENT_USER_TTA + "Pos.Name"; } }
        public static string PRINTER_TYPE { get { return CURRENT_USER_TTA + "Pos.Printer.Type"; } }
        public static string TERMINAL_ID { get { return CURRENT_USER_TTA + "Terminal.ID"; } }
        public static string TERMINAL_KEY { get { return CURRENT_USER_TTA + "Terminal.Key"; } }
        public static string MIGRATED { get { return LOCAL_MACHINE_TTA + "Migrated"; } }

        public static string UPDATE_FILE_TO_RUN { get { return SERVICE + "File.To.Run"; } }
        public static string SERVICE_TIME_HOUR { get { return SERVICE + "Hour"; } }
        public static string SERVICE_TIME_MINUTE { get { return SERVICE + "Minute"; } }
        public static string UPDATE_VERSION_FILE_LOCATION { get { return UPDATE + "Current.Version.File.Location"; } }
        public static string UPDATE_SEVERITY_FILE_LOCATION { get { return UPDATE + "Severity.File.Location"; } }
        public static string SHARED_MID_AND_TIDS { get { return UPDATE + "MidAndTids"; } }
        public static string UPDATE_ALLOWED_XML_LOCATION { get { return UPDATE + "Allowed.XML.Location"; } }
        public static string UPDATE_LAST_RUN_TIME { get { return UPDATE + "Last.Run.Time"; } }

        [CoverageEx]
        public static class FileWatcher
        {
            /// <summary>
            /// Points at the machine-wide Windows Run key, whose entries start programs at every
            /// user's logon, rather than at the product root.
            /// </summary>
            public static string ENABLED { get { return LOCAL_MACHINE + @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"; } }
            private static string CURRENT_USER_FW { get { return CURRENT_USER_TTA + @"FileWatcher\"; } }
            public static string FOLDER_PATH { get { return CURRENT_USER_FW + "FileWatcher.Path"; } }
        }

        [CoverageEx]
        public static class RMS
        {
            /// <summary>
            /// Resolves to the same string as LOCAL_MACHINE_TTA, so RMS items share the machine
            /// root with the main settings.
            /// </summary>
            public static string LOCAL_MACHINE_RMS { get { return LOCAL_MACHINE + @"Software\Mivolin\"; } }
            public static string AUTOUPDATE_XML_LOCATION { get { return LOCAL_MACHINE_RMS + "AutoUpdate.UpdateLocation"; } }
            public static string AUTOUPDATE_ALLOWED_XML_LOCATION { get { return LOCAL_MACHINE_RMS + "AutoUpdate.UpdateAllowedLocation"; } }

            public static string BOOTSTRAPPER_XML_LOCATION { get { return LOCAL_MACHINE_RMS + "BootStrapper.UpdateLocation"; } }

            public static string VERSION_NUMBER { get { return LOCAL_MACHINE_RMS + "VersionNumber"; } }
        }
    }
}
