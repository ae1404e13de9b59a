using System.Runtime.InteropServices;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// Every report takes its date as a yyyyMMdd string, for example "20240131"; check
    /// ErrorOccurred on the returned report before reading its text.
    /// </summary>
    [Guid("5D120499-66A7-4252-96F6-907E8EF9C438")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITerminalAdapterReports
    {
        /// <summary>
        /// Allows them to get the reconciliation report from terminal/mivolin and then build a report with those.
        /// </summary>
        [DispId(1)]
        IReport ReconciliationReportSummary(string yyyyMMdd);

        /// <summary>
        /// Detailed form of the reconciliation report for the same date.
        /// </summary>
        [DispId(2)]
        IReport ReconciliationReportDetailed(string yyyyMMdd);

        /// <summary>
        /// Reconciliation summary for an explicit merchant and terminal ID.
        /// </summary>
        [DispId(3)]
        IReport ReconciliationReportSummaryMidTid(string merchantID, string terminalID, string yyyyMMdd);

        /// <summary>
        /// Detailed reconciliation for an explicit merchant and terminal ID.
        /// </summary>
        [DispId(4)]
        IReport ReconciliationReportDetailedMidTid(string merchantID, string terminalID, string yyyyMMdd);

        /// <summary>
        /// Transaction summary for the day given as yyyyMMdd.
        /// </summary>
        [DispId(5)]
        IReport TransactionSummaryReport(string yyyyMMdd);

        /// <summary>
        /// Transaction detail for the day given as yyyyMMdd.
        /// </summary>
        [DispId(6)]
        IReport TransactionDetailedReport(string yyyyMMdd);

        /// <summary>
        /// Transaction summary for an explicit merchant and terminal ID.
        /// </summary>
        [DispId(7)]
        IReport TransactionSummaryReportMidTid(string merchantID, string terminalID, string yyyyMMdd);

        /// <summary>
        /// Transaction detail for an explicit merchant and terminal ID.
        /// </summary>
        [DispId(8)]
        IReport TransactionDetailedReportMidTid(string merchantID, string terminalID, string yyyyMMdd);

        /// <summary>
        /// Reconciliation Report for EasyClaim requests (Daily Payment Report).
        /// </summary>
        /// <param name="yyyyMMdd">Date in the format yyyyMMdd.</param>
        [DispId(9)]
        IReport HealthpointClaimsReconciliationReport(string yyyyMMdd);

        /// <summary>
        /// Reconciliation Report for the difference between the customer COP amount and the health fund COP amount.
        /// </summary>
        /// <param name="yyyyMMdd">Date in the format yyyyMMdd.</param>
        [DispId(10)]
        IReport HealthpointPaymentsReconciliationReport(string yyyyMMdd);

        /// <summary>
        /// Reconciliation Report for EasyClaim requests (Daily Payment Report).
        /// </summary>
        /// <param name="yyyyMMdd">Date in the format yyyyMMdd.</param>
        [DispId(11)]
        IReport HealthpointClaimsReconciliationReportMidTid(string merchantID, string terminalID, string yyyyMMdd);

        /// <summary>
        /// Reconciliation Report for the difference between the customer COP amount and the health fund COP amount.
        /// </summary>
        /// <param name="yyyyMMdd">Date in the format yyyyMMdd.</param>
        [DispId(12)]
        IReport HealthpointPaymentsReconciliationReportMidTid(string merchantID, string terminalID, string yyyyMMdd);
    }
}
