/*
 * COM transaction calls that return an ITransactionResult directly: purchase with cashout, refund,
 * and opening a tab. Each also has a MidTid form that takes merchant and terminal IDs first.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("DADA718E-2D3D-4c66-826B-92E97E06621C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterSync
    {
        /// <summary>
        /// Amounts are ints, so assuming cents, the largest possible value is 2,147,483,647 cents,
        /// or 21,474,836.47 in whole currency.
        /// </summary>
        [DispId(1)]
        ITransactionResult Purchase(int amountInCents, int cashOutInCents);

        [DispId(2)]
        ITransactionResult Refund(int amountInCents);

        [DispId(3)]
        ITransactionResult OpenTab(int tabLimitInCents);

        /// <summary>
        /// Takes the POS details as a plain object, so late-bound callers can pass any COM object
        /// here.
        /// </summary>
        [DispId(4)]
        void SetPOSInformation(object posInformation);

        [DispId(5)]
        ITransactionResult PurchaseMidTid(
            string merchantID,
            string terminalID,
            int amountInCents,
            int cashOutInCents);

        [DispId(6)]
        ITransactionResult RefundMidTid(string merchantID, string terminalID, int amountInCents);

        [DispId(7)]
        ITransactionResult OpenTabMidTid(string merchantID, string terminalID, int tabLimitInCents);
    }
}
