namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Fetches a reconciliation or Healthpoint report.
    /// </summary>
    public interface IReconciliationReportingRequestManager : IRequestManager
    {
    }
}
