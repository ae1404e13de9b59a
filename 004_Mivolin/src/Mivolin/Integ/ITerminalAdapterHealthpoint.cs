using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// Health claim calls are synchronous: each returns an ITransactionResult rather than raising
    /// events.
    /// </summary>
    [Guid("2AD2F3EA-444C-47ED-9752-1CA8A883DD09")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterHealthpoint
    {
        /// <summary>
        /// Posts a claim to Healthpoint's EasyClaim model via the EFTPOS machine.
        /// </summary>
        /// <param name="providerID">The EasyClaim Provider ID number.</param>
        /// <param name="serviceType">
        /// Possible values:
        /// - Professional (G)
        /// - Clinical (D)
        /// - Treatment (P)
        /// - Other (O)
        /// - Facility (H)
        /// </param>
        /// <param name="claimItemsCount">Total number of items in the claim.</param>
        /// <param name="totalClaimAmount">Total amount of the claim (in cents).</param>
        /// <param name="payload">Claim payload. Send an empty string ("") if not required.</param>

        [DispId(1)]
        ITransactionResult Claim(string providerID, string serviceType, int claimItemsCount, int totalClaimAmount, string payload);

        /// <summary>
        /// Claim routed to an explicit merchant and terminal ID.
        /// </summary>
        [DispId(2)]
        ITransactionResult ClaimMidTid(string merchantID, string terminalID, string providerID, string serviceType, int claimItemsCount, int totalClaimAmount, string payload);

        /// <summary>
        /// Cancels an earlier claim; refTag identifies the claim, and the other fields should match
        /// the values it was sent with.
        /// </summary>
        [DispId(3)]
        ITransactionResult Cancel(
            string providerID,
            string serviceType,
            int claimItemsCount,
            int totalClaimAmount,
            string refTag,
            string payload        
        );

        /// <summary>
        /// Claim cancel routed to an explicit merchant and terminal ID.
        /// </summary>
        [DispId(4)]
        ITransactionResult CancelMidTid(
            string merchantID,
            string terminalID,
            string providerID,
            string serviceType,
            int claimItemsCount,
            int totalClaimAmount,
            string refTag,
            string payload
        );

        /// <summary>
        /// DispId 7 follows a gap after 4; keep it fixed because COM callers bind to it.
        /// </summary>
        [DispId(7)]
        void SetPOSInformation(object posInformation);
    }
}
