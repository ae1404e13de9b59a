/*
 * Runs each job of the terminal adapters and checks what comes back through the adapter events and
 * the transaction window. Each asynchronous test starts a request on the shared TerminalAdapter,
 * which returns whether the request was accepted, and then blocks on AdapterEvents.Wait; the
 * object it returns exposes Completed, Error and Receipts. Some tests answer prompts on the window
 * through Click before they wait. The tab, Easyclaim, Healthpoint and Sync adapters hand their
 * result straight back from the call instead. StandIn.Configure runs before and after every test,
 * and the xUnit collection keeps these tests from running at the same time as the other classes in
 * it.
 */
using System;
using System.Windows.Forms;
using Mivolin.Common.Utility;
using Mivolin.Common.Settings;
using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Window
{
    /// <summary>
    /// The example POS program's jobs, through the adapters as it calls them and the transaction
    /// window, against the stand-in integration server.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class TransactionWindowTests : IDisposable
    {
        /// <summary>
        /// A single adapter per test instance, because xUnit builds a new instance of this class
        /// for every test.
        /// </summary>
        private readonly TerminalAdapter _adapter;
        /// <summary>
        /// Subscribes to _adapter's events, so every request in a test reports through this one
        /// object.
        /// </summary>
        private readonly AdapterEvents _events;

        public TransactionWindowTests()
        {
            StandIn.Configure();
            _adapter = new TerminalAdapter(new POSInformation("ACME", "ACME POS", "1.2.3", "123 Happy Lane"));
            _events = new AdapterEvents(_adapter);
        }

        /// <summary>
        /// xUnit calls Dispose after each test, so Configure runs again once every test has
        /// finished.
        /// </summary>
        public void Dispose()
        {
            StandIn.Configure();
        }

        [Fact]
        public void PurchaseWithCashoutReturnsReceiptAndCompletion()
        {
            // 1000 purchase plus 2000 cashout gives 3000 cents, which is the "TOTAL $30.00"
            // expected on the receipt.
            Assert.True(_adapter.Purchase(1000, 2000));
            // Purchase only reports that the request was accepted, so the test must wait before it
            // reads the completion.
            _events.Wait();

            Assert.Equal(Transaction.APPROVED, _events.Completed.GetResult());
            Assert.Contains("TOTAL $30.00", Assert.Single(_events.Receipts).Text);
            Assert.False(string.IsNullOrEmpty(_events.Completed.GetTipCompletionReference()));
        }

        [Fact]
        public void PurchaseWithAdditionalDataRequestsACardTokenAndSendsOne()
        {
            _adapter.PurchaseAdditionalData(1000, 0, "{\"enableSurcharge\":true,\"requestCardToken\":true}");
            // The first request asks for a card token, and the second sends that token back inside
            // its JSON.
            var token = _events.Wait().Completed.GetCardToken();
            _adapter.PurchaseAdditionalData(1000, 0, "{\"enableSurcharge\":false,\"requestCardToken\":false,\"cardToken\":\"" + token + "\"}");
            var withToken = _events.Wait().Completed;

            Assert.StartsWith("TOK", token);
            // The second completion must carry the same token that was sent.
            Assert.Equal(token, withToken.GetCardToken());
            Assert.Equal(Transaction.APPROVED, withToken.GetResult());
        }

        [Fact]
        public void PurchaseOnAnotherTerminalAndWithTheTransactionId()
        {
            // Sends the purchase to terminal "101" under the StandIn merchant, and the receipt
            // names that terminal.
            _adapter.PurchaseMidTid(StandIn.Mid, "101", 1500, 0);
            Assert.Contains("STAND-IN TERMINAL 101", _events.Wait().Receipts[0].Text);

            _adapter.Purchase(1500, 0, "4242");
            // The third argument becomes the completed transaction's ID.
            Assert.Equal("4242", _events.Wait().Completed.GetID());
        }

        [Fact]
        public void RefundWithAndWithoutTransactionId()
        {
            _adapter.Refund(700);
            Assert.Contains("REFUND", _events.Wait().Receipts[0].Text);
            _adapter.Refund(800, "4343");

            // The ID passed to Refund comes back on the completion.
            Assert.Equal("4343", _events.Wait().Completed.GetID());
            Assert.Equal(Transaction.APPROVED, _events.Completed.GetResult());
        }

        [Fact]
        public void ContinueLastTransactionAfterAPurchaseAndWithNoneBefore()
        {
            _adapter.Purchase(1200, 0);
            var purchase = _events.Wait().Completed;
            _adapter.ContinueLastTransaction();
            // Continuing returns the transaction that was just completed, so the IDs match.
            Assert.Equal(purchase.GetID(), _events.Wait().Completed.GetID());

            // With the stored last-transaction detail deleted, there is nothing left to continue.
            new RegistryEditor().DeleteKey(RegistryKeys.LAST_TRANSACTION_DETAIL);
            _adapter.ContinueLastTransaction();

            Assert.StartsWith("Last TransactionId not found.", _events.Wait().Error.ErrorMessage);
            // The error states that no transaction began on the terminal.
            Assert.False(_events.Error.TransactionStarted);
        }

        [Fact]
        public void QuestionsAreAnsweredOnTheWindow()
        {
            _adapter.Purchase(1052, 0);
            // Answers the window's question. Answering "NO" here is expected to decline the
            // purchase with a signature receipt.
            _events.Click("NO");
            Assert.Equal(Transaction.DECLINED, _events.Wait().Completed.GetResult());
            Assert.True(_events.Receipts[0].SignatureRequired);

            _adapter.Purchase(1053, 0);
            // Enters "7" and confirms with OK, and the answer then appears among the completion's
            // previous messages.
            _events.Click("7");
            _events.Click("OK");

            Assert.Contains("ANSWER 7 RECEIVED", _events.Wait().Completed.PreviousMessages());
        }

        [Fact]
        public void CancelEndsTheTransactionCancelled()
        {
            _adapter.Purchase(1056, 0);
            // Pressing Cancel on the window must end the transaction as CANCELLED, not as an
            // error.
            _events.Click("Cancel");

            Assert.Equal(Transaction.CANCELLED, _events.Wait().Completed.GetResult());
        }

        [Fact]
        public void RefusedStartIsReportedAsAnError()
        {
            _adapter.Purchase(1055, 0);

            // The 500 status is appended in parentheses to the server-error message.
            Assert.Equal("There was an internal error in the Mivolin integration server. Please notify Mivolin. (500).", _events.Wait().Error.ErrorMessage);
            Assert.False(_events.Error.TransactionStarted);
            // After a refused start the adapter accepts a new request. Waiting lets that request
            // finish before Dispose runs.
            Assert.True(_adapter.Purchase(1000, 0));
            _events.Wait();
        }

        [Fact]
        public void SecondRequestIsRefusedWhileOneRuns()
        {
            Assert.True(_adapter.Purchase(1000, 0));
            // The refund is refused while the purchase is still running.
            Assert.False(_adapter.Refund(1000));
            // Waits for the first purchase so it does not carry over into the next test.
            _events.Wait();
        }

        [Fact]
        public void VersionNumberAndGiftCard()
        {
            Assert.Equal("1.0.0", _adapter.VersionNumberMajor() + "." + _adapter.VersionNumberMinor() + "." + _adapter.VersionNumberPatch());
            Assert.False(_adapter.IssueGiftCard(1000));
            // No Wait is needed here, because the error is already present when IssueGiftCard
            // returns false.
            Assert.Equal("Issue Gift Card is not implemented at the moment.", _events.Error.ErrorMessage);
        }

        [Fact]
        public void TabIsOpenedThenClosedOrVoided()
        {
            // As the example's Bar Tabs window does, the POS shows a modal message for the receipt,
            // still open when the transaction completes; the transaction window closes all the same.
            Form message = null;
            // ShowDialog blocks the handler until the form is closed, so the message stays up
            // while the transaction completes.
            _adapter.ReceiptReturned += receipt => { message = new Form(); message.ShowDialog(); };
            Func<Func<bool>, string> open = openTab =>
            {
                PosThread.Run(openTab);
                var reference = _events.Wait().Completed.GetCompletionReference();
                // This check must come before the message is closed, because the window has to be
                // hidden while the modal is still showing.
                Ui.WaitFor(() => !_events.Window.Visible, "The transaction window stayed open over the POS's message.");
                Ui.Close(message);
                // The completion reference is what CloseTab and VoidTab later identify the tab by.
                return reference;
            };
            var first = open(() => _adapter.OpenTab(5000));
            var second = open(() => _adapter.OpenTab(7525, "4444"));
            var tabs = new TerminalAdapterTabCompletion();

            // Closes the first tab for 4900, which is less than the 5000 it was opened with.
            Assert.Equal("APPROVED", tabs.CloseTab(first, 4900).GetResult());
            Assert.Equal("APPROVED", tabs.VoidTab(second).GetResult());
        }

        [Fact]
        public void EasyclaimBulkBillFullyPaidAndPartPaid()
        {
            var easyclaim = new TerminalAdapterEasyclaim();

            var bulkBill = easyclaim.BulkBillClaim("<claim/>", true);
            var refused = easyclaim.BulkBillClaim("<claim/>", false);
            var fullyPaid = easyclaim.FullyPaidClaim("<claim/>");
            var partPaid = easyclaim.PartPaidClaim("<claim/>");

            // "0000" is expected when the second argument is true, and "9202" when it is false.
            Assert.Equal("0000", bulkBill.GetTransaction().GetEasyclaimStatusCode());
            Assert.Equal("9202", refused.GetTransaction().GetEasyclaimStatusCode());
            Assert.Equal(Transaction.APPROVED, fullyPaid.GetTransaction().GetResult());
            Assert.StartsWith("EC", partPaid.GetTransaction().GetEasyclaimTransactionID());
        }

        [Fact]
        public void HealthpointClaimWithItemsAndItsCancel()
        {
            var healthpoint = new TerminalAdapterHealthpoint();
            const string items = "<?xml version='1.0'?><healthpoint-claim-items><claim-item><claim-amount>10000</claim-amount></claim-item></healthpoint-claim-items>";

            var claim = healthpoint.Claim("2147661H", "D", 1, 10000, items);
            // The claim's Healthpoint transaction ID is passed to Cancel to name the claim being
            // cancelled.
            var refTag = ((Transaction)claim.GetTransaction()).GetHealthpointTransactionID();
            var cancel = healthpoint.Cancel("2147661H", "D", 1, 10000, refTag, items);

            Assert.Equal("8000", ((Transaction)claim.GetTransaction()).GetHealthpointTotalAmount());
            // The claim items come back without the XML declaration that was sent.
            Assert.Equal("<healthpoint-claim-items><claim-item><claim-amount>10000</claim-amount></claim-item></healthpoint-claim-items>",
                         ((Transaction)claim.GetTransaction()).GetHealthpointClaimItems());
            Assert.Equal(refTag, ((Transaction)cancel.GetTransaction()).GetHealthpointTransactionID());
            Assert.False(cancel.ErrorOccurred());
        }

        [Fact]
        public void SyncAdapterReturnsTheResultOfPurchaseRefundAndOpenTab()
        {
            // This adapter returns each result from the call itself, so no events or waiting are
            // involved.
            var sync = new TerminalAdapterSync();

            Assert.Equal(Transaction.APPROVED, sync.Purchase(1000, 0).GetTransaction().GetResult());
            Assert.Equal(Transaction.DECLINED, sync.Refund(1051).GetTransaction().GetResult());
            Assert.False(string.IsNullOrEmpty(sync.OpenTab(3000).GetTransaction().GetCompletionReference()));
            // A start that fails is returned as an error result instead of a transaction.
            var failed = sync.Purchase(1055, 0);
            Assert.True(failed.ErrorOccurred());
            Assert.Equal("There was an internal error in the Mivolin integration server. Please notify Mivolin. (500).", failed.GetError().GetErrorMessage());
        }
    }
}
