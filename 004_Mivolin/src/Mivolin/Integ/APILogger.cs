/*
 * Writes the adapter's traffic to the shared log through LogProvider, one line per request,
 * event or response.
 */
using log4net;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ
{
    /// <summary>
    /// Each method writes one line at Info level, so the log4net configuration decides whether any
    /// of them is kept.
    /// </summary>
    [CoverageEx]
    public class APILogger : IAPILog
    {
        /// <summary>
        /// Each APILogger gets its logger once, when it is constructed.
        /// </summary>
        private readonly ILog _logger = new LogProvider().Logger;

        /// <summary>
        /// The accepted flag only changes the wording; the caller decides whether a request was
        /// refused, and this text always gives a running transaction as the reason.
        /// </summary>
        public void LogRequest(TransactionRequest transactionRequest, bool accepted, string interfaceName)
        {
            _logger.InfoFormat("[{0}] {1} request {2} - TxnID: {3}, {4}", interfaceName, transactionRequest.Description,
                               accepted ? "accepted" : "refused, a transaction is already in progress",
                               transactionRequest.Transaction.ID, transactionRequest.LogMessagePiece());
        }

        /// <summary>
        /// Same layout as the overload above, for requests that have no accepted or refused
        /// outcome.
        /// </summary>
        public void LogRequest(TransactionRequest transactionRequest, string interfaceName)
        {
            _logger.InfoFormat("[{0}] {1} request - TxnID: {2}, {3}", interfaceName, transactionRequest.Description,
                               transactionRequest.Transaction.ID, transactionRequest.LogMessagePiece());
        }

        /// <summary>
        /// This logger and the next two differ only in their prefix, so standard, Easyclaim and
        /// Healthpoint completions can be told apart in the log.
        /// </summary>
        public void LogCompletedEvent(Transaction transaction)
        {
            _logger.InfoFormat("TransactionCompleted event - {0}", transaction.Summary());
        }

        public void LogEasyClaimComplete(Transaction transaction)
        {
            _logger.InfoFormat("Easyclaim TransactionCompleted event - {0}", transaction.Summary());
        }

        public void LogHealthpointComplete(Transaction transaction)
        {
            _logger.InfoFormat("Healthpoint TransactionCompleted event - {0}", transaction.Summary());
        }

        /// <summary>
        /// Only the message text is logged, not the severity or any other detail of the error.
        /// </summary>
        public void LogErrorEvent(Error error)
        {
            _logger.InfoFormat("ErrorOccured event - {0}", error.ErrorMessage);
        }

        /// <summary>
        /// Only whether a signature is required is logged; the receipt's content is left out.
        /// </summary>
        public void LogReceiptEvent(Receipt receipt)
        {
            _logger.InfoFormat("ReceiptReturned event - Signature required: {0}", receipt.SignatureRequired);
        }

        public void LogMessageDisplayStatusEvent(string status)
        {
            _logger.InfoFormat("NewMessage event - '{0}'", status);
        }

        public void LogQuestionAskedEvent(Question question)
        {
            // The question's text and its possible answers, joined with commas, go on one line.
            _logger.InfoFormat("QuestionAsked event - '{0}', Answers: [{1}]", question.Text, question.GetAnswersCommaDelimited());
        }

        public void LogReportRequest(ReconciliationReportRequest reportRequest)
        {
            // The date is written as it is held on the request, in the form its property name
            // gives.
            _logger.InfoFormat("{0} report requested for {1} in the '{2}' format", reportRequest.ReportType, reportRequest.yyyyMMdd, reportRequest.Format);
        }

        public void LogReportResponse(IReport report)
        {
            _logger.InfoFormat("{0} report for {1} returned - {2}", report.GetName(), report.GetyyyyMMdd(), report.GetStatus());
        }

        public void LogSettlementRequest(Request settlementRequest)
        {
            _logger.InfoFormat("Manual settlement requested - MID: {0}, TID: {1}", settlementRequest.MerchantID, settlementRequest.TerminalID);
        }

        public void LogSettlementResponse(ISettlementResult settlementResult)
        {
            // When the result reports an error, only its error message is written; otherwise the
            // result and message are written.
            _logger.InfoFormat("Manual settlement returned - {0}", settlementResult.ErrorOccurred()
                                   ? settlementResult.GetError().GetErrorMessage()
                                   : string.Format("Result: {0}, Message: {1}", settlementResult.GetResult(), settlementResult.GetMessage()));
        }

        public void LogCompletionRequest(CompletionRequest request)
        {
            _logger.InfoFormat("{0} requested - Reference: {1}, Amount: {2}", request.Description, request.CompletionReference, request.Amount);
        }

        public void LogCompletionResponse(ICompletionResult result, CompletionRequest request)
        {
            // The completion reference ties this line to the matching request line written by
            // LogCompletionRequest.
            _logger.InfoFormat("{0} returned - Reference: {1}, {2}", request.Description, request.CompletionReference,
                               result.ErrorOccurred() ? result.GetError().GetErrorMessage() : "Result: " + result.GetResult());
        }

        public void LogCompletedSync(Transaction transaction)
        {
            // Used for transactions that return their result directly instead of through a
            // completion event.
            _logger.InfoFormat("Synchronous transaction returned - {0}", transaction.Summary());
        }
    }
}
