/*
 * Drives one transaction for a terminal adapter view: it starts the transaction through the
 * start-transaction sub-presenter, polls for its state on background workers, shows statuses,
 * questions and receipts, and sends cancels. Polling is a chain in which each successful update
 * completion starts the next request until the transaction reports Completed. Errors, cancels and
 * answers stop and restart that chain through the _updatesStopped flag. Every new transaction
 * snapshot goes through the Transaction setter, which carries locally held messages and flags over
 * onto it. Question and retry handling goes to the question sub-presenter, which calls back into
 * this class through IMainPresenter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using Mivolin.Common;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.Printing;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.Presenters.SubPresenters;
using Env = Mivolin.Common.Utility.CompactFramework.Hacks.Env;
using log4net;

namespace Mivolin.Integ.Presenters
{
    public class MainPresenter : IMainPresenter
    {
        private readonly ICancelRequestManager _cancelManager;
        private readonly ICOMPrinter _comPrinter;
        private readonly IMivolinConfigurationProvider _config;
        private readonly IStartTransactionPresenter _startTransactionPresenter;
        private readonly IQuestionPresenter _questionPresenter;
        private readonly IUpdateRequestManager _updateManager;
        private readonly ITerminalAdapterView _view;

        /// <summary>
        /// Each cancel or poll creates a new worker and stores it here, so only the latest one is
        /// held.
        /// </summary>
        private BackgroundWorker _bgwCancel;
        private BackgroundWorker _bgwUpdate;
        /// <summary>
        /// _updatesOff is set from outside and is never cleared in this class, while StopUpdates
        /// and StartUpdates toggle _updatesStopped. Either flag makes StartUpdate do nothing.
        /// </summary>
        private bool _updatesOff;
        private bool _updatesStopped;
        /// <summary>
        /// Holds the text of the last receipt sent to the view and printer. A receipt is printed
        /// only when its text differs from this value.
        /// </summary>
        private string _lastReceiptText = string.Empty;
        /// <summary>
        /// The question last put to the view; every update repeats it until it is answered, and
        /// the view is asked once.
        /// </summary>
        private string _questionAsked;

        /// <summary>
        /// Starts as an empty Transaction, so the setter always has an object to lock and to copy
        /// messages from.
        /// </summary>
        private Transaction _transaction = new Transaction();
        protected ILog _logger = NullLogger.Instance;

        public MainPresenter(ITerminalAdapterView view, IUpdateRequestManager updateManager, ICancelRequestManager cancelManager,
                             ICOMPrinter comPrinter, IMivolinConfigurationProvider config,
                             IStartTransactionPresenter startTransactionPresenter, IQuestionPresenter questionPresenter)
        {
            _view = view;
            _config = config;
            _startTransactionPresenter = startTransactionPresenter;
            _updateManager = updateManager;
            _cancelManager = cancelManager;
            _comPrinter = comPrinter;
            _questionPresenter = questionPresenter;
        }

        public Transaction Transaction
        {
            get
            {
                return _transaction;
            }
            set
            {
                // Before the incoming snapshot replaces the current one, it takes over the current
                // terminal messages (merged), custom messages, error and the two type flags.
                // Values held only on the old object would otherwise be lost with it, such as
                // messages added through AddCustomMessage.
                lock (_transaction)
                {
                    value.MergeTerminalMessages(_transaction.TerminalMessages);
                    value.CustomMessages = _transaction.CustomMessages;
                    value.Error = _transaction.Error;
                    value.IsEasyclaim = _transaction.IsEasyclaim;
                    value.IsHealthpoint = _transaction.IsHealthpoint;
                    _transaction = value;
                }
            }
        }

        public void UpdatePreviousMessages()
        {
            _view.PreviousMessages = Transaction.PreviousMessages();
        }

        public ILog Logger { set { _logger = value; } }

        [CoverageEx]
        public bool InTestMode
        {
            get
            {
                // Returns true only when the configuration provider's runtime type has one of
                // these two full names. The check compares name strings, not types.
                return _config.GetType().ToString() == "Mivolin.Integ.Domain.Tests.TestConfigurationProvider" ||
                       _config.GetType().ToString() == "Mivolin.Integ.Domain.Tests.WorkflowTestConfigurationProvider";
            }
        }

        public BackgroundWorker BgwCancel { get { return _bgwCancel; } }
        public bool UpdatesOff { set { _updatesOff = value; } }

        public IRetryQuestion CurrentRetryQuestion { set { _questionPresenter.CurrentRetryQuestion = value; } }

        public void DisplayQuestion(IQuestion question)
        {
            _view.DisplayQuestion(question);
        }

        public void StopRequested(Error error)
        {
            _questionPresenter.StopRequested(error);
        }

        public void StartTransactionOperation(TransactionRequest transactionRequest)
        {
            // A continue request takes the ID saved in configuration instead of the ID carried on
            // its transaction.
            Transaction.ID = transactionRequest is ContinueLastTransactionRequest
                                 ? _config.LastTransactionID
                                 : transactionRequest.Transaction.ID;
            // The types are compared exactly, so a subclass of either request type does not set
            // its flag. The flags survive later polls because the Transaction setter copies them.
            if (transactionRequest.GetType() == typeof(EasyclaimTransactionRequest))
                Transaction.IsEasyclaim = true;
            if (transactionRequest.GetType() == typeof(HealthpointTransactionRequest))
                Transaction.IsHealthpoint = true;
            _startTransactionPresenter.StartTransaction(this, transactionRequest);
        }

        public void AttemptCancel()
        {
            AttemptCancel(CancelCompleted);
        }

        public void AttemptCancel(RunWorkerCompletedEventHandler cancelCompleted)
        {
            // The order matters here. The running poll is asked to cancel and _updatesStopped is
            // set before the cancel is sent, so UpdateComplete ignores any poll that finishes in
            // the meantime and no new poll starts.
            if (_bgwUpdate != null)
                _bgwUpdate.CancelAsync();
            StopUpdates();
            // Clearing the remembered question means a later poll that still carries the question
            // will show it again.
            _questionAsked = null;
            _view.RemoveQuestion();
            _view.DisplayStatus("Sending Cancel ...");
            var request = new Request(Transaction);
            _bgwCancel = new BackgroundWorker();
            // The cancel request is built from the current transaction. Its completion goes to the
            // handler passed in, which is CancelCompleted by default and restarts polling.
            BgwCancel.DoWork += _cancelManager.InitiateRequest;
            BgwCancel.RunWorkerCompleted += cancelCompleted;
            BgwCancel.RunWorkerAsync(request);
        }

        public void AnswerQuestion(string inputText)
        {
            _questionAsked = null;
            _questionPresenter.AnswerQuestion(this, inputText);
        }

        public void StartUpdate()
        {
            if (_updatesStopped || _updatesOff)
            {
                // Do nothing
            }
            else if (_bgwUpdate != null && _bgwUpdate.IsBusy && !_bgwUpdate.CancellationPending)
            {
                // A running poll that has not been asked to cancel blocks a second one, so only
                // one poll that is not being cancelled runs at a time.
                _logger.InfoFormat("[TP] Update not starting becuase BG already doing something (returning). _bgwUpdate = {0}, _bgwUpdate.IsBusy = {1}, _bgwUpdate.CancellationPending = {2}", _bgwUpdate, _bgwUpdate.IsBusy, _bgwUpdate.CancellationPending);
            }
            else
            {
                // This branch is also reached when the previous worker is busy but cancelling.
                // That worker is replaced, and its own completion still goes to UpdateComplete.
                var request = new Request(Transaction);
                _bgwUpdate = new BackgroundWorker();
                // The handler passes the _bgwUpdate field, not sender, and reads the field when
                // the work runs. The args passed with it carry the request.
                _bgwUpdate.DoWork += (sender, e) => _updateManager.InitiateRequest(_bgwUpdate, e);
                _bgwUpdate.RunWorkerCompleted += UpdateComplete;
                _bgwUpdate.WorkerSupportsCancellation = true;
                _bgwUpdate.RunWorkerAsync(request);
            }
        }

        public void UpdateComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker exception is reported as an unexpected error on a started transaction.
            // Results are dropped when the poll finishes after StopUpdates, is cancelled, returns
            // null, or returns an object whose type name contains "Exception"; in those cases no
            // further poll starts here.
            if (e.Error != null)
                ReportTTAError(e.Error, true);
            else if (_updatesStopped || e.Cancelled || e.Result == null || e.Result.GetType().ToString().IndexOf("Exception") != -1)
            {
                // Do nothing
            }
            else
            {
                // The result must be a Response, and one without an error must be a
                // TransactionResponse, or these casts throw.
                var response = (Response)e.Result;
                if (response.ErrorOccurred)
                    ErrorOccurredDuringUpdate(response.Error);
                else
                {
                    var updateResponse = (TransactionResponse)response;
                    UpdateSuccessful(updateResponse.Transaction);
                }
            }
        }

        public void ReportTTAError(Exception ex, bool transactionStarted)
        {
            // The transactionStarted flag travels with the error to the view. Update failures pass
            // true and start-transaction failures pass false.
            var error = new Error(string.Format("The Mivolin Terminal Adapter encounted an unexpected error. Please inform Mivolin Immediately. ({0})", ex.Message), transactionStarted);
            ReportServerError(error);
        }

        private void UpdateSuccessful(Transaction transaction)
        {
            // Clearing the errors first resets the retry count that UpdateIntendsToRetry uses,
            // after every good poll.
            ClearTransactionErrors();
            // The assignment goes through the setter, so locally held messages and flags carry
            // over to the new snapshot.
            Transaction = transaction;
            DisplayUpdates(Transaction);
            CheckForNewReceipt(transaction);
            // Polling continues only while the transaction is not Completed. The view hears of
            // completion only after any new receipt has been handled.
            if (Transaction.Completed)
                _view.TransactionComplete(Transaction);
            else
                StartUpdate();
        }

        private void DisplayUpdates(Transaction transaction)
        {
            // MessageBox.Show is modal, so each message blocks this handler until the user
            // dismisses it. That delays the status, the question and the next poll.
            foreach (var message in transaction.HealthpointMessages)
                MessageBox.Show(message, "Healthpoint Bulletin");

            // The key joins the question text and its answer list, so a change to either one
            // counts as a new question and is asked again.
            var question = transaction.HasQuestion ? transaction.Question.Text + "|" + transaction.Question.GetAnswersCommaDelimited() : null;
            if (question == null)
                _view.DisplayStatus(transaction.CurrentMessage);
            else if (question != _questionAsked)
                _questionPresenter.AskQuestion(this, transaction.Question);
            // The key is stored even when it is null, so a question that disappears and later
            // returns is asked again.
            _questionAsked = question;
            _view.PreviousMessages = transaction.PreviousMessages();
        }

        private void ErrorOccurredDuringUpdate(Error error)
        {
            // The current transaction is not replaced while updates fail, so this list counts the
            // failures since the last good poll or the last retry question.
            Transaction.UpdateErrorsSinceComplete.Add(error);

            // Warning severity ends the transaction as Fatal does, as it does when starting one.
            switch (error.Severity)
            {
                case ErrorSeverity.Warning:
                case ErrorSeverity.Fatal:
                    ReportServerError(error);
                    break;
                case ErrorSeverity.AskRetry:
                    _questionPresenter.AskRetryQuestion(this, error);
                    break;
                // Retry restarts polling itself, and AskRetry waits for the user's answer. Any
                // severity not listed here starts nothing, so polling stays stopped.
                case ErrorSeverity.Retry:
                    UpdateIntendsToRetry(error);
                    break;
            }
        }

        private void UpdateIntendsToRetry(Error error)
        {
            // The count includes the error just added. Two consecutive failures are retried after
            // a pause, and the third asks the user: counts 1 and 2 retry, count 3 asks.
            if (Transaction.UpdateErrorsSinceComplete.Count < 3)
            {
                var message = string.Format("Error: {0} - Retrying Request", error.ErrorMessage);
                Transaction.AddCustomMessage(message);
                _view.DisplayStatus(message);
                _view.PreviousMessages = Transaction.PreviousMessages();
                // Sleep blocks the thread running this completion handler for the configured pause
                // before the next poll.
                Thread.Sleep(_config.MilliSecondsBetweenRetries);
                StartUpdate();
            }
            else _questionPresenter.AskRetryQuestion(this, error);
        }

        public void ClearTransactionErrors()
        {
            Transaction.UpdateErrorsSinceComplete = new List<Error>();
        }

        public void ErrorOccurred(Error error)
        {
            _view.ErrorOccurred(error);
        }

        public void StopUpdates()
        {
            _logger.Info("Updates turned off");
            // This only blocks new polls and makes UpdateComplete ignore results; it does not
            // cancel a running worker.
            _updatesStopped = true;
        }

        public void StartUpdates()
        {
            _logger.InfoFormat("Updates turned on");
            _updatesStopped = false;
            // Unlike StopUpdates, this also starts a poll at once, subject to _updatesOff and the
            // busy check.
            StartUpdate();
        }

        public void CancelCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed worker has no result to read; its exception is reported as a failed cancel.
            if (e.Error != null)
            {
                CancelReceievedServerError(e.Error.Message);
                return;
            }
            // A null result returns here without restarting updates, so they stay stopped as
            // AttemptCancel left them.
            if (e.Result == null) return;
            var response = (Response)e.Result;
            if (response.ErrorOccurred)
                CancelReceievedServerError(response.Error.ErrorMessage);
            else
            {
                Transaction.AddCustomMessage("Cancel was sent");
                CancelFinished();
            }
        }

        private void CancelReceievedServerError(string errorMessage)
        {
            Transaction.AddCustomMessage(string.Format("Could not cancel the request - {0}", errorMessage));
            CancelFinished();
        }

        private void CancelFinished()
        {
            // Both cancel outcomes end here. Polling resumes, so the transaction's later state is
            // still shown after the cancel.
            _view.CancelFinished();
            StartUpdates();
        }

        private void CheckForNewReceipt(Transaction transaction)
        {
            // A missing receipt, or one whose text matches the last printed text, is skipped. The
            // same receipt seen on repeated polls therefore prints once.
            if (transaction.NewestReceipt != null && transaction.NewestReceipt.Text != _lastReceiptText)
            {
                _view.NewReceiptReady(transaction.NewestReceipt);
                _comPrinter.Print(transaction.NewestReceipt);
                _lastReceiptText = transaction.NewestReceipt.Text;
                // On the final poll, this pause puts 100 ms between the receipt notification and
                // the TransactionComplete call that UpdateSuccessful makes right after this
                // returns.
                if (transaction.Completed)
                {
                    _logger.InfoFormat("[TP] Sleeping for 100 ms waiting for receipt event before complete event");
                    Thread.Sleep(100);
                    _logger.InfoFormat("[TP] After Sleeping for 100 ms");
                }
            }
        }

        public void CancelClickedWhenUnhooked()
        {
            _logger.Info("Cancel button clicked, but cancel already in progress, disregarded click.");
        }

        public void DisplayStatus(string message)
        {
            _view.DisplayStatus(message);
        }

        public void AddCustomMessage(string message)
        {
            Transaction.AddCustomMessage(message);
        }

        public void CancelButtonEnabled()
        {
            _view.CancelButtonEnabled();
        }

        public void ReportServerError(Error error)
        {
            _view.ErrorOccurred(error);
        }

        public void AutomaticallyAnswerYes()
        {
            var message = "60 Seconds elapsed and no response about signature, answering yes automatically.";
            _logger.InfoFormat(message);
            Transaction.AddCustomMessage(message);
            // The answer goes through AnswerQuestion, so the remembered question is cleared and
            // "YES" is handled like a typed answer.
            AnswerQuestion("YES");
        }
    }
}
