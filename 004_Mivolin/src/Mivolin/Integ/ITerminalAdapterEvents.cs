/*
 * Declares a dispatch interface with one method per adapter event; its DispIds 1 to 3 are numbered
 * independently of ITerminalAdapter's event ids 10 to 12.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("1955AAB4-631A-4452-8561-D9350BF18ABF")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterEvents
    {
        [DispId(1)]
        void ReceiptReturned(Receipt receipt);

        [DispId(2)]
        void TransactionCompleted(Transaction transactionDetails);

        [DispId(3)]
        void ErrorOccured(Error errorMessage);
    }
}
