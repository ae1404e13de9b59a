/*
 * Fetches a reconciliation report for a merchant and terminal as raw response text. ProcessRequest
 * builds the URL from the terminals endpoint, the merchant and terminal IDs and the request's own
 * path, adds the terminal key, and GETs it. The body is passed to ReconciliationReportResponse
 * unparsed. Web failures are logged through this class's own LogError and returned as an error
 * response rather than thrown.
 */
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class ReconciliationReportRequestManager : RequestManager, IReconciliationReportingRequestManager
    {
        public ReconciliationReportRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.ReconciliationReport; }
        }

        public override Response ProcessRequest(Request request)
        {
            var reportRequest = (ReconciliationReportRequest)request;

            LogReconciliationReportRequest(reportRequest);

            var merchantId = _config.MerchantID;
            var terminalId = _config.TerminalID;

            if (reportRequest.MerchantInformationSupplied)
            {
                merchantId = reportRequest.MerchantID;
                terminalId = reportRequest.TerminalID;
            }

            // The key is joined with "&", not "?", so it only becomes a query parameter if the
            // path from GetRequestPath already contains a "?".
            var getSummaryReportUrl =
                string.Format("{0}/{1}/{2}/{3}&key={4}", _config.IntegrationServerTerminalsURL, merchantId,
                              terminalId, reportRequest.GetRequestPath(), _config.TerminalKey);

            ReconciliationReportResponse reportResponse;

            try
            {
                var httpWebRequest = _webRequestHelper.GetWebRequest(getSummaryReportUrl);
                
                reportResponse =
                    new ReconciliationReportResponse(httpWebRequest.GetResponseText());
                
                LogReconciliationReportSuccess(reportRequest);
            }
            catch (WebRequestException webRequestException)
            {
                var error = LookupError(webRequestException);
                LogError(error.StatusCode);
                reportResponse = new ReconciliationReportResponse(error);
            }

            return reportResponse;
        }

        private void LogReconciliationReportRequest(ReconciliationReportRequest reportRequest)
        {
            // RequestType and ReportType are written with no separator between them, so they read
            // as one word in the log.
            _logger.InfoFormat("Sending request for {0}{1} for {2} in the '{3}' format", RequestType, reportRequest.ReportType, reportRequest.yyyyMMdd, reportRequest.Format);
        }

        private void LogReconciliationReportSuccess(ReconciliationReportRequest reportRequest)
        {
            _logger.InfoFormat("{0}{1} Report Received (200) for {2}", RequestType, reportRequest.ReportType, reportRequest.yyyyMMdd);
        }
        
        /// <summary>
        /// Writes the received status after the request type at info level.
        /// </summary>
        private void LogError(string status)
        {
            _logger.InfoFormat("{0} Received Error: {1}", RequestType, status);
        }
    }
}
