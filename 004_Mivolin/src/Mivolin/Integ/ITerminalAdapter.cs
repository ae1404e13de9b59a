/*
 * Apart from a bool, the transaction methods return nothing to the caller; receipts, transaction
 * details and errors reach it only through the three events. The interface is IDispatch-based, so
 * COM clients bind by DispId. An existing DispId must therefore keep its method, or clients that
 * already bind to that id reach the wrong member.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// The COM visible contract of the terminal adapter, exposing transaction methods
    /// and the events raised with their results.
    /// </summary>
    [Guid("9482DC54-C367-44a6-BE29-489798A04963")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapter
    {
        /// <summary>
        /// DispId 22 is the highest in use, so a new member needs an id not yet taken.
        /// </summary>
        [DispId(22)]
        bool ContinueLastTransaction();

        /// <summary>
        /// Amounts are whole cents in a 32-bit int, so the largest amount is 2,147,483,647 cents,
        /// which is 21,474,836.47 in currency units.
        /// </summary>
        [DispId(1)]
        bool Purchase(int amountInCents, int cashOutInCents);

        /// <summary>
        /// COM has no overloading, so this overload is exported under a decorated name; DispId 16
        /// keeps it apart from Purchase.
        /// </summary>
        [DispId(16)]
        bool Purchase(int amountInCents, int cashOutInCents, string transactionId);

        [DispId(2)]
        bool PurchaseMidTid(string merchantID, string terminalID,
                            int amountInCents, int cashOutInCents);

        [DispId(19)]
        bool PurchaseAdditionalData(int amountInCents, int cashOutInCents, string additionalData);

        [DispId(20)]
        bool PurchaseTransactionIdAdditionalData(int amountInCents, int cashOutInCents, string transactionId, string additionalData);

        [DispId(21)]
        bool PurchaseMidTidAdditionalData(string merchantID, string terminalID,
                            int amountInCents, int cashOutInCents, string additionalData);

        [DispId(3)]
        bool Refund(int amountInCents);

        [DispId(17)]
        bool Refund(int amountInCents, string transactionId);

        [DispId(4)]
        bool RefundMidTid(string merchantID, string terminalID, int amountInCents);

        [DispId(5)]
        bool IssueGiftCard(int amountInCents);

        [DispId(6)]
        bool IssueGiftCardMidTid(string merchantID, string terminalID, int amountInCents);

        [DispId(7)]
        string VersionNumberMajor();

        [DispId(8)]
        string VersionNumberMinor();

        [DispId(9)]
        string VersionNumberPatch();

        [DispId(10)]
        event ReceiptReturnedEventHandler ReceiptReturned;

        [DispId(11)]
        event TransactionCompletedEventHandler TransactionCompleted;

        [DispId(12)]
        event ErrorOccuredEventHandler ErrorOccured;

        [DispId(13)]
        bool OpenTab(int tabLimitInCents);

        [DispId(18)]
        bool OpenTab(int tabLimitInCents, string transactionId);

        [DispId(14)]
        bool OpenTabMidTid(string merchantID, string terminalID, int tabLimitInCents);

        /// <summary>
        /// Typed as object so a COM client can pass any automation object.
        /// </summary>
        [DispId(15)]
        void SetPOSInformation(object posInformation);
    }
}
