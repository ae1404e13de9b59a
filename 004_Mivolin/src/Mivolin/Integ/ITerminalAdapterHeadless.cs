using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// COM callers bind by this GUID and by the DispIds, so changing either breaks existing POS
    /// integrations.
    /// </summary>
    [Guid("B8567404-8543-4884-97C1-19DD29B12630")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterHeadless
    {
        /// <summary>
        /// Performs a purchase on the current terminal, with the amount and cashout specified in cents.
        /// </summary>
        /// <param name="amountInCents">The amount in cents to purchase.</param>
        /// <param name="cashOutInCents">The amount in cents to cash out.</param>
        /// <returns>
        /// True - Request was successfully sent (Use TransactionCompleted, ReceiptReturned & ErrorOccured to query status'/receipts/errors).
        /// False - An error occured before the request was even sent.
        /// </returns>
        [DispId(1)]
        bool Purchase(int amountInCents, int cashOutInCents);

        /// <summary>
        /// Same as Purchase, with an extra free-form data string sent alongside the request.
        /// </summary>
        [DispId(24)]
        bool PurchaseAdditionalData(int amountInCents, int cashOutInCents, string additionalData);

        /// <summary>
        /// Combines a caller-supplied transaction ID with the extra data string.
        /// </summary>
        [DispId(25)]
        bool PurchaseTransactionIdAdditionalData(int amountInCents, int cashOutInCents, string transactionId, string additionalData);

        /// <summary>
        /// Overload with a caller-supplied transaction ID; DispId 20 keeps it apart from Purchase
        /// under IDispatch.
        /// </summary>
        [DispId(20)]
        bool Purchase(int amountInCents, int cashOutInCents, string transactionId);

        /// <summary>
        /// Sends the purchase to the named merchant and terminal instead of the configured
        /// defaults.
        /// </summary>
        [DispId(2)]
        bool PurchaseMidTid(string mid, string tid, int amountInCents, int cashOutInCents);
        /// <summary>
        /// Same as PurchaseMidTid, plus an extra data string; parameter names differ but the order
        /// matches.
        /// </summary>
        [DispId(23)]
        bool PurchaseMidTidAdditionalData(string merchantID, string terminalID, int amountInCents, int cashOutInCents, string additionalData);
        /// <summary>
        /// Performs a refund on the current terminal, with the amount specified in cents.
        /// </summary>
        /// <param name="amountInCents">The amount in cents to refund</param>
        /// <returns>
        /// True - Request was successfully sent (Use TransactionCompleted, ReceiptReturned & ErrorOccured to query status'/receipts/errors).
        /// False - An error occured before the request was even sent.
        /// </returns>

        [DispId(3)]
        bool Refund(int amountInCents);

        /// <summary>
        /// Refund overload taking a caller-supplied transaction ID under its own DispId.
        /// </summary>
        [DispId(21)]
        bool Refund(int amountInCents, string transactionId);

        /// <summary>
        /// Refund routed to an explicit merchant and terminal ID.
        /// </summary>
        [DispId(4)]
        bool RefundMidTid(string mid, string tid, int amountInCents);

        /// <summary>
        /// Issues a gift card for the given amount in cents and returns whether the request was
        /// sent.
        /// </summary>
        [DispId(5)]
        bool IssueGiftCard(int amountInCents);

        /// <summary>
        /// Gift card issue routed to an explicit merchant and terminal ID.
        /// </summary>
        [DispId(6)]
        bool IssueGiftCardMidTid(string mid, string tid, int amountInCents);

        /// <summary>
        /// Sends the staff answer to the question last raised through QuestionAsked.
        /// </summary>
        [DispId(7)]
        void AnswerQuestion(string answer);

        /// <summary>
        /// Only asks for a cancel; the outcome arrives later through the events.
        /// </summary>
        [DispId(8)]
        void AttemptCancel();

        /// <summary>
        /// Version parts come back as strings, each from its own call.
        /// </summary>
        [DispId(9)]
        string VersionNumberMajor();

        [DispId(10)]
        string VersionNumberMinor();

        [DispId(11)]
        string VersionNumberPatch();

        /// <summary>
        /// Events are raised after the request methods return true; results never come back as
        /// return values.
        /// </summary>
        [DispId(12)]
        event ReceiptReturnedEventHandler ReceiptReturned;

        /// <summary>
        /// Raised once the terminal reports the transaction's final outcome.
        /// </summary>
        [DispId(13)]
        event TransactionCompletedEventHandler TransactionCompleted;

        /// <summary>
        /// Raised when the request fails after it was sent.
        /// </summary>
        [DispId(14)]
        event ErrorOccuredEventHandler ErrorOccured;

        /// <summary>
        /// Carries status text meant to be shown to staff.
        /// </summary>
        [DispId(15)]
        event NewMessageEventHandler NewMessage;

        /// <summary>
        /// The POS answers through AnswerQuestion.
        /// </summary>
        [DispId(16)]
        event QuestionAskedEventHandler QuestionAsked;

        /// <summary>
        /// Opens a tab with a spending limit in cents; the tab is later closed or voided through
        /// ITerminalAdapterTabCompletion.
        /// </summary>
        [DispId(17)]
        bool OpenTab(int tabLimitInCents);

        /// <summary>
        /// OpenTab overload with a caller-supplied transaction ID.
        /// </summary>
        [DispId(22)]
        bool OpenTab(int tabLimitInCents, string transactionId);

        /// <summary>
        /// Opens a tab on an explicit merchant and terminal ID.
        /// </summary>
        [DispId(18)]
        bool OpenTabMidTid(string mid, string tid, int tabLimitInCents);

        /// <summary>
        /// Takes object so COM callers can pass their own implementation, such as IPOSInformation.
        /// </summary>
        [DispId(19)]
        void SetPOSInformation(object posInformation);
    }
}
