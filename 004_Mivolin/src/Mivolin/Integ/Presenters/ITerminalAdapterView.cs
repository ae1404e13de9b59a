using System;
using Mivolin.Integ.Domain;

namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// Main adapter view contract: it shows errors, questions, receipts, status and completed
    /// transactions, and signals the cancel state. PreviousMessages is write-only text.
    /// </summary>
    public interface ITerminalAdapterView
    {
        String PreviousMessages { set; }
        void ErrorOccurred(Error error);
        void DisplayQuestion(IQuestion question);
        void NewReceiptReady(Receipt receipt);
        void RemoveQuestion();
        void TransactionComplete(Transaction transaction);
        void DisplayStatus(string statusMessage);
        void CancelFinished();
        void CancelButtonEnabled();
    }
}
