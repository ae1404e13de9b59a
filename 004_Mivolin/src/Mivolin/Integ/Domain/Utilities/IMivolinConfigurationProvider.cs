/*
 * Settings store for the integration: server and gateway URLs, merchant and terminal IDs, the
 * terminal key, pairing, POS and printer choices, details of the last transaction, retry and error
 * pause timing, and file watcher, log upload and Afterpay settings.
 */
using System.Collections.Generic;

namespace Mivolin.Integ.Domain.Utilities
{
    public interface IMivolinConfigurationProvider
    {
        string IntegrationServerBaseURL { get; set; }
        /// <summary>
        /// Read-only, unlike IntegrationServerBaseURL; the full server URL, install directory and
        /// file watcher path also have no setter here.
        /// </summary>
        string IntegrationServerTerminalsURL { get; }
        string AfterpayGatewayBaseURL { get; set; }
        string MerchantID { get; set; }
        string TerminalID { get; set; }
        string TerminalKey { get; set; }
        string PairingMode { get; set; }
        string PosName { get; set; }
        string PrinterType { get; set; }
        string SharedMidTid { get; set; }
        /// <summary>
        /// Read-only property, whereas SharedMidTid above is a settable single string.
        /// </summary>
        Dictionary<string, string> SharedMidTids { get; }
        string LastTransactionID { get; set; }
        /// <summary>
        /// Last-transaction amounts, type and error are all stored as strings, not as numbers.
        /// </summary>
        string LastTransactionAmount { get; set; }
        string LastTransactionType { get; set; }
        string LastTransactionCashoutAmount { get; set; }
        string LastTransactionError { get; set; }
        string DefaultMerchantID { get; set; }
        string DefaultTerminalID { get; set; }
        string FullMivolinIntegrationServerUrl { get; }
        /// <summary>
        /// Both timings are read-only ints in milliseconds, so a caller can't change them through
        /// this interface.
        /// </summary>
        int MilliSecondsBetweenRetries { get; }
        int MilliSecondsToPauseOnError { get; }
        bool FileWatcherInterfaceEnabled { get; set; }
        string FileWatcherDirectory { get; set; }
        string InstallDirectory { get; }
        string FileWatcherFilePath { get; }
        string LogFileUploadUrl { get; set; }
        bool AfterpayEnabled { get; set; }
        /// <summary>
        /// Stored as a long, unlike the int millisecond settings above.
        /// </summary>
        long AfterpayEnabledRetryTime { get; set; }
    }
}
