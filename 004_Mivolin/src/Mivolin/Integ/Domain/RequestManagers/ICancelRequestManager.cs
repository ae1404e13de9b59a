namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Asks the integration server to cancel a transaction.
    /// </summary>
    public interface ICancelRequestManager : IRequestManager
    {
    }
}
