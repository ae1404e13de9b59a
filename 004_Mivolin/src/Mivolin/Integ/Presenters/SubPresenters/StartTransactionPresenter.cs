/*
 * Starts a transaction for the main presenter. It marks whether the receipt is integrated, sends
 * the start request on a background worker, and on success records the request's message, starts
 * polling and enables the cancel button. A continue-last-transaction request skips the server call
 * and goes straight to that success step. Errors are either reported to the main presenter or
 * turned into a retry question, whose retry answer reruns the same stored request.
 */
using System.Net;
using System.ComponentModel;
using Mivolin.Common.Utility;
using Mivolin.Common.Utility.CompactFramework.Hacks;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Presenters.SubPresenters
{
    public class StartTransactionPresenter : IStartTransactionPresenter
    {
        private IMainPresenter _presenter;
        private readonly IStartTransactionRequestManager _startTransactionRequestManager;

        private TransactionRequest _transactionRequest;

        private BackgroundWorker _bgwStartTransaction;

        public StartTransactionPresenter(IStartTransactionRequestManager startTransactionRequestManager)
        {
            _startTransactionRequestManager = startTransactionRequestManager;
        }

        public TransactionRequest TransactionRequest { set { _transactionRequest = value; } }
        public IMainPresenter MainPresenter { set { _presenter = value; } }

        public void StartTransaction(IMainPresenter presenter, TransactionRequest transactionRequest)
        {
            // ServicePointManager.DefaultConnectionLimit is process-wide. Setting it raises the
            // number of concurrent connections allowed per host for service points created
            // afterwards, and it is set again on every start.
            ServicePointManager.DefaultConnectionLimit = 10;
            _presenter = presenter;
            _presenter.DisplayStatus("Commencing Transaction ...");
            // The receipt is integrated when the configuration does not ask for printing on the
            // terminal. The flag is set once here and kept on retries.
            transactionRequest.IntegratedReceipt = IsIntegratedReceipt();
            _transactionRequest = transactionRequest;
            RunStartTransactionWorker();
        }

        private void RunStartTransactionWorker()
        {
            if (_transactionRequest is ContinueLastTransactionRequest)
            {
                // No request is sent for a continue. Polling begins with the ID that
                // StartTransactionOperation took from configuration.
                StartTransactionSuccessful();
            }
            else
            {
                _bgwStartTransaction = new BackgroundWorker();
                _bgwStartTransaction.DoWork += _startTransactionRequestManager.InitiateRequest;
                _bgwStartTransaction.RunWorkerCompleted += StartTransactionCompleted;
                _bgwStartTransaction.RunWorkerAsync(_transactionRequest);
            }
        }

        public void StartTransactionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker exception is reported with transactionStarted false. A null result returns
            // here, so polling is not started and the cancel button is not enabled.
            if (e.Error != null)
                _presenter.ReportTTAError(e.Error, false);
            else if (e.Result == null)
                return;
            else
            {
                var response = (Response)e.Result;
                if (response.ErrorOccurred)
                    ErrorOccurredDuringStartTransaction(response.Error);
                else StartTransactionSuccessful();
            }
        }


        private void StartTransactionSuccessful()
        {
            AddStartingTransactionToMessageHistory();
            _presenter.StartUpdate();
            _presenter.CancelButtonEnabled();
        }

        private void AddStartingTransactionToMessageHistory()
        {
            // The request's own CustomMessage becomes both the first history entry and the status
            // line.
            string message = _transactionRequest.CustomMessage;
            _presenter.AddCustomMessage(message);
            _presenter.DisplayStatus(message);
        }

        private void ErrorOccurredDuringStartTransaction(Error error)
        {
            // The error is marked as not started before any branch runs, so the view sees
            // TransactionStarted false.
            error.TransactionStarted = false;
            switch (error.Severity)
            {
                // Retry, and any other severity not listed, falls through with nothing shown and
                // no polling started.
                case ErrorSeverity.AskRetry:
                    StartTransactionErrorAskRetry(error);
                    break;
                case ErrorSeverity.Warning:
                    _presenter.ReportServerError(error);
                    break;
                case ErrorSeverity.Fatal:
                    _presenter.ReportServerError(error);
                    break;
            }
        }

        private void StartTransactionErrorAskRetry(Error error)
        {
            string message = string.Format("There was a problem starting the transaction. {0})", error.ErrorMessage);
            _presenter.AddCustomMessage(message);
            var question = string.Format("{0}{1}Do you want to try again, or give up on the transaction and stop?", error.ErrorMessage, Env.NewLine);
            // A retry answer reruns the stored request. A stop answer goes through the main
            // presenter to the question presenter's StopRequested.
            var retryQuestion = new RetryQuestion(question, error, RetryStartTransaction, _presenter.StopRequested);
            // The question is registered with the question presenter through the main presenter.
            // The user's answer, routed through AnswerQuestion, then finds this question's
            // delegates.
            _presenter.CurrentRetryQuestion = retryQuestion;
            _presenter.DisplayQuestion(retryQuestion);
        }

        public void RetryStartTransaction()
        {
            _presenter.DisplayStatus("Retrying Transaction ...");
            // Reuses _transactionRequest as set by StartTransaction or the TransactionRequest
            // setter, without recomputing its receipt flag.
            RunStartTransactionWorker();
        }

        public bool IsIntegratedReceipt()
        {
            return !_startTransactionRequestManager.IsPrintingOnTerminalSetInConfig();
        }
    }
}
