/*
 * Base for requests sent by the adapter. It holds merchant and terminal IDs, POS information and a
 * Transaction, and builds extra HTTP headers that describe the POS product, the screen and the
 * operating system. Subclasses set the protected fields directly from their own constructors.
 */
using Mivolin.Common.Settings;
using System.Collections.Specialized;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class Request
    {
        protected string _merchantID;
        protected string _terminalID;
        protected POSInformation _posInformation;        

        /// <summary>
        /// Set here so every constructor leaves a Transaction in place, which TransactionRequest
        /// relies on when it assigns an ID; the Transaction constructor replaces it with the
        /// caller's object.
        /// </summary>
        protected Transaction _transaction = new Transaction();

        public Request(Transaction transaction)
        {
            _transaction = transaction;
        }

        public Request(string merchantID, string terminalID)
        {
            _merchantID = merchantID;
            _terminalID = terminalID;
        }

        public Request()
        {
        }

        public Transaction Transaction
        {
            get 
            {
                return _transaction;
            }            
        }

        public string MerchantID
        {
            get { return _merchantID; }
        }

        public string TerminalID
        {
            get { return _terminalID; }
        }

        /// <summary>
        /// True only when both IDs are non-null and non-empty; the completion adapters pass
        /// string.Empty to mean no IDs were given.
        /// </summary>
        public bool MerchantInformationSupplied
        {
            get { return !string.IsNullOrEmpty(_merchantID) && !string.IsNullOrEmpty(_terminalID); }
        }

        public POSInformation POSInformation
        {
            get { return _posInformation; }
            set { _posInformation = value; }
        }

        /// <summary>
        /// Builds a new collection on each read, so the header values reflect the screen and
        /// operating system at the time of the call.
        /// </summary>
        public NameValueCollection ExtraHeaders
        {
            get
            {
                const string POS_PRODUCT_VENDOR = "Pos-Product-Vendor";
                const string POS_PRODUCT_NAME = "Pos-Product-Name";
                const string POS_PRODUCT_VERSION = "Pos-Product-Version";
                const string POS_SITE_REFERENCE = "Pos-Site-Reference";

                const string POS_SCREEN_WIDTH = "Pos-Screen-Width";
                const string POS_SCREEN_HEIGHT = "Pos-Screen-Height";

                const string OS_PLATFORM = "OS-Platform";
                const string OS_VERSION = "OS-Version";
                const string OS_SERVICEPACK = "OS-ServicePack";
                const string OS_CLR_VERSION = "CLR-Version";

                var ret = new NameValueCollection();
                
                // The four POS headers are added only when POSInformation is set, while the screen
                // and OS headers are always added.
                if (POSInformation != null)
                {
                    ret.Add(POS_PRODUCT_VENDOR, POSInformation.ProductVendor);
                    ret.Add(POS_PRODUCT_NAME, POSInformation.ProductName);
                    ret.Add(POS_PRODUCT_VERSION, POSInformation.ProductVersion);
                    ret.Add(POS_SITE_REFERENCE, POSInformation.SiteReference);
                }

                // Reads the primary screen's bounds through Windows Forms; for example, a
                // 1920x1080 display gives Pos-Screen-Width 1920 and Pos-Screen-Height 1080.
                Rectangle resolution = Screen.PrimaryScreen.Bounds;
                ret.Add(POS_SCREEN_WIDTH, resolution.Width.ToString());
                ret.Add(POS_SCREEN_HEIGHT, resolution.Height.ToString());

                ret.Add(OS_PLATFORM, Environment.OSVersion.Platform.ToString());
                ret.Add(OS_VERSION, Environment.OSVersion.VersionString);
                ret.Add(OS_SERVICEPACK, Environment.OSVersion.ServicePack);
                ret.Add(OS_CLR_VERSION, Environment.Version.ToString());

                return ret;
            }
        }
    }
}
