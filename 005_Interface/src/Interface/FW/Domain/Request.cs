/*
 * Holds one parsed payment request: its type, amounts, merchant and terminal identifiers, POS
 * details and extra data, plus the base name of the request file that its responses are named
 * after.
 */
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public class Request
    {
        public const string PURCHASE = "Purchase";
        public const string REFUND = "Refund";
        public const string CONTINUE_LAST_TRANSACTION = "ContinueLastTransaction";

        private int _CashoutAmount;
        private string _merchantID;
        private int _purchaseAmount;
        private int _refundAmount;
        /// <summary>
        /// False unless the request turns it on; the presenter passes it along when writing the
        /// completed-transaction response.
        /// </summary>
        private bool _returnTipAmount = false;
        private RequestType _requestType;
        private string _terminalID;
        /// <summary>
        /// Set by the presenter from the request file's base name; a ContinueLastTransaction
        /// request relies on it to find the earlier transaction.
        /// </summary>
        private string _posFileNameReference;
        private POSInformation _posInformation;
        private string _additionalData;

        public bool ReturnTipAmount
        {
            get { return _returnTipAmount; }
            set { _returnTipAmount = value; }
        }

        public RequestType RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }

        public int PurchaseAmount
        {
            get { return _purchaseAmount; }
            set { _purchaseAmount = value; }
        }

        public int RefundAmount
        {
            get { return _refundAmount; }
            set { _refundAmount = value; }
        }

        public int CashoutAmount
        {
            get { return _CashoutAmount; }
            set { _CashoutAmount = value; }
        }

        public string MerchantID
        {
            get { return _merchantID; }
            set { _merchantID = value; }
        }
        
        public string TerminalID
        {
            get { return _terminalID; }
            set { _terminalID = value; }
        }

        public string PosFileNameReference
        {
            get { return _posFileNameReference; }
            set { _posFileNameReference = value; }
        }

        public POSInformation POSInformation
        {
            get { return _posInformation; }
            set { _posInformation = value; }
        }

        public string AdditionalData
        {
            get { return _additionalData; }
            set { _additionalData = value; }
        }

        /// <summary>
        /// Returns false for both null and empty text.
        /// </summary>
        public bool AdditionalDataSupplied()
        {
            return !string.IsNullOrEmpty(_additionalData);
        }

        /// <summary>
        /// Both IDs must be present, so a merchant ID with an empty terminal ID counts as not
        /// supplied.
        /// </summary>
        public bool MerchantInformationSupplied()
        {
            return !string.IsNullOrEmpty(MerchantID) && !string.IsNullOrEmpty(TerminalID);
        }
    }
}
