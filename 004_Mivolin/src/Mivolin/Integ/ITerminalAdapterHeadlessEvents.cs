/*
 * Late-bound COM callbacks that carry a receipt, a completed transaction, an error, a text message
 * or a question to a POS client.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("83BA43B6-D847-447A-B9DA-56FBD4856F82")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterHeadlessEvents
    {
        /// <summary>
        /// Clients bind by dispatch IDs one to five, so changing any of them breaks existing
        /// callers.
        /// </summary>
        [DispId(1)]
        void ReceiptReturned(Receipt receipt);

        [DispId(2)]
        void TransactionCompleted(Transaction transactionDetails);

        [DispId(3)]
        void ErrorOccured(Error errorMessage);

        [DispId(4)]
        void NewMessage(string message);

        [DispId(5)]
        void QuestionAsked(Question question);
    }
}
