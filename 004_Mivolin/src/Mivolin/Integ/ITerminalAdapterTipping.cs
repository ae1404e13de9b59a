/*
 * COM calls that complete a tip for a given reference and amount and return an
 * ITipCompletionResult.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("AD385A3A-C5D6-4CFF-AA44-F5C42793609A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterTipping
    {
        [DispId(1)]
        ITipCompletionResult CompleteTip(string tipCompletionReference, int tipAmount);

        /// <summary>
        /// Unlike the other MidTid calls, this one puts the merchant and terminal IDs last, after
        /// the reference and amount.
        /// </summary>
        [DispId(2)]
        ITipCompletionResult CompleteTipMidTid(string tipCompletionReference, int tipAmount, string merchantID, string terminalID);
    }
}
