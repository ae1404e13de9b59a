/*
 * Keeps settings in config.xml, in a Mivolin folder under the common application data directory.
 * The constructor reads the file once into two in-memory maps: a flat key map for pairing, printer
 * and Afterpay values, and a per-user map of sharedmidtids entries. Getters read only these maps
 * and fall back to defaults. Every setter updates a map and then rewrites the whole file from both
 * maps, so outside edits made after construction are overwritten on the next save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Mivolin.Common.Utility.CompactFramework.Hacks;

namespace Mivolin.Integ.Domain.Utilities
{
    public class XmlConfigProvider
    {
        private static readonly string DEFAULT_FOLDER_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Mivolin");
        private static readonly string DEFAULT_CONFIG_FILE_PATH = Path.Combine(DEFAULT_FOLDER_PATH, "config.xml");

        public const string UserBased = "UserBased";
		public const string MachineBased = "MachineBased";

        /// <summary>
        /// Filled by ReadConfigXmlIntoMap and keyed by the file's username attributes; SharedMidTid
        /// looks entries up by Env.UserName.
        /// </summary>
        private Dictionary<string, string> sharedMidTids = null;
        /// <summary>
        /// Maps internal key names to text values. pairingMode and pairingKey are written as the
        /// mode and key elements; the other keys share their element's name.
        /// </summary>
        private Dictionary<string, string> configValues = null;

        public XmlConfigProvider()
        {
            configValues = ReadConfigXmlIntoMap();
        }        

        public string PairingMode
        {
            // Defaults to UserBased when the file has no pairing mode; the value is stored as
            // given and is not checked against UserBased or MachineBased.
            get { return GetConfigValue("pairingMode", UserBased); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("pairingMode", value); }
        }

        public string TerminalKey
        {
            get { return GetConfigValue("pairingKey", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("pairingKey", value); }
        }

        public string DefaultMerchantID
        {
            get { return GetConfigValue("mid", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("mid", value); }
        }

        public string DefaultTerminalID
        {
            get { return GetConfigValue("tid", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("tid", value); }
        }

        public string PosName
        {
            get { return GetConfigValue("posname", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("posname", value); }
        }

        public string PrinterType
        {
            get { return GetConfigValue("printertype", string.Empty); }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("printertype", value); }
        }

        public bool AfterpayEnabled
        {
            get
            {
                try
                {
                    // Boolean.Parse accepts the words true and false in any letter case; other
                    // text, such as "yes" or an empty string, throws FormatException and yields
                    // false.
                    return Boolean.Parse(GetConfigValue("afterpayenabled", "false"));
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("afterpayenabled", value.ToString().ToLower()); }
        }

        public long AfterpayEnabledRetryTime
        {
            get
            {
                try
                {
                    // A missing entry or non-numeric text gives -1; text too large for a long
                    // raises OverflowException, which this catch does not handle.
                    return Int64.Parse(GetConfigValue("afterpayenabledretrytime", "-1"));    
                }
                catch (FormatException)
                {
                    return -1;
                }
                }
            set { UpdateConfigValueAndWriteConfigXmlToDisk("afterpayenabledretrytime", value.ToString()); }
        }

        public string SharedMidTid
        {
            get { return (SharedMidTids.ContainsKey(Env.UserName) ? SharedMidTids[Env.UserName] : string.Empty); }
            set
            {
                SharedMidTids[Env.UserName] = value;
                WriteConfigXmlToDisk();
            }
        }

        public Dictionary<string, string> SharedMidTids
        {
            // Returns the live dictionary, so changes made through it reach disk only on the next
            // save triggered by a setter.
            get { return sharedMidTids; }
        }

        private string GetConfigValue(string key, string defaultValue)
        {
            string configValue;

            return configValues.TryGetValue(key, out configValue) ? configValue : defaultValue;
        }

        private Dictionary<string, string> ReadConfigXmlIntoMap()
        {
            // Resetting the user map here keeps it non-null even when the file is missing or
            // unreadable.
            sharedMidTids = new Dictionary<string, string>();
            Dictionary<string, string> configValues = new Dictionary<string, string>();
            XmlDocument xmlDocument = GetConfigXmlDocument();
            
            if (null != xmlDocument)
            {
                XmlNodeList sharedMidTidNodes = xmlDocument.SelectNodes("//sharedmidtids/*");

                if(sharedMidTidNodes != null)
                {
                    foreach (XmlNode node in sharedMidTidNodes)
                    {
                        // Each child needs username and midtid attributes, and usernames must be
                        // unique. A missing attribute throws NullReferenceException and a repeated
                        // username makes Add throw ArgumentException, either of which fails the
                        // constructor.
                        sharedMidTids.Add(node.Attributes["username"].Value, node.Attributes["midtid"].Value);
                    }
                }

                // The // paths match these elements anywhere in the document, and SelectSingleNode
                // takes only the first match, so each Add below sees a new key.
                XmlNode pairingMode = xmlDocument.SelectSingleNode("//pairing/mode");

                if (pairingMode != null) { configValues.Add("pairingMode", pairingMode.InnerText); }

                XmlNode pairingKey = xmlDocument.SelectSingleNode("//pairing/key");

                if (pairingKey != null) { configValues.Add("pairingKey", pairingKey.InnerText); }

                XmlNode midNode = xmlDocument.SelectSingleNode("//pairing/mid");

                if (midNode != null) { configValues.Add("mid", midNode.InnerText); }

                XmlNode tidNode = xmlDocument.SelectSingleNode("//pairing/tid");

                if (tidNode != null) { configValues.Add("tid", tidNode.InnerText); }

                XmlNode posNameNode = xmlDocument.SelectSingleNode("//pairing/posname");

                if (posNameNode != null) { configValues.Add("posname", posNameNode.InnerText); }

                XmlNode printerTypeNode = xmlDocument.SelectSingleNode("//pairing/printertype");

                if (printerTypeNode != null) { configValues.Add("printertype", printerTypeNode.InnerText); }

                XmlNode afterpayEnabledNode = xmlDocument.SelectSingleNode("//afterpayenabled");

                if (afterpayEnabledNode != null) { configValues.Add("afterpayenabled", afterpayEnabledNode.InnerText); }

                XmlNode afterpayEnabledRetryTimeNode = xmlDocument.SelectSingleNode("//afterpayenabledretrytime");

                if (afterpayEnabledRetryTimeNode != null) { configValues.Add("afterpayenabledretrytime", afterpayEnabledRetryTimeNode.InnerText); }
            }

            return configValues;
        }

        private string GetFolderPath()
        {
            if (!string.IsNullOrEmpty(DEFAULT_CONFIG_FILE_PATH))
            {
                return Path.GetDirectoryName(DEFAULT_CONFIG_FILE_PATH);
            }

            return null;
        }

        private XmlDocument GetConfigXmlDocument()
        {
            FileInfo fileInfo = new FileInfo(DEFAULT_CONFIG_FILE_PATH);

            if (fileInfo.Exists)
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, loading resolves no external DTDs or entities that the file
                // might reference.
                xmlDocument.XmlResolver = null;

                try
                {
                    xmlDocument.Load(fileInfo.FullName);
                }
                catch (XmlException)
                {
                    // Malformed XML is treated like a missing file, leaving every setting at its
                    // default; other I/O failures are not caught and propagate.
                    return null;
                }
                
                return xmlDocument;
            }

            return null;
        }

        private void UpdateConfigValueAndWriteConfigXmlToDisk(string mapKey, string value)
        {
            configValues[mapKey] = value;

            WriteConfigXmlToDisk();
        }

        private void WriteConfigXmlToDisk()
        {
            // Creates the Mivolin folder on first save, since Save cannot write into a missing
            // directory.
            if (!Directory.Exists(GetFolderPath()))
            {
                Directory.CreateDirectory(GetFolderPath());
            }

            // The document is built from scratch from the two maps, so any other elements or
            // comments in the existing file are dropped on save.
            XmlDocument output = new XmlDocument();
            XmlElement config = output.CreateElement("config");
            output.AppendChild(config);

            // Layout: config holds afterpayenabled, afterpayenabledretrytime, sharedmidtids with
            // one sharedmidtid per user, and pairing; reading uses // paths, so the reader does
            // not depend on this order.
            AppendConfigElement("afterpayenabled", output, config);
            AppendConfigElement("afterpayenabledretrytime", output, config);

            XmlElement sharedMidTidsElement = output.CreateElement("sharedmidtids");
            config.AppendChild(sharedMidTidsElement);

            XmlElement pairingDetailsElement = output.CreateElement("pairing");
            config.AppendChild(pairingDetailsElement);          

            // Iterates a copy, so the loop runs over a snapshot of the dictionary that callers can
            // also reach through SharedMidTids.
            Dictionary<string, string> copy = new Dictionary<string, string>(SharedMidTids);
            
            foreach (KeyValuePair<string, string> pair in copy)
            {
                XmlElement sharedMidTidElement = output.CreateElement("sharedmidtid");
                sharedMidTidElement.SetAttribute("username", pair.Key);
                sharedMidTidElement.SetAttribute("midtid", pair.Value);
                sharedMidTidsElement.AppendChild(sharedMidTidElement);
            }

            AppendConfigElement("mode", "pairingMode", output, pairingDetailsElement);
            AppendConfigElement("mid", output, pairingDetailsElement);
            AppendConfigElement("tid", output, pairingDetailsElement);
            AppendConfigElement("posname", output, pairingDetailsElement);            
            AppendConfigElement("key", "pairingKey", output, pairingDetailsElement);
            AppendConfigElement("printertype", output, pairingDetailsElement);

            output.Save(DEFAULT_CONFIG_FILE_PATH);
        }

        private void AppendConfigElement(string elementName, XmlDocument xmlDocument, XmlElement configRoot)
        {
            AppendConfigElement(elementName, elementName, xmlDocument, configRoot);
        }

        private void AppendConfigElement(string elementName, string configValueKeyName, XmlDocument xmlDocument, XmlElement parentElement)
        {
            // Keys never read or set are skipped, so the file omits them and their getters keep
            // using defaults after a reload; the pairing element itself is still written even when
            // it ends up empty.
            if (configValues.ContainsKey(configValueKeyName))
            {
                XmlElement element = parentElement.OwnerDocument.CreateElement(elementName);
                element.InnerText = configValues[configValueKeyName];
                parentElement.AppendChild(element);
            }
        }
    }
}
