namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Checks the terminal key and reads the terminal's name.
    /// </summary>
    public interface ITerminalInfomationRequestManager : IRequestManager
    {
    }
}
