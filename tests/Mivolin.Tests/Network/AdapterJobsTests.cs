/*
 * Runs the adapters that need no transaction window against StandIn through the real container and
 * web requests. It covers starting and polling transactions, the saved last-transaction record,
 * closing and voiding tabs, completing tips, manual settlement, the reports, and the refusal of
 * server addresses. Settings are reset before and after each test, and the constructor's sync
 * adapter builds the container that the requests rely on.
 */
using System;
using Mivolin.Common.Utility;
using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Network
{
    /// <summary>
    /// The adapters that need no transaction window, through the real container and web requests,
    /// against the stand-in integration server.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class AdapterJobsTests : IDisposable
    {
        /// <summary>
        /// Taken once from local time in yyyyMMdd form. Reports are asked for this day, and the
        /// settlement's business day is compared against it.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        public AdapterJobsTests()
        {
            StandIn.Configure();
            new TerminalAdapterSync();
        }

        public void Dispose()
        {
            StandIn.Configure();
        }

        [Fact]
        public void TransactionStartsAndIsPolledToCompletion()
        {
            var request = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(1000).SetCashoutAmount(500).Build();

            // The transaction returned carries the id that the request created, and 1000 plus a
            // cashout of 500 gives a $15.00 total.
            var transaction = StandIn.RunToCompletion(request);

            Assert.Equal(request.Transaction.ID, transaction.ID);
            Assert.Equal(Transaction.APPROVED, transaction.Result);
            Assert.Contains("TOTAL $15.00", transaction.NewestReceipt.Text);
        }

        [Fact]
        public void LastTransactionIsSavedAndAFailedStartRecordsItsError()
        {
            var request = new OpenTabTransactionRequest(4000, null);
            StandIn.RunToCompletion(request);
            // A new provider reads what the finished tab left behind: its id, the type OpenTab,
            // the limit 4000 as the amount, and an empty error.
            var config = new ConfigProviderImpl();
            Assert.Equal(request.Transaction.ID, config.LastTransactionID);
            Assert.Equal("OpenTab", config.LastTransactionType);
            Assert.Equal("4000", config.LastTransactionAmount);
            Assert.Equal(string.Empty, config.LastTransactionError);

            // A start that the server refuses throws with the 500 status, and the refusal's
            // message, with its number appended, is saved as the last error.
            var refused = Assert.Throws<MivolinException>(() => IoC.Resolve<IStartTransactionRequestManager>().ProcessRequest(
                new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(1055).Build()));

            Assert.Equal(System.Net.HttpStatusCode.InternalServerError, refused.Error.HttpStatusCode);
            Assert.Equal("There was an internal error in the Mivolin integration server. Please notify Mivolin. (500).", new ConfigProviderImpl().LastTransactionError);
        }

        [Fact]
        public void TabIsClosedWithAnAmountAndAnotherVoided()
        {
            var tabs = new TerminalAdapterTabCompletion();
            var first = StandIn.RunToCompletion(new OpenTabTransactionRequest(5000, null)).CompletionReference;
            var second = StandIn.RunToCompletion(new OpenTabTransactionRequest(5000, null)).CompletionReference;

            // Closing a 5000 tab for 6000 is declined and then 4500 is approved. A void is
            // approved once and declined when repeated.
            Assert.Equal("DECLINED", tabs.CloseTab(first, 6000).GetResult());
            Assert.Equal("APPROVED", tabs.CloseTab(first, 4500).GetResult());
            Assert.Equal("APPROVED", tabs.VoidTab(second).GetResult());
            Assert.Equal("DECLINED", tabs.VoidTab(second).GetResult());
        }

        [Fact]
        public void TipIsCompleted()
        {
            // The reference for completing the tip comes from the finished purchase.
            var reference = StandIn.RunToCompletion(new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(3000).Build()).TipCompletionReference;

            var result = new TerminalAdapterTipping().CompleteTip(reference, 500);

            Assert.False(result.ErrorOccurred());
            Assert.Equal("APPROVED", result.GetResult());
        }

        [Fact]
        public void ManualSettlementSucceedsOrIsAlreadySettledOrFails()
        {
            // The test expects each Configure argument to give a different settlement outcome:
            // success with today's business day, already settled, and an error.
            StandIn.Configure("200");
            var settled = new TerminalAdapterSettlement().ManuallySettle();
            StandIn.Configure("333");
            var already = new TerminalAdapterSettlement().ManuallySettle();
            StandIn.Configure("500");
            var failed = new TerminalAdapterSettlement().ManuallySettle();

            Assert.Equal("SUCCESS", settled.GetResult());
            Assert.Equal(Today, settled.GetCurrentTerminalBusinessDay());
            Assert.Equal("ALREADY_SETTLED", already.GetResult());
            Assert.True(failed.ErrorOccurred());
            Assert.Equal("There was an internal error in the Mivolin integration server. Please notify Mivolin. (500).", failed.GetError().GetErrorMessage());
        }

        [Fact]
        public void ReportsComeBackAsXmlTextAndHealthpoint()
        {
            StandIn.RunToCompletion(new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(1234).Build());
            var reports = new TerminalAdapterReports();

            var summaryXml = reports.ReconciliationReportSummary(Today);
            var detailXml = reports.ReconciliationReportDetailed(Today);
            var summaryText = reports.TransactionSummaryReport(Today);
            var detailText = reports.TransactionDetailedReport(Today);
            var claims = reports.HealthpointClaimsReconciliationReport(Today);
            var payments = reports.HealthpointPaymentsReconciliationReport(Today);

            Assert.Contains("<reconciliation-report type=\"summary\" date=\"" + Today + "\"", summaryXml.GetText());
            // The detailed reconciliation lists the 1234 purchase by its raw amount, and the
            // detailed text report shows it as $12.34.
            Assert.Contains("amount=\"1234\"", detailXml.GetText());
            Assert.StartsWith("SUMMARY RECONCILIATION", summaryText.GetText());
            Assert.Contains("$12.34 APPROVED", detailText.GetText());
            Assert.StartsWith("HEALTHPOINT CLAIMS REPORT", claims.GetText());
            Assert.StartsWith("HEALTHPOINT PAYMENTS REPORT", payments.GetText());
            Assert.Equal("Successful", payments.GetStatus());
            // A date not in yyyyMMdd form is turned away with the 400 message.
            Assert.Equal("Request values do not meet requirements. (400).", reports.TransactionSummaryReport("2026-1-1").GetError().ErrorMessage);
        }

        [Fact]
        public void AddressThatIsNotHttpsOnTheVendorsDomainIsRefused()
        {
            var registry = new RegistryEditor();
            // The server address is read from the machine-wide registry. Both a plain http address
            // and an https address on another host end in SecureChannelFailure.
            registry.SetRegistryValue(@"HKEY_LOCAL_MACHINE\Software\Mivolin\Mivolin.IntegrationServer.Url", "http://integrationsimulator.test.mivolin.com/");
            var plainHttp = new TerminalAdapterSettlement().ManuallySettle();
            registry.SetRegistryValue(@"HKEY_LOCAL_MACHINE\Software\Mivolin\Mivolin.IntegrationServer.Url", "https://localhost/");
            var otherDomain = new TerminalAdapterSettlement().ManuallySettle();

            Assert.Equal("Network error occurred. (SecureChannelFailure).", plainHttp.GetError().GetErrorMessage());
            Assert.Equal("Network error occurred. (SecureChannelFailure).", otherDomain.GetError().GetErrorMessage());
        }
    }
}
