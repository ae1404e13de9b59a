/*
 * Contract for the card terminal side. SendRequest passes a Request on and returns nothing, so
 * receipts, completed transactions and errors reach callers only through the three events.
 */
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    /// <summary>
    /// Each handler receives the single object that its matching event reports.
    /// </summary>
    public delegate void ReceiptReturnedEventHandler(Receipt receipt);
    public delegate void TransactionCompletedEventHandler(Transaction transaction);
    public delegate void ErrorOccurredEventHandler(Error error);

    public interface ITTAManager
    {
        //-----------------------------METHODS------------------------------
        #region Methods

        void SendRequest(Request request);

        #endregion


        //-----------------------------EVENTS------------------------------
        #region Events

        event ReceiptReturnedEventHandler ReceiptReturned;
        event TransactionCompletedEventHandler TransactionCompleted;
        event ErrorOccurredEventHandler ErrorOccurred;

        #endregion



    }
}
