namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Polls the integration server for a transaction's current state.
    /// </summary>
    public interface IUpdateRequestManager : IRequestManager
    {
    }
}
