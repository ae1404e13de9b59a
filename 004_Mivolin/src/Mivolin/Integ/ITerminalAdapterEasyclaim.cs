/*
 * Defines a second COM dispatch interface for claims. Unlike ITerminalAdapter, each claim method
 * returns an ITransactionResult directly instead of a bool. Each claim also has a MidTid variant
 * that takes merchantID and terminalID ahead of the payload.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("4E9BD6B1-DDCA-4552-ACF1-B84496C098EF")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterEasyclaim
    {
        /// <summary>
        /// Only the bulk-bill claims take rightsAssigned; the fully and part paid claims take just
        /// the payload string.
        /// </summary>
        [DispId(1)]
        ITransactionResult BulkBillClaim(string payload, bool rightsAssigned);

        [DispId(2)]
        ITransactionResult BulkBillClaimMidTid(string merchantID, string terminalID, string payload, bool rightsAssigned);

        [DispId(3)]
        ITransactionResult FullyPaidClaim(string payload);

        [DispId(4)]
        ITransactionResult FullyPaidClaimMidTid(string merchantID, string terminalID, string payload);

        [DispId(5)]
        ITransactionResult PartPaidClaim(string payload);

        [DispId(6)]
        ITransactionResult PartPaidClaimMidTid(string merchantID, string terminalID, string payload);

        [DispId(7)]
        void SetPOSInformation(object posInformation);
    }
}
