/*
 * Runs purchases, refunds, questions, cancels and errors through a headless adapter and records
 * each of its events in lists and fields. Every adapter call goes through PosThread.Run, and the
 * tests assert on its bool result. Wait blocks on the completed-or-failed signal and Answer blocks
 * on the question signal, and each resets its signal for the next step.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Headless
{
    /// <summary>
    /// The example's HeadlessSimulator jobs: the POS gets the adapter's events and answers through
    /// AnswerQuestion and AttemptCancel, with no window of the library's.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class HeadlessTests
    {
        private readonly TerminalAdapterHeadless _adapter = new TerminalAdapterHeadless(new POSInformation("ACME", "ACME POS", "1.2.3"));
        /// <summary>
        /// The handler and the final read both lock this list.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        private readonly List<Question> _questions = new List<Question>();
        private readonly List<Receipt> _receipts = new List<Receipt>();
        private readonly ManualResetEventSlim _finished = new ManualResetEventSlim();
        private readonly ManualResetEventSlim _asked = new ManualResetEventSlim();
        private Transaction _completed;
        private Error _error;

        public HeadlessTests()
        {
            StandIn.Configure();
            _adapter.NewMessage += message => { lock (_messages) _messages.Add(message); };
            _adapter.QuestionAsked += question => { _questions.Add(question); _asked.Set(); };
            _adapter.ReceiptReturned += receipt => _receipts.Add(receipt);
            // Completion and error set the same signal, so Wait returns on either, and the test
            // then checks which field was filled.
            _adapter.TransactionCompleted += transaction => { _completed = transaction; _finished.Set(); };
            _adapter.ErrorOccured += error => { _error = error; _finished.Set(); };
        }

        private void Wait()
        {
            Assert.True(_finished.Wait(30000), "The transaction neither completed nor failed.");
            // The adapter is free again once its handlers have run.
            Thread.Sleep(100);
            // Resetting after the wait lets the next Wait in the same test block until the next
            // transaction ends.
            _finished.Reset();
        }

        private void Answer(string answer)
        {
            Assert.True(_asked.Wait(30000), "No question was asked.");
            _asked.Reset();
            // The simulator's cashier takes a moment; the question is asked once all the same.
            Thread.Sleep(600);
            PosThread.Run(() => { _adapter.AnswerQuestion(answer); return true; });
        }

        [Fact]
        public void PurchasePlainAndWithSurchargeAndRefund()
        {
            // Three transactions run in a row and each is awaited. Each yields one receipt, so the
            // refund's receipt is the third.
            Assert.True(PosThread.Run(() => _adapter.Purchase(1000, 0)));
            Wait();
            Assert.Equal(Transaction.APPROVED, _completed.Result);
            Assert.True(PosThread.Run(() => _adapter.PurchaseAdditionalData(1000, 0, "{\"enableSurcharge\":true}")));
            Wait();
            // A purchase of 1000 with surcharge is expected to carry a surcharge of 10 in its
            // extra data.
            Assert.Equal("<surcharge-amount>10</surcharge-amount>", _completed.GetExtraData());
            Assert.True(PosThread.Run(() => _adapter.Refund(900)));
            Wait();

            Assert.Contains("REFUND", _receipts[2].Text);
            Assert.Equal(3, _receipts.Count);
        }

        [Fact]
        public void StatusMessagesArriveAsTheyCome()
        {
            PosThread.Run(() => _adapter.Purchase(1000, 0));
            Wait();

            // The adapter's own start message comes first, then the request's message, then the
            // server's status texts in order.
            lock (_messages)
                Assert.Equal(new[] { "Commencing Transaction ...", "Purchase started - Amount: $10.00, Cashout: $0.00", "PROCESSING", "APPROVED" }, _messages);
        }

        [Fact]
        public void TwoQuestionsAreAskedOnceEachAndAnsweredOnce()
        {
            PosThread.Run(() => _adapter.Purchase(1054, 0));
            Answer("YES");
            Answer("NO");
            Wait();

            Assert.Equal(new[] { "PRINT CUSTOMER COPY?", "CONFIRM AMOUNT?" }, _questions.ConvertAll(q => q.Text));
            Assert.Equal(new[] { "YES", "NO" }, _questions[1].GetAnswers());
            // Splitting on the phrase gives one more piece than there are occurrences, so a text
            // that holds it once splits into two pieces and the count is 1.
            Assert.Equal(1, _completed.PreviousMessages().Split(new[] { "ANSWER YES RECEIVED" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(Transaction.APPROVED, _completed.Result);
        }

        [Fact]
        public void CancelDuringATransaction()
        {
            PosThread.Run(() => _adapter.Purchase(1056, 0));
            // The pause lets the transaction get under way before the cancel is attempted.
            Thread.Sleep(1000);
            PosThread.Run(() => { _adapter.AttemptCancel(); return true; });
            Wait();

            Assert.Equal(Transaction.CANCELLED, _completed.Result);
            Assert.Contains("CANCELLED", _receipts[0].Text);
        }

        [Fact]
        public void ErrorReachesThePos()
        {
            PosThread.Run(() => _adapter.Purchase(1055, 0));
            Wait();

            Assert.Equal("There was an internal error in the Mivolin integration server. Please notify Mivolin. (500).", _error.ErrorMessage);
            // An error ends the job without any completion event.
            Assert.Null(_completed);
        }

        [Fact]
        public void SecondRequestIsRefusedAndTheRunningOneGoesOn()
        {
            Assert.True(PosThread.Run(() => _adapter.Purchase(1052, 0)));
            Assert.True(_asked.Wait(30000));
            // While the first purchase waits on its question, a refund returns false, and the
            // purchase still completes with its own receipt.
            Assert.False(PosThread.Run(() => _adapter.Refund(500)));
            Answer("YES");
            Wait();

            Assert.Equal(Transaction.APPROVED, _completed.Result);
            Assert.Contains("PURCHASE", _completed.NewestReceipt.Text);
        }
    }
}
