/*
 * Main presenter contract: it starts a transaction, cancels, answers questions, shows messages and
 * status, reports errors from the adapter or the server, and starts or stops updates.
 */
using System;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Presenters
{
    public interface IMainPresenter
    {
        void StartTransactionOperation(TransactionRequest transactionRequest);
        void AttemptCancel();
        void AnswerQuestion(string inputText);
        void AddCustomMessage(string message);
        void DisplayStatus(string message);
        void StartUpdate();
        /// <summary>
        /// transactionStarted tells the presenter whether the failure happened after the
        /// transaction had begun.
        /// </summary>
        void ReportTTAError(Exception exception, bool transactionStarted);
        void ReportServerError(Error error);

        /// <summary>
        /// Write-only, so the current retry question can be set but not read back through this
        /// interface.
        /// </summary>
        IRetryQuestion CurrentRetryQuestion { set; }
        Transaction Transaction { get; }
        void UpdatePreviousMessages();
        void DisplayQuestion(IQuestion question);
        void StopRequested(Error error);
        void CancelButtonEnabled();
        void StopUpdates();
        void StartUpdates();
        void ClearTransactionErrors();
        void ErrorOccurred(Error error);
    }
}
