using System.Runtime.InteropServices;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Presenters;

namespace Mivolin.Integ
{
    /// <summary>
    /// Terminal Adapter - Headless. It does not show the UI.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("41198786-3ED7-4EBD-8653-0CF3AB47A9D4")]
    [ComSourceInterfaces(typeof(ITerminalAdapterHeadlessEvents))]
    public class TerminalAdapterHeadless : TerminalAdapterBase, ITerminalAdapterHeadless, ITerminalAdapterView
    {
        /// <summary>
        /// Created lazily by the Presenter getter and dropped by ClearPresenter before each new
        /// transaction.
        /// </summary>
        private IMainPresenter _presenter;

        #region Implementation Of Ua API

        /// <summary>The receipt returned.</summary>
        public override event ReceiptReturnedEventHandler ReceiptReturned;

        /// <summary>The transaction completed.</summary>
        public override event TransactionCompletedEventHandler TransactionCompleted;

        /// <summary>The error occured.</summary>
        public override event ErrorOccuredEventHandler ErrorOccured;

        /// <summary>The new message.</summary>
        public event NewMessageEventHandler NewMessage;

        /// <summary>The question asked.</summary>
        public event QuestionAskedEventHandler QuestionAsked;

        #endregion

        #region Implementation of ITerminalAdapterHeadless via API and UA

        /// <summary>
        /// Answer the question.
        /// </summary>
        /// <param name="answer">Answer Yes or No for predefined questions.</param>
        public void AnswerQuestion(string answer)
        {
            // Through the getter, so a presenter is built on demand if none exists yet.
            Presenter.AnswerQuestion(answer);
        }

        /// <summary>
        /// Attempt to cancel.
        /// </summary>
        public void AttemptCancel()
        {
            Presenter.AttemptCancel();
        }

        #endregion

        #region Implements Of ITerminalAdapterView With Presenter

        /// <summary>
        /// Error occurred, notify App that error.
        /// </summary>
        /// <param name="error"></param>
        public void ErrorOccurred(Error error)
        {
            Logger.LogErrorEvent(error);
            // Handlers are optional for COM clients; a null event is skipped, not raised.
            if (ErrorOccured != null) ErrorOccured(error);
            // Cleared after the event is raised, so a handler that starts a new transaction is
            // still refused.
            _transactionInProgress = false;
        }

        /// <summary>
        /// Notify App to display question.
        /// </summary>
        /// <param name="question"></param>
        public void DisplayQuestion(IQuestion question)
        {
            var type = question.GetType();
            // Retry questions are turned into plain ones because QuestionAsked only carries
            // Question.
            if (type == typeof(RetryQuestion)) question = ((RetryQuestion)question).ConvertToNormalQuestion();
            // Any IQuestion that is neither Question nor RetryQuestion throws InvalidCastException
            // here.
            var normalQuestion = (Question)question;
            Logger.LogQuestionAskedEvent(normalQuestion);
            if (QuestionAsked != null) QuestionAsked(normalQuestion);
        }

        /// <summary>
        /// Notify App new receipt is ready.
        /// </summary>
        /// <param name="receipt"></param>
        public void NewReceiptReady(Receipt receipt)
        {
            Logger.LogReceiptEvent(receipt);
            if (ReceiptReturned != null) ReceiptReturned(receipt);
        }

        /// <summary>
        /// Notify App transaction is complete.
        /// </summary>
        /// <param name="transaction"></param>
        public void TransactionComplete(Transaction transaction)
        {
            Logger.LogCompletedEvent(transaction);
            if (TransactionCompleted != null) TransactionCompleted(transaction);
            // Cleared after the event, like ErrorOccurred; these two are the only places that end
            // a transaction.
            _transactionInProgress = false;
        }

        /// <summary>
        /// Display message in status bar
        /// </summary>
        /// <param name="statusMessage"></param>
        public void DisplayStatus(string statusMessage)
        {
            Logger.LogMessageDisplayStatusEvent(statusMessage);
            if (NewMessage != null) NewMessage(statusMessage);
        }

        /// <summary>
        /// Remove question sent to the App through QuestionAsked event.
        /// </summary>
        [CoverageEx]
        public void RemoveQuestion()
        {
        }

        /// <summary>Cancel finished.</summary>
        [CoverageEx]
        public void CancelFinished()
        {
        }

        /// <summary>Cancel button enabled.</summary>
        [CoverageEx]
        public void CancelButtonEnabled()
        {
        }

        /// <summary>
        /// Previous messages; ignored by the headless adapter.
        /// </summary>
        public string PreviousMessages { set { } }

        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        public IMainPresenter Presenter
        {
            // Reads go through the lazy getter, while the public setter lets a presenter be
            // supplied from outside.
            private get
            {
                if (_presenter == null) InitialisePresenter();
                return _presenter;
            }
            set { _presenter = value; }
        }

        /// <summary>
        /// Terminal adapter headless constructor
        /// </summary>
        /// <param name="posInformation"></param>
        public TerminalAdapterHeadless(POSInformation posInformation)
        {
            _posInformation = posInformation;
        }

        /// <summary>
        /// Terminal adapter headless constructor
        /// </summary>
        public TerminalAdapterHeadless()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The next Presenter read then resolves a new presenter bound to this view.
        /// </summary>
        private void ClearPresenter()
        {
            _presenter = null;
        }

        /// <summary>
        /// Raises errors; overrides TerminalAdapterBase's RaiseErrorOccurred
        /// </summary>
        /// <param name="error"></param>
        protected override void RaiseErrorOccurred(Error error)
        {
            ErrorOccurred(error);
        }

        /// <summary>
        /// Rebuilds the container before resolving, so the presenter is wired to this instance as
        /// its view.
        /// </summary>
        private void InitialisePresenter()
        {
            InitialiseContainer();
            _presenter = IoC.ResolvePresenter<MainPresenter>(this);
        }

        #endregion

        /// <summary>
        /// Initiates the transaction.
        /// </summary>
        /// <returns>The transaction.</returns>
        /// <param name="transactionRequest">Transaction request.</param>
        protected override bool InitiateTransaction(TransactionRequest transactionRequest)
		{
            var transactionInitiated = false;
            if (!_transactionInProgress)
            {
                // Dropping the presenter here means the transaction starts on a freshly resolved
                // one.
                ClearPresenter();
                Presenter.StartTransactionOperation(transactionRequest);
                // Set only after StartTransactionOperation returns; if it throws, the adapter
                // stays free for another attempt.
                _transactionInProgress = true;
                transactionInitiated = true;
            }
            // Refused requests are logged as well, with transactionInitiated false.
            Logger.LogRequest(transactionRequest, transactionInitiated, "Headless");
            return transactionInitiated;
        }
    }
}
