using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// COM Delegate to handle an error from the TerminalAdapter.
    /// </summary>
    /// <param name="error">The error that has occured</param>
    public delegate void ErrorOccuredEventHandler(Error error);
}
