/*
 * Key and section names shared by the request parser and the INI converters that write response
 * files. Together they describe the INI layout on both sides of the file exchange.
 */
namespace Interface.FW.Domain
{
    public class IniKeys
    {
        /// <summary>
        /// Keys for the amounts that can appear in a request.
        /// </summary>
        public const string AMOUNT_CASHOUT = "AmountCashout";
        public const string AMOUNT_PURCHASE = "AmountPurchase";
        public const string AMOUNT_REFUND = "AmountRefund";

        // COMPLETED
        public const string COMPLETED_AUTHORISATION_CODE = "AuthorisationCode";
        public const string COMPLETED_CARD_TYPE = "CardType";
        public const string COMPLETED_NUMBER_OF_RECEIPTS = "NumberOfReceipts";
        /// <summary>
        /// The Result section and the Result key share the text "Result". Changing one of these
        /// constants does not change the other.
        /// </summary>
        public const string COMPLETED_RESULT_SECTION_NAME = "Result";
        public const string COMPLETED_RESULT = "Result";
        public const string COMPLETED_TRANSACTION_REFERENCE = "TransactionReference";

        public const string ERROR_EVENT_SECTION_NAME = "Error";
        public const string ERROR_MESSAGE = "ErrorMessage";

        /// <summary>
        /// The Event section with EventIndex and EventType heads every event file written by the
        /// converters.
        /// </summary>
        public const string EVENT_INDEX = "EventIndex";
        public const string EVENT_SECTION_NAME = "Event";
        public const string EVENT_TYPE = "EventType";
        /// <summary>
        /// Written in the Error section with a lowercase "true" or "false" value.
        /// </summary>
        public const string IS_TRANSACTION_STARTED = "IsTransactionStarted";

        public const string MERCHANT_ID = "Mid";

        public const string RECEIPT_SECTION_NAME = "Receipt";
        /// <summary>
        /// Written as the first line of the Receipt section, ahead of the numbered Line-N entries.
        /// </summary>
        public const string RECEIPT_SIGNATURE_REQUIRED = "SignatureRequired";

        public const string REQUEST_SECTION_NAME = "Request";
        public const string REQUEST_TYPE = "RequestType";

        public const string TERMINAL_ID = "Tid";
        public const string POS_PRODUCT_VENDOR = "PosProductVendor";
        public const string POS_PRODUCT_NAME = "PosProductName";
        public const string POS_PRODUCT_VERSION = "PosProductVersion";
        public const string POS_SITE_REFERENCE = "PosSiteReference";

        public const string ADDITIONAL_DATA = "AdditionalData";
        public const string EXTRA_DATA = "ExtraData";
        /// <summary>
        /// Written in the Result section by ContinueLastTransactionToIniConverter.
        /// </summary>
        public const string CONTINUE_LAST_TRANSACTION_ID = "TransactionIdToContinue";

        /// <summary>
        /// The returnTipAmount flag given to FileWriter.TransactionComplete is passed on to
        /// TransactionToIniConverter.
        /// </summary>
        public const string RETURN_TIP_AMOUNT = "ReturnTipAmount";

        public const string TIP_AMOUNT = "TipAmount";
        public const string CARD_TOKEN = "CardToken";
        public const string CARD_TOKEN_EXPIRY_DATE = "CardTokenExpiryDate";
        public const string CARD_TOKEN_STATUS_CODE = "CardTokenStatusCode";
        public const string CARD_TOKEN_ERROR_MESSAGE = "CardTokenErrorMessage";
    }
}
