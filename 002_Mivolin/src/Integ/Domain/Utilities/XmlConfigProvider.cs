using System.Collections.Generic;
using System.IO;
using System.Xml;
using Mivolin.Common.Utility.CompactFramework.Hacks;

namespace Mivolin.Integ.Domain.Utilities {

    /// <summary>
    /// Keeps pairing and Afterpay settings in config.xml under CommonApplicationData\Mivolin. The
    /// file is read once at construction, and every setter rewrites the whole file from the
    /// in-memory maps.
    /// </summary>
    public class XmlConfigProvider {
        private static readonly string DEFAULT_FOLDER_PATH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "Mivolin";
        private static readonly string DEFAULT_CONFIG_FILE_PATH = DEFAULT_FOLDER_PATH + Path.DirectorySeparatorChar + "config.xml";

        public const string UserBased = "UserBased";
        public const string MachineBased = "MachineBased";

        /// <summary>
        /// Maps a user name to that user's shared MID/TID string.
        /// </summary>
        private Dictionary<string, string> sharedMidTids = null;
        private Dictionary<string, string> configValues = null;


        /// <summary>
        /// Reading happens only here, so changes made to the file by other processes are not picked
        /// up and are overwritten by the next set.
        /// </summary>
        public XmlConfigProvider() {
            configValues = ReadConfigXmlIntoMap();
        }

        /// <summary>
        /// UserBased is used when the file has no mode entry.
        /// </summary>
        public string PairingMode {
            get { return GetConfigValue("pairingMode", UserBased); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("pairingMode", value); }
        }

