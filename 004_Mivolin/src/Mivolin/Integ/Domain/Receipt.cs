/*
 * Holds receipt text and whether a signature is required, for COM callers through IReceipt; the
 * Get and Is methods return the same values as the properties.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E9DCC712-0D4F-4faa-AEA0-B557330F9A81")]
    [ComVisible(true)]
    public class Receipt : IReceipt
    {
        private bool _signatureRequired;
        private string _text = string.Empty;

        /// <summary>
        /// Text starts as an empty string and SignatureRequired as false until they are set.
        /// </summary>
        public Receipt()
        {
        }

        /// <summary>
        /// SignatureRequired stays false with this constructor.
        /// </summary>
        public Receipt(string text)
        {
            _text = text;
        }

        public Receipt(string text, bool signatureRequired)
        {
            _text = text;
            _signatureRequired = signatureRequired;
        }
        
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public bool SignatureRequired
        {
            get { return _signatureRequired; }
            set { _signatureRequired = value; }
        }
        
        public string GetText()
        {
            return Text;
        }


        public bool IsSignatureRequired()
        {
            return SignatureRequired;
        }
    }
}
