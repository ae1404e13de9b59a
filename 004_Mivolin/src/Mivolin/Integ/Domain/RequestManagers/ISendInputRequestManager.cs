namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Sends the answer to a question back to the integration server.
    /// </summary>
    public interface ISendInputRequestManager : IRequestManager
    {
    }
}
