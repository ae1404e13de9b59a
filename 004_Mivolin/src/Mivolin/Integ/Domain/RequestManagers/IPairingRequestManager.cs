namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Pairs with the terminal and obtains its key.
    /// </summary>
    public interface IPairingRequestManager : IRequestManager
    {
    }
}
