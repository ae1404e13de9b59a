/*
 * Presents one configuration interface over an XML store and a registry store. The pairing mode,
 * read from the XML store on every access, picks the source for terminal key, POS name, printer
 * type and the default merchant and terminal IDs. Machine-based mode reads XML and any other mode
 * reads the registry, while setters write both stores so the value survives a mode change. Other
 * settings always go to one fixed store. MerchantID and TerminalID live only in this instance and
 * fall back to the defaults.
 */
using System.Collections.Generic;
using Mivolin.Common.Settings;

namespace Mivolin.Integ.Domain.Utilities
{
    public class ConfigProviderImpl : IMivolinConfigurationProvider
    {
        /// <summary>
        /// Held only in memory for this instance, and empty means use the default; this class
        /// writes them nowhere else.
        /// </summary>
        private string _merchantID = string.Empty;
        private string _terminalID = string.Empty;

        private readonly XmlConfigProvider xmlCfgProvider = new XmlConfigProvider();
        private readonly RegistryConfigProvider regCfgProvider = new RegistryConfigProvider();

        public string PairingMode
        {
            // Any stored mode other than MachineBased reads as UserBased, and the setter
            // normalises the same way, so the getter only ever returns one of these two values.
            get { return IsMachinePairing() ? XmlConfigProvider.MachineBased : XmlConfigProvider.UserBased; }
            set { xmlCfgProvider.PairingMode = value == XmlConfigProvider.MachineBased ? XmlConfigProvider.MachineBased : XmlConfigProvider.UserBased; }
        }

        public string IntegrationServerBaseURL
        {
            get { return regCfgProvider.IntegrationServerBaseURL; }
            set { regCfgProvider.IntegrationServerBaseURL = value; }
        }

        public string IntegrationServerTerminalsURL
        {
            get { return regCfgProvider.IntegrationServerTerminalsURL;}
        }

        public string AfterpayGatewayBaseURL
        {
            get { return regCfgProvider.AfterpayGatewayBaseURL; }
            set { regCfgProvider.AfterpayGatewayBaseURL = value; }
        }

        public string MerchantID
        {
            get
            {
                // A null or empty stored value falls back to DefaultMerchantID, so assigning ""
                // restores the default for the current pairing mode.
                var value = string.IsNullOrEmpty(_merchantID) ? DefaultMerchantID : _merchantID;
                return value;
            }
            set { _merchantID = value; }
        }

        public string TerminalID
        {
            get
            {
                string value = string.IsNullOrEmpty(_terminalID) ? DefaultTerminalID : _terminalID;
                return value;
            }
            set { _terminalID = value; }
        }

        public string TerminalKey
        {
            get { return IsMachinePairing() ? xmlCfgProvider.TerminalKey : regCfgProvider.TerminalKey; }
            set
            {
                xmlCfgProvider.TerminalKey = value;
                regCfgProvider.TerminalKey = value;
            }
        }

        public string PosName
        {
            get { return IsMachinePairing() ? xmlCfgProvider.PosName : regCfgProvider.PosName; }
            set
            {
                xmlCfgProvider.PosName = value;
                regCfgProvider.PosName = value;
            }
        }

        public string PrinterType
        {
            get { return IsMachinePairing() ? xmlCfgProvider.PrinterType : regCfgProvider.PrinterType; }
            set
            {
                // This is the same two-store write as the other paired setters, in the opposite
                // order. An exception from the registry write leaves the XML store unchanged.
                regCfgProvider.PrinterType = value;
                xmlCfgProvider.PrinterType = value;
            }
        }

        /// <summary>
        /// Shared mid/tid settings exist only in the XML store, whatever the pairing mode.
        /// </summary>
        public string SharedMidTid
        {
            get { return xmlCfgProvider.SharedMidTid; }
            set { xmlCfgProvider.SharedMidTid = value; }
        }

        public Dictionary<string, string> SharedMidTids
        {
            get { return xmlCfgProvider.SharedMidTids; }
        }

        /// <summary>
        /// The last-transaction fields, like the URLs, timings and file watcher settings, are kept
        /// only in the registry store.
        /// </summary>
        public string LastTransactionID
        {
            get { return regCfgProvider.LastTransactionID; }
            set { regCfgProvider.LastTransactionID = value; }
        }

