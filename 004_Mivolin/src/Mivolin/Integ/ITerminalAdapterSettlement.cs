/*
 * COM entry point for manual settlement that returns an ISettlementResult, either with no IDs or
 * for a named merchant and terminal ID pair.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("00932C96-0853-4885-BA22-43D7A085610A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterSettlement
    {
        [DispId(1)]
        ISettlementResult ManuallySettle();

        [DispId(2)]
        ISettlementResult ManuallySettleMidTid(string merchantID, string terminalID);
    }
}
