using System.Collections.Generic;

namespace Mivolin.Integ.Domain.Utilities {

    /// <summary>
    /// Common settings contract. The registry base class implements only part of it, and the XML
    /// provider holds the pairing, shared MID/TID and Afterpay members.
    /// </summary>
    public interface IMivolinConfigurationProvider {
        string IntegrationServerBaseURL { get; set; }

        string IntegrationServerTerminalsURL { get; }

        string AfterpayGatewayBaseURL { get; set; }

        string MerchantID { get; set; }

        string TerminalID { get; set; }

        string TerminalKey { get; set; }

        string PairingMode { get; set; }

        string PosName { get; set; }

        string PrinterType { get; set; }

        /// <summary>
        /// Value for the current user only; SharedMidTids holds the values for all users.
        /// </summary>
        string SharedMidTid { get; set; }

        Dictionary<string, string> SharedMidTids { get; }

        string LastTransactionID { get; set; }

        string LastTransactionAmount { get; set; }

        string LastTransactionType { get; set; }

        string LastTransactionCashoutAmount { get; set; }

        string LastTransactionError { get; set; }

        string DefaultMerchantID { get; set; }

        string DefaultTerminalID { get; set; }

        string FullMivolinIntegrationServerUrl { get; }

        int MilliSecondsBetweenRetries { get; }

        int MilliSecondsToPauseOnError { get; }

        bool FileWatcherInterfaceEnabled { get; set; }

        string FileWatcherDirectory { get; set; }

        string InstallDirectory { get; }

        string FileWatcherFilePath { get; }

        string LogFileUploadUrl { get; set; }

        bool AfterpayEnabled { get; set; }

        long AfterpayEnabledRetryTime { get; set; }
    }
}
