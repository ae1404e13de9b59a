/*
 * COM calls that close a tab for a final amount, or void it, using a tab completion reference.
 * Each also has a MidTid form that names the merchant and terminal, and all of them return an
 * ITabCompletionResult.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    [Guid("C4DFD8C4-6B59-4A53-BDA3-362C6FDA958D")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterTabCompletion
    {
        [DispId(1)]
        ITabCompletionResult CloseTab(string tabCompletionReference, int tabAmount);

        [DispId(2)]
        ITabCompletionResult CloseTabMidTid(
            string merchantID,
            string terminalID,
            string tabCompletionReference,
            int tabAmount);

        /// <summary>
        /// Voiding takes only the reference and no amount, unlike CloseTab.
        /// </summary>
        [DispId(3)]
        ITabCompletionResult VoidTab(string tabCompletionReference);

        [DispId(4)]
        ITabCompletionResult VoidTabMidTid(string merchantID, string terminalID, string tabCompletionReference);
    }
}
