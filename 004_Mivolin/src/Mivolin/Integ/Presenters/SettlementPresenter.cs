/*
 * Sends a manual settlement request and turns the response into a SettlementResult. An error
 * response gives a result that holds the error and the IDs; a success carries the business day,
 * result and message.
 */
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Presenters
{
    public class SettlementPresenter : ISettlementPresenter
    {
        private readonly IManualSettlementRequestManager _manualSettlementRequestManager;

        public SettlementPresenter(IManualSettlementRequestManager manualSettlementRequestManager)
        {
            _manualSettlementRequestManager = manualSettlementRequestManager;
        }

        public SettlementResult ManuallySettle(Request settlementRequest)
        {
            // The cast assumes the manager returns a SettlementResponse for this request.
            var settlementResponse = (SettlementResponse)_manualSettlementRequestManager.ProcessRequest(settlementRequest);
            SettlementResult settlementResult;
            if (settlementResponse.ErrorOccurred)
                settlementResult = new SettlementResult(settlementResponse.Error, settlementRequest.MerchantID, settlementRequest.TerminalID);
            else
                settlementResult = new SettlementResult(settlementResponse.CurrentTerminalBusinessDay, settlementResponse.Result, settlementResponse.Message, settlementRequest.MerchantID, settlementRequest.TerminalID);
            return settlementResult;
        }
    }
}
