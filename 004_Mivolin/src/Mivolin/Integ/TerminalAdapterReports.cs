using System.Runtime.InteropServices;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Presenters;

namespace Mivolin.Integ
{
    /// <summary>
    /// Terminal adapter reports, representing an experience for submitting report
    /// requests to a terminal, and return a terminal's response.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("33EC8B66-8997-4560-803A-0DB7763BEE1B")]
    [ComVisible(true)]
    public class TerminalAdapterReports : ITerminalAdapterReports
    {
        /// <summary>
        /// Set once by the constructor; later report calls reuse the same presenter.
        /// </summary>
        private IReportingPresenter _presenter;
        private IAPILog _logger;

        /// <summary>
        /// Terminal Adapter Reports constructor
        /// </summary>
        public TerminalAdapterReports()
        {
            // The container and presenter are built here, before any report request is made.
            InitialisePresenter();
        }

        /// <summary>
        /// Takes in a date string representation (yyyyMMdd) and returns
        /// the summary reconciliation report as an XML.
        /// </summary>
        /// <returns>The report summary.</returns>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport ReconciliationReportSummary(string yyyyMMdd)
        {
            // Summary in XML; the date string goes to the builder as given, without parsing here.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Summary)
                .SetFormat(ReconciliationReportFormats.XML)
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Takes in a date string representation (yyyyMMdd) and returns
        /// the detailed reconciliation report as an XML.
        /// </summary>
        /// <returns>The report detailed.</returns>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport ReconciliationReportDetailed(string yyyyMMdd)
        {
            // Detail in XML. The Transaction... methods ask for the same report types in TEXT.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Detail)
                .SetFormat(ReconciliationReportFormats.XML)
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request summary report by Date and Mid Tid.
        /// </summary>
        /// <returns>The report summary.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport ReconciliationReportSummaryMidTid(string merchantID, string terminalID, string yyyyMMdd)
        {
            // Adds an explicit merchant and terminal to the XML summary request.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Summary)
                .SetFormat(ReconciliationReportFormats.XML)
                .SetMidTid(new MidTid(merchantID, terminalID))
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request detailed report by Date and Mid Tid.
        /// </summary>
        /// <returns>The report detailed.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport ReconciliationReportDetailedMidTid(string merchantID, string terminalID, string yyyyMMdd)
        {
            // Adds an explicit merchant and terminal to the XML detail request.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Detail)
                .SetFormat(ReconciliationReportFormats.XML)
                .SetMidTid(new MidTid(merchantID, terminalID))
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request transaction detailed report.
        /// </summary>
        /// <returns>The detailed report.</returns>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport TransactionDetailedReport(string yyyyMMdd)
        {
            // Same type as ReconciliationReportDetailed, but the TEXT format.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Detail)
                .SetFormat(ReconciliationReportFormats.TEXT)
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request transaction summary report.
        /// </summary>
        /// <returns>The summary report.</returns>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport TransactionSummaryReport(string yyyyMMdd)
        {
            // Same type as ReconciliationReportSummary, but the TEXT format.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Summary)
                .SetFormat(ReconciliationReportFormats.TEXT)
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Requests the transaction detailed report by Date and Mid Tid.
        /// </summary>
        /// <returns>The detailed report.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport TransactionDetailedReportMidTid(string merchantID, string terminalID, string yyyyMMdd)
        {
            // TEXT detail for an explicit merchant and terminal.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Detail)
                .SetFormat(ReconciliationReportFormats.TEXT)
                .SetMidTid(new MidTid(merchantID, terminalID))
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request Transaction Reconciliation Report Claims.
        /// </summary>
        /// <returns>The claims reconciliation report.</returns>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport HealthpointClaimsReconciliationReport(string yyyyMMdd)
        {
            // Claims report type, XML only.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Claims)
                .SetFormat(ReconciliationReportFormats.XML)
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request Transaction Reconciliation Report Payments.
        /// </summary>
        /// <returns>The payments reconciliation report.</returns>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport HealthpointPaymentsReconciliationReport(string yyyyMMdd)
        {
            // Payments report type, XML only.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Payments)
                .SetFormat(ReconciliationReportFormats.XML)
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request Transaction Reconciliation Report Claims with Mid and Tid.
        /// </summary>
        /// <returns>The claims reconciliation report.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport HealthpointClaimsReconciliationReportMidTid(string merchantID, string terminalID, string yyyyMMdd)
        {
            // Claims report for an explicit merchant and terminal.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Claims)
                .SetFormat(ReconciliationReportFormats.XML)
                .SetMidTid(new MidTid(merchantID, terminalID))
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request Transaction Reconciliation Report Payments with Mid and Tid.
        /// </summary>
        /// <returns>The payments reconciliation report.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport HealthpointPaymentsReconciliationReportMidTid(string merchantID, string terminalID, string yyyyMMdd)
        {
            // Payments report for an explicit merchant and terminal.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Payments)
                .SetFormat(ReconciliationReportFormats.XML)
                .SetMidTid(new MidTid(merchantID, terminalID))
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Request Transaction Summary Report with Mid and Tid.
        /// </summary>
        /// <returns>The summary report.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        /// <param name="yyyyMMdd">Date string representation (yyyyMMdd).</param>
        public IReport TransactionSummaryReportMidTid(string merchantID, string terminalID, string yyyyMMdd)
        {
            // TEXT summary for an explicit merchant and terminal.
            var reportRequest = new ReconciliationReportRequest.Builder()
                .SetDate(yyyyMMdd)
                .SetReportType(ReconciliationReportName.Summary)
                .SetFormat(ReconciliationReportFormats.TEXT)
                .SetMidTid(new MidTid(merchantID, terminalID))
                .Build();
            return RequestReportFromPresenter(reportRequest);
        }

        /// <summary>
        /// Requests the report from presenter.
        /// </summary>
        /// <returns>The response as an <see cref="IReport"/>.</returns>
        /// <param name="reportRequest">Report request.</param>
        private IReport RequestReportFromPresenter(ReconciliationReportRequest reportRequest)
        {
            // Request and response are logged around the presenter call; nothing is logged after a
            // call that throws.
            Logger.LogReportRequest(reportRequest);
            // Synchronous: returns only once the presenter has the report.
            var report = _presenter.ReconciliationReport(reportRequest);
            Logger.LogReportResponse(report);
            return report;
        }

        private IAPILog Logger
        {
            get { return _logger ?? (_logger = new APILogger()); }
        }

        private void InitialisePresenter()
        {
            // Rebuilding the container resets registrations used by any other adapter in the
            // process.
            IoC.Initialise(new ContainerBuilder().Build());
            // This instance is passed to the resolved presenter.
            _presenter = IoC.ResolvePresenter<ReportingPresenter>(this);
        }
    }
}
