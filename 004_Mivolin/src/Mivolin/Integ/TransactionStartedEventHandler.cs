using Mivolin.Integ.UI;

namespace Mivolin.Integ
{
    /// <summary>
    /// Event handler delegate that takes a TerminalAdapterMainForm in a parameter called error.
    /// </summary>
    public delegate void TransactionStartedEventHandler(TerminalAdapterMainForm error);
}
