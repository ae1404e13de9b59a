using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// Presenter that runs a manual settlement for a Request and returns a SettlementResult.
    /// </summary>
    public interface ISettlementPresenter
    {
        SettlementResult ManuallySettle(Request settlementRequest);
    }
}
