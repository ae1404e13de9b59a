/*
 * Puts questions from the main presenter to the view and sends the user's answers to the server on
 * a background worker. For an ordinary answer, polling stops, the answer is sent, and polling
 * restarts whether the send succeeds or fails. Retry questions carry two delegates, and answers
 * matching RetryQuestion's stop or retry constants call one of those delegates instead of being
 * sent. Each entry point that takes a presenter stores it, and the delegates and completion
 * handlers call back through that stored presenter.
 */
using System.ComponentModel;
using Mivolin.Common.Utility;
using Mivolin.Common.Utility.CompactFramework.Hacks;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using log4net;

namespace Mivolin.Integ.Presenters.SubPresenters
{
    public class QuestionPresenter : IQuestionPresenter
    {
        /// <summary>
        /// Set by each call that takes a presenter, or through MainPresenter. TryUpdateAgain,
        /// StopRequested and the completion handlers use it, so it must be set before they run.
        /// </summary>
        private IMainPresenter _presenter;
        private readonly ISendInputRequestManager _sendInputRequestManager;
        private BackgroundWorker _bgwSendInput;
        private IRetryQuestion _retryQuestion;
        private Error _errorCausingRetryQuestion;
        private ILog _logger = NullLogger.Instance;
        public ILog Logger { set { _logger = value; } }

        public QuestionPresenter(ISendInputRequestManager sendInputRequestManager)
        {
            _sendInputRequestManager = sendInputRequestManager;
        }
        public IMainPresenter MainPresenter { set { _presenter = value; } }

        public void AskQuestion(IMainPresenter presenter, IQuestion question)
        {
            _presenter = presenter;
            _presenter.DisplayQuestion(question);
        }

        public void AskRetryQuestion(IMainPresenter presenter, Error error)
        {
            _presenter = presenter;
            // The status code goes into the message history, while the question shown to the user
            // uses the error message.
            string message = string.Format("Error: {0} occured - Asking stop or try again", error.StatusCode);
            _presenter.AddCustomMessage(message);
            _presenter.UpdatePreviousMessages();
            // Clearing the errors resets the count, so after the user chooses to try again the
            // main presenter makes two automatic retries before asking again.
            _presenter.ClearTransactionErrors();
            _errorCausingRetryQuestion = error;
            string question = string.Format("{1}{0}Do you want to try again, or give up on the transaction and stop?", Env.NewLine, error.ErrorMessage);
            // A try-again answer restarts polling through TryUpdateAgain. A stop answer goes to
            // StopRequested, which reports the stored error.
            _retryQuestion = new RetryQuestion(question, error, TryUpdateAgain, StopRequested);
            _logger.InfoFormat("Asking if user wants to stop or try again.");
            AskQuestion(_presenter, _retryQuestion);
        }

        public void TryUpdateAgain()
        {
            _presenter.DisplayStatus("Retrying Update");
            _logger.Info("Try again clicked.");
            _presenter.AddCustomMessage("Trying request again");
            _presenter.StartUpdates();
        }
        public void StopRequested(Error error)
        {
            // Once AskRetryQuestion has stored an error, that error is reported instead of the one
            // passed in. This includes stops that arrive from the start-transaction question
            // through the main presenter.
            if (ErrorCausingRetryQuestion != null)
                error = ErrorCausingRetryQuestion;
            _presenter.ErrorOccurred(error);
        }

        public void AnswerQuestion(IMainPresenter presenter, string answer)
        {
            _presenter = presenter;
            // Retry and stop answers need a stored retry question, set by AskRetryQuestion or
            // through CurrentRetryQuestion. The question is used once and then dropped.
            if (RetryQuestion.STOP_ANSWER == answer || RetryQuestion.RETRY_ANSWER == answer)
            {
                _retryQuestion.CallDelegate(answer);
                _retryQuestion = null;
            }
            else
            {
                // Polling stops while the answer is in flight, and AnswerQuestionCompleted
                // restarts it.
                presenter.StopUpdates();
                presenter.DisplayStatus(string.Format("Sending Answer '{0}' ...", answer));
                // The request is built from the presenter's current merged transaction and the
                // answer text as given.
                var request = new SendInputRequest(presenter.Transaction, answer);
                RunSendInputManager(request);
            }
        }

        public IRetryQuestion CurrentRetryQuestion { get { return _retryQuestion; } set { _retryQuestion = value; } }
        public Error ErrorCausingRetryQuestion { get { return _errorCausingRetryQuestion; } }

        private void RunSendInputManager(SendInputRequest request)
        {
            _bgwSendInput = new BackgroundWorker();
            _bgwSendInput.DoWork += _sendInputRequestManager.InitiateRequest;
            _bgwSendInput.RunWorkerCompleted += AnswerQuestionCompleted;
            _bgwSendInput.WorkerSupportsCancellation = true;
            _bgwSendInput.RunWorkerAsync(request);
        }

        public void AnswerQuestionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed worker has no result to read; its exception is reported as a failed send,
            // which restarts updates. A null result ends here without restarting them.
            if (e.Error != null)
            {
                SendInputReceievedServerError(e.Error.Message);
                return;
            }
            if (e.Result == null) return;
            var response = (Response)e.Result;
            // The server's status code, not its message, is shown as the reason for the failure.
            if (response.ErrorOccurred)
                SendInputReceievedServerError(response.Error.StatusCode);
            else
            {
                _presenter.AddCustomMessage("Answer accepted");
                _presenter.StartUpdates();
            }
        }

        private void SendInputReceievedServerError(string status)
        {
            string message = string.Format("Error: Sending answer failed, received error \"{0}\"", status);
            _presenter.AddCustomMessage(message);
            _presenter.DisplayStatus(message);
            // Polling resumes even after a failed send. The main presenter has already cleared its
            // remembered question, so a question that is still pending is shown again on the next
            // poll.
            _presenter.StartUpdates();
        }
    }
}
