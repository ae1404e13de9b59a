/*
 * COM interface through which a POS client supplies its site reference and its product name,
 * version and vendor, as getter and setter pairs.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("7D59C820-BE7C-4BBF-8993-090EC61A5E85")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPOSInformation
    {
        /// <summary>
        /// Late-bound callers bind to these dispatch IDs one to eight, so renumbering any of them
        /// breaks existing clients.
        /// </summary>
        [DispId(1)]
        string GetSiteReference();

        [DispId(2)]
        void SetSiteReference(string siteReference);

        [DispId(3)]
        string GetProductVersion();

        [DispId(4)]
        void SetProductVersion(string productVersion);

        [DispId(5)]
        string GetProductName();

        [DispId(6)]
        void SetProductName(string productName);

        [DispId(7)]
        string GetProductVendor();

        [DispId(8)]
        void SetProductVendor(string productVendor);
    }
}
