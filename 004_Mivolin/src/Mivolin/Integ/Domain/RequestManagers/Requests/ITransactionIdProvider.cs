namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    /// <summary>
    /// Source of transaction ID strings, one for each GenerateTransactionId call.
    /// </summary>
    public interface ITransactionIdProvider
    {
        string GenerateTransactionId();
    }
}
