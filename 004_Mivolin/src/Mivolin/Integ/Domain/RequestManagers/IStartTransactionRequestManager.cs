namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Request manager that also reports whether the configuration asks for printing on the
    /// terminal.
    /// </summary>
    public interface IStartTransactionRequestManager : IRequestManager
    {
        bool IsPrintingOnTerminalSetInConfig();
    }
}