        public string LastTransactionAmount
        {
            get { return regCfgProvider.LastTransactionAmount; }
            set { regCfgProvider.LastTransactionAmount = value; }
        }

        public string LastTransactionType
        {
            get { return regCfgProvider.LastTransactionType; }
            set { regCfgProvider.LastTransactionType = value; }
        }

        public string LastTransactionCashoutAmount
        {
            get { return regCfgProvider.LastTransactionCashoutAmount; }
            set { regCfgProvider.LastTransactionCashoutAmount = value; }
        }

        public string LastTransactionError
        {
            get { return regCfgProvider.LastTransactionError; }
            set { regCfgProvider.LastTransactionError = value; }
        }

        /// <summary>
        /// Read by the MerchantID getter whenever no explicit value is set, so the pairing mode
        /// also decides which default that getter returns.
        /// </summary>
        public string DefaultMerchantID
        {
            get { return IsMachinePairing() ? xmlCfgProvider.DefaultMerchantID : regCfgProvider.DefaultMerchantID; }
            set
            {
                xmlCfgProvider.DefaultMerchantID = value;
                regCfgProvider.DefaultMerchantID = value;
            }
        }

        public string DefaultTerminalID
        {
            get { return IsMachinePairing() ? xmlCfgProvider.DefaultTerminalID : regCfgProvider.DefaultTerminalID; }
            set
            {
                xmlCfgProvider.DefaultTerminalID = value;
                regCfgProvider.DefaultTerminalID = value;
            }
        }

        public string FullMivolinIntegrationServerUrl
        {
            get
            {
                // IsConfigSetProperly checks the values after defaults are applied, so an unset
                // MerchantID passes when DefaultMerchantID is non-empty. If any of the three
                // values is empty, MivolinConfigurationNotSetException is thrown.
                if (IsConfigSetProperly())
                {
                    // Example: terminals URL "X", MerchantID "M1" and TerminalID "T1" give
                    // "X/M1/T1/". A trailing slash on the base is kept, which gives a double
                    // slash.
                    string val = string.Format("{0}/{1}/{2}/", IntegrationServerTerminalsURL, MerchantID, TerminalID);
                    return val;
                }
                else throw new MivolinConfigurationNotSetException();
            }
        }

        public int MilliSecondsBetweenRetries
        {
            get { return regCfgProvider.MilliSecondsBetweenRetries; }
        }

        public int MilliSecondsToPauseOnError
        {
            get { return regCfgProvider.MilliSecondsToPauseOnError; }
        }

   
            public bool FileWatcherInterfaceEnabled
            {
                get { return regCfgProvider.FileWatcherInterfaceEnabled; }
                set { regCfgProvider.FileWatcherInterfaceEnabled = value; }
            }

            public string FileWatcherDirectory
            {
                get { return regCfgProvider.FileWatcherDirectory; }
                set { regCfgProvider.FileWatcherDirectory = value; }
            }

        public string InstallDirectory
        {
            get { return regCfgProvider.InstallDirectory; }
        }

        public string FileWatcherFilePath
        {
            get { return regCfgProvider.FileWatcherFilePath; }
        }

        public string LogFileUploadUrl
        {
            get { return regCfgProvider.LogFileUploadUrl; }
            set { regCfgProvider.LogFileUploadUrl = value; }
        }

        /// <summary>
        /// Afterpay settings are kept only in the XML store, independent of the pairing mode.
        /// </summary>
        public bool AfterpayEnabled
        {
            get { return xmlCfgProvider.AfterpayEnabled; }
            set { xmlCfgProvider.AfterpayEnabled = value; }
        }

        public long AfterpayEnabledRetryTime
        {
            get { return xmlCfgProvider.AfterpayEnabledRetryTime; }
            set { xmlCfgProvider.AfterpayEnabledRetryTime = value; }
        }

        private bool IsMachinePairing()
        {
            // Compares against the XML store's raw PairingMode, so every mode-dependent getter
            // reads the XML store first.
            return XmlConfigProvider.MachineBased == xmlCfgProvider.PairingMode;
        }

        private bool IsConfigSetProperly()
        {
            // Each operand goes through a property getter, so this check may read both stores and
            // the pairing mode several times.
            return
                !string.IsNullOrEmpty(IntegrationServerTerminalsURL) &&
                !string.IsNullOrEmpty(TerminalID) &&
                !string.IsNullOrEmpty(MerchantID);
        }
    }
}
