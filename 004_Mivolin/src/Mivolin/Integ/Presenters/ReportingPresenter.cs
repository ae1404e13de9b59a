/*
 * Runs a reconciliation report request through the request manager and wraps the response in a
 * Report. When the response reports an error, the error text goes in the report body; otherwise
 * the report text does.
 */
using Mivolin.Common.Settings;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Presenters
{
    public class ReportingPresenter : IReportingPresenter
    {
        private readonly IReconciliationReportingRequestManager _reconciliationReportingRequestManager;

        public ReportingPresenter(IReconciliationReportingRequestManager reconciliationReportingRequestManager)
        {
            _reconciliationReportingRequestManager = reconciliationReportingRequestManager;
        }

        public Report ReconciliationReport(ReconciliationReportRequest reportRequest)
        {
            var reconciliationReportResponse = (ReconciliationReportResponse)_reconciliationReportingRequestManager.ProcessRequest(reportRequest);
            string switchAble;
            // XML format gives "ReconciliationReport" plus the report type, and any other format
            // gives "Transaction" plus it, so a type shown as "Summary" becomes
            // "ReconciliationReportSummary".
            if (reportRequest.Format == ReconciliationReportFormats.XML)
                switchAble = "ReconciliationReport" + reportRequest.ReportType;
            else
                switchAble = "Transaction" + reportRequest.ReportType;

            Report report;
            // Both branches pass the same date, name and IDs; only the body differs, so callers
            // get a Report either way.
            if (reconciliationReportResponse.ErrorOccurred)
                report = new Report(reconciliationReportResponse.Error, reportRequest.yyyyMMdd, switchAble, reportRequest.MerchantID, reportRequest.TerminalID);
            else
                report = new Report(reconciliationReportResponse.ReportText, reportRequest.yyyyMMdd, switchAble, reportRequest.MerchantID, reportRequest.TerminalID);
            return report;
        }
    }
}
