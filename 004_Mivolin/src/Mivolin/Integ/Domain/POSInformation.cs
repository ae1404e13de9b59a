/*
 * Carries the vendor, name and version of a POS product plus an optional site reference, exposed
 * to COM through IPOSInformation. Values come from a constructor or the Set methods. The
 * properties and Get methods turn null into an empty string, while Valid checks the raw fields.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    
    [ComVisible(true)]
    [Guid("2D676E2B-7A32-4627-B2D5-E9C20497889B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class POSInformation : IPOSInformation
    {
        private string _productVendor;
        private string _productName;
        private string _productVersion;
        private string _siteReference;

        public POSInformation(string productVendor, string productName, string productVersion, string siteReference)
        {
            _productVendor = productVendor;
            _productName = productName;
            _productVersion = productVersion;
            _siteReference = siteReference;
        }

        /// <summary>
        /// Leaves the site reference null, which the getter reports as an empty string and Valid
        /// accepts.
        /// </summary>
        public POSInformation(string productVendor, string productName, string productVersion)
        {
            _productVendor = productVendor;
            _productName = productName;
            _productVersion = productVersion;
        }

        /// <summary>
        /// Leaves all four fields null; the Set methods must fill vendor, name and version before
        /// Valid can return true.
        /// </summary>
        public POSInformation()
        {
        }

        public string SiteReference
        {
            get { return _siteReference ?? string.Empty; }
        }

        public string GetSiteReference()
        {
            return SiteReference;
        }

        public void SetSiteReference(string siteReference)
        {
            _siteReference = siteReference;
        }

        public string ProductVersion
        {
            get { return _productVersion ?? string.Empty; }
        }

        public string GetProductVersion()
        {
            return ProductVersion;
        }

        public void SetProductVersion(string productVersion)
        {
            _productVersion = productVersion;
        }

        public string ProductName
        {
            get { return _productName ?? string.Empty; }
        }

        public string GetProductName()
        {
            return ProductName;
        }

        public void SetProductName(string productName)
        {
            _productName = productName;
        }

        public string ProductVendor
        {
            get { return _productVendor ?? string.Empty; }
        }

        public string GetProductVendor()
        {
            return ProductVendor;
        }

        public void SetProductVendor(string productVendor)
        {
            _productVendor = productVendor;
        }

        /// <summary>
        /// Vendor, name and version must each be 1 to 200 characters long. The site reference may
        /// be null or empty, and otherwise must be at most 200 characters. For example, a
        /// 201-character vendor fails, and an empty site reference with the other three set passes.
        /// </summary>
        public bool Valid()
        {
            return
                !string.IsNullOrEmpty(_productVendor) && !string.IsNullOrEmpty(_productName) &&
                !string.IsNullOrEmpty(_productVersion) && _productVendor.Length <= 200 && _productName.Length <= 200 &&
                _productVersion.Length <= 200 &&
                (!(string.IsNullOrEmpty(_siteReference) || _siteReference.Length > 200) ||
                 string.IsNullOrEmpty(_siteReference));
        }
    }
}
