/*
 * Records the adapter's traffic. Each transaction request is logged, with or without an accepted
 * flag, and tagged with the name of the interface it came through. The completion, error, receipt,
 * message-status and question events are logged too, as are the request and response sides of
 * reconciliation reports, settlements and completions.
 */
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ
{
    public interface IAPILog
    {
        void LogRequest(TransactionRequest transactionRequest, bool accepted,
                        string interfaceName);

        void LogRequest(TransactionRequest transactionRequest, string interfaceName);

        void LogCompletedEvent(Transaction transaction);

        void LogEasyClaimComplete(Transaction transaction);
        void LogHealthpointComplete(Transaction transaction);
        void LogErrorEvent(Error error);
        void LogReceiptEvent(Receipt receipt);

        void LogMessageDisplayStatusEvent(string status);

        void LogQuestionAskedEvent(Question question);

        void LogReportRequest(ReconciliationReportRequest reportRequest);

        void LogReportResponse(IReport report);

        void LogSettlementRequest(Request settlementRequest);

        void LogSettlementResponse(ISettlementResult settlementResult);
        void LogCompletionRequest(CompletionRequest request);
        /// <summary>
        /// Receives the originating request alongside the result, so both are at hand when the
        /// response is logged.
        /// </summary>
        void LogCompletionResponse(ICompletionResult result, CompletionRequest request);
        void LogCompletedSync(Transaction transaction);
    }
}