        public string TerminalKey {
            get { return GetConfigValue("pairingKey", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("pairingKey", value); }
        }

        public string DefaultMerchantID {
            get { return GetConfigValue("mid", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("mid", value); }

        }

        public string DefaultTerminalID {
            get { return GetConfigValue("tid", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("tid", value); }
        }

        public string PosName {
            get { return GetConfigValue("posname", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("posname", value); }
        }

        public string PrinterType {
            get { return GetConfigValue("printertype", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("printertype", value); }
        }

        /// <summary>
        /// Stored lowercase ("true"/"false"). Anything bool.Parse rejects reads as false.
        /// </summary>
        public bool AfterpayEnabled {
            get {
                try {
                    return bool.Parse(GetConfigValue("afterpayenabled", "false"));
                }
                catch (System.FormatException) {
                    return false;
                }
            }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("afterpayenabled", value.ToString().ToLower()); }
        }

        /// <summary>
        /// -1 is returned both when the value is absent and when it is not a valid number.
        /// </summary>
        public long AfterpayEnabledRetryTime {
            get {
                try {
                    return long.Parse(GetConfigValue("afterpayenabledretrytime", "-1"));
                }
                catch (System.FormatException) {
                    return -1;
                }
            }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("afterpayenabledretrytime", value.ToString()); }
        }

        /// <summary>
        /// Keyed by the current user name. Setting a value rewrites the file.
        /// </summary>
        public string SharedMidTid {
            get {
                if (SharedMidTids.ContainsKey(Env.UserName))
                    return SharedMidTids[Env.UserName];
                else
                    return string.Empty;
            }
            set {
                SharedMidTids[Env.UserName] = value;
                WriteConfigXmlToDisk();
            }
        }

        public Dictionary<string, string> SharedMidTids {
            get { return sharedMidTids; }
        }

        private string GetConfigValue(string key, string defaultValue) {
            string value;
            return configValues.TryGetValue(key, out value) ? value : defaultValue;
        }

        #region Persistence

        /// <summary>
        /// Also rebuilds sharedMidTids as a side effect. If the file is missing or malformed, both
        /// maps are left empty.
        /// </summary>
        private Dictionary<string, string> ReadConfigXmlIntoMap() {
            sharedMidTids = new Dictionary<string, string>();
            Dictionary<string, string> readConfigValues = new Dictionary<string, string>();

            XmlDocument doc = GetConfigXmlDocument();

            if (doc != null) {
                var midTidNodes = doc.SelectNodes("//sharedmidtids/*");
                if (midTidNodes != null) {
                    // Each child element must carry both the username and midtid attributes, and
                    // user names must be unique, or Add throws.
                    foreach (XmlNode midTid in midTidNodes) {
                        sharedMidTids.Add(midTid.Attributes["username"].Value, midTid.Attributes["midtid"].Value);
                    }
                }

                // Each lookup matches the first such node anywhere in the document, so only the
                // first of any duplicates is used.
                XmlNode paringMode = doc.SelectSingleNode("//pairing/mode");
                if (paringMode != null) {
                    readConfigValues.Add("pairingMode", paringMode.InnerText);
                }

                XmlNode pairingKey = doc.SelectSingleNode("//pairing/key");
                if (pairingKey != null) {
                    readConfigValues.Add("pairingKey", pairingKey.InnerText);
                }

                XmlNode mid = doc.SelectSingleNode("//pairing/mid");
                if (mid != null) {
                    readConfigValues.Add("mid", mid.InnerText);
                }

                XmlNode tid = doc.SelectSingleNode("//pairing/tid");
                if (tid != null) {
                    readConfigValues.Add("tid", tid.InnerText);
                }

                XmlNode posName = doc.SelectSingleNode("//pairing/posname");
                if (posName != null) {
                    readConfigValues.Add("posname", posName.InnerText);
                }

                XmlNode printerType = doc.SelectSingleNode("//pairing/printertype");
                if (printerType != null) {
                    readConfigValues.Add("printertype", printerType.InnerText);
                }

                XmlNode afterpayEnabled = doc.SelectSingleNode("//afterpayenabled");
                if (afterpayEnabled != null) {
                    readConfigValues.Add("afterpayenabled", afterpayEnabled.InnerText);
                }

                XmlNode afterpayEnabledRetryTime = doc.SelectSingleNode("//afterpayenabledretrytime");
                if (afterpayEnabledRetryTime != null) {
                    readConfigValues.Add("afterpayenabledretrytime", afterpayEnabledRetryTime.InnerText);
                }
            }

            return readConfigValues;
        }

        private string GetFolderPath() {
            if (!string.IsNullOrEmpty(DEFAULT_CONFIG_FILE_PATH)) {
                return Path.GetDirectoryName(DEFAULT_CONFIG_FILE_PATH);
            }

            return null;
        }


        /// <summary>
        /// Setting XmlResolver to null stops external entities and DTDs from being fetched while
        /// loading. Returns null when the file is missing or not well-formed XML.
        /// </summary>
        private XmlDocument GetConfigXmlDocument() {
            FileInfo configFile = new FileInfo(DEFAULT_CONFIG_FILE_PATH);
            if (configFile.Exists) {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try {
                    doc.Load(configFile.FullName);
                }
                catch (XmlException) {
                    // if the config file is incorrect, just return null
                    return null;
                }
                return doc;
            }

            return null;
        }

        private void UpdateConfigValueAndWriteConfigXmlToDisk(string mapKey, string value) {
            configValues[mapKey] = value;
            WriteConfigXmlToDisk();
        }

        /// <summary>
        /// Element order in the file is afterpay settings, then sharedmidtids, then pairing. Keys
        /// never set are omitted entirely rather than written empty.
        /// </summary>
        private void WriteConfigXmlToDisk() {

            if (!Directory.Exists(GetFolderPath())) {
                Directory.CreateDirectory(GetFolderPath());
            }

            XmlDocument doc = new XmlDocument();

            XmlElement configElement = doc.CreateElement("config");
            doc.AppendChild(configElement);

            AppendConfigElement("afterpayenabled", doc, configElement);
            AppendConfigElement("afterpayenabledretrytime", doc, configElement);

            XmlElement sharedmidtidsElement = doc.CreateElement("sharedmidtids");
            configElement.AppendChild(sharedmidtidsElement);

            XmlElement pairingElement = doc.CreateElement("pairing");
            configElement.AppendChild(pairingElement);

            // Iterates over a copy of the dictionary.
            Dictionary<string, string> sharedMidTidMaps = new Dictionary<string, string>(SharedMidTids);
            foreach (KeyValuePair<string, string> sharedMidTid in sharedMidTidMaps) {
                XmlElement sharedMidTidElement = doc.CreateElement("sharedmidtid");
                sharedMidTidElement.SetAttribute("username", sharedMidTid.Key);
                sharedMidTidElement.SetAttribute("midtid", sharedMidTid.Value);
                sharedmidtidsElement.AppendChild(sharedMidTidElement);
            }

            // The element name differs from the map key for the mode and key elements; the read
            // path uses the same pairs.
            AppendConfigElement("mode", "pairingMode", doc, pairingElement);
            AppendConfigElement("mid", doc, pairingElement);
            AppendConfigElement("tid", doc, pairingElement);
            AppendConfigElement("posname", doc, pairingElement);
            AppendConfigElement("key", "pairingKey", doc, pairingElement);
            AppendConfigElement("printertype", doc, pairingElement);

            doc.Save(DEFAULT_CONFIG_FILE_PATH);
        }


        private void AppendConfigElement(string elementName, XmlDocument xmlDocument, XmlElement configRoot) {
            AppendConfigElement(elementName, elementName, xmlDocument, configRoot);
        }

        /// <summary>
        /// Does nothing when the key is absent, so an unset value produces no element.
        /// </summary>
        private void AppendConfigElement(string elementName, string configValueKeyName, XmlDocument xmlDocument, XmlElement parentElement) {
            if (configValues.ContainsKey(configValueKeyName)) {
                XmlElement modeElement = parentElement.OwnerDocument.CreateElement(elementName);
                modeElement.InnerText = configValues[configValueKeyName];
                parentElement.AppendChild(modeElement);
            }
        }

        #endregion
    }
}
