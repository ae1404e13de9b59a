using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// Presenter that produces a Report from a ReconciliationReportRequest in one call.
    /// </summary>
    public interface IReportingPresenter
    {
        Report ReconciliationReport(ReconciliationReportRequest reportRequest);
    }
}
