/*
 * Defines constant strings that name configuration items, such as pairing mode, merchant and
 * terminal IDs, POS name and printer type, so code that reads or writes a setting shares one
 * spelling.
 */
namespace Mivolin.Integ.Common.Settings
{
    public class ConfigItemNames
    {
        public const string PAIRING_MODE = "PairingMode";

        public const string DEFAULT_MERCHANT_ID = "DefaultMerchantID";
        public const string MERCHANT_ID = "MerchantID";

        public const string DEFAULT_TERMINAL_ID = "DefaultTerminalID";
        public const string TERMINAL_ID = "TerminalID";

        public const string POSNAME = "PosName";

        public const string PRINTER_TYPE = "PrinterType";
       
        public const string SHARED_MID_TID = "SharedMidTid";

        public const string FILEWATCHER_INTERFACE_ENABLED = "FileWatcherInterfaceEnabled";
    }    
}
