/*
 * Exposes the transaction entry points to COM clients and runs each accepted transaction on a
 * background worker. InitiateTransaction refuses a new request while _transactionInProgress is
 * set; otherwise it may run the Afterpay device check and then starts a worker whose DoWork hands
 * the request to the main form. The worker reports progress with a MivolinEvent code as the
 * percentage and the payload as UserState. TransactionProgressed turns each code into the matching
 * public event, and completion or an error clears the flag so the next request can start.
 */
using Castle.MicroKernel;
using System;
using System.Runtime.InteropServices;
using Mivolin.Common.Network;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.UI;

namespace Mivolin.Integ
{
    /// <summary>
    /// The fixed GUID is the COM class identity. ClassInterfaceType.None means COM clients reach
    /// the members through the implemented interface ITerminalAdapter, and events are sourced
    /// through ITerminalAdapterEvents.
    /// </summary>
    [Guid("AC8B07A4-B879-4d1e-BF97-ED8D3569C939")]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof (ITerminalAdapterEvents))]
    [ClassInterface(ClassInterfaceType.None)] 
    public class TerminalAdapter : TerminalAdapterBase, ITerminalAdapter
    {
        public override event ReceiptReturnedEventHandler ReceiptReturned;
        public override event TransactionCompletedEventHandler TransactionCompleted;
        public override event ErrorOccuredEventHandler ErrorOccured;
        public event TransactionStartedEventHandler TransactionStarted;

        /// <summary>
        /// Sets the POS information directly; the parameterless constructor leaves it to
        /// SetPOSInformation.
        /// </summary>
        public TerminalAdapter(POSInformation posInformation) : base()
        {
            _posInformation = posInformation;
        }

        public TerminalAdapter() : base()
        {}

        private ITerminalAdapterFormCreator TerminalAdapterFormCreator
        {
            // Resolved on every access rather than cached, so the value comes from whatever
            // container IoC holds when the worker's DoWork runs.
            get { return IoC.Resolve<ITerminalAdapterFormCreator>(); }
        }

        protected override bool InitiateTransaction(TransactionRequest transactionRequest)
        {
            // The container is initialised again on every request, not only in the constructor.
            InitialiseContainer();

            bool requestIsValid = false;
            
            if (!_transactionInProgress)
            {
                StartAfterpayDeviceEnabledCheck(transactionRequest);

                StartNewTransactionThread(transactionRequest);
                requestIsValid = true;
            }

            // Accepted and refused requests are both logged; a refusal shows as requestIsValid
            // being false.
            Logger.LogRequest(transactionRequest, requestIsValid, "UI");
            return requestIsValid;
        }

        private void StartAfterpayDeviceEnabledCheck(TransactionRequest transactionRequest)
        {
            // Only purchases and refunds trigger the check, and it is called before the worker
            // starts.
            if(transactionRequest.TransactionType == StartRequestType.Purchase || transactionRequest.TransactionType == StartRequestType.Refund)
            {
                IAfterpayActivatedDeviceChecker afterpayActivatedDeviceChecker = IoC.Resolve<IAfterpayActivatedDeviceChecker>();
                afterpayActivatedDeviceChecker.performCheck();
            }     
        }

        private void StartNewTransactionThread(TransactionRequest transactionRequest)
        {
            // Set before the worker starts, so a second call that arrives meanwhile is refused.
            _transactionInProgress = true;
            MivolinBackgroundWorker backgroundWorker = new MivolinBackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            // The request carries the worker, so the processing code can report events back
            // through it.
            transactionRequest.BackgroundWorkerToReportEventsTo = backgroundWorker;
            object[] arguments = new object[] {transactionRequest};
            backgroundWorker.DoWork += (sender, e) => TerminalAdapterFormCreator.ProcessTransactionWithMainForm((TransactionRequest) ((object[]) e.Argument)[0]);
            backgroundWorker.WorkerReportsProgress = true;
            // Progress reports serve as the event channel. The percentage carries a MivolinEvent
            // code and UserState carries the payload.
            backgroundWorker.ProgressChanged += TransactionProgressed;
            backgroundWorker.RunWorkerAsync(arguments);
        }

        private void TransactionProgressed(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Codes without a case here are ignored. A receipt does not end the transaction; only
            // completion and error clear the in-progress flag.
            switch ((MivolinEvent) e.ProgressPercentage)
            {
                case MivolinEvent.ReceiptReturned:
                    ReceiptReturnedEvent((Receipt) e.UserState);
                    break;
                case MivolinEvent.ErrorOccurred:
                    RaiseErrorOccurred((Error) e.UserState);
                    break;
                case MivolinEvent.TransactionComplete:
                    TransactionCompleteEvent((Transaction) e.UserState);
                    break;
                case MivolinEvent.TransactionStarted:
                    TransactionStartedEvent((TerminalAdapterMainForm)e.UserState);
                    break;
            }
        }

        private void TransactionCompleteEvent(Transaction transaction)
        {
            Logger.LogCompletedEvent(transaction);
            if (TransactionCompleted != null)
                TransactionCompleted(transaction);

            // Cleared after the subscribers have run, so a handler that starts a new transaction
            // from inside TransactionCompleted is still refused.
            _transactionInProgress = false;
        }

        protected override void RaiseErrorOccurred(Error error)
        {
            Logger.LogErrorEvent(error);
            if (ErrorOccured != null)
                ErrorOccured(error);

            _transactionInProgress = false;
        }

        private void ReceiptReturnedEvent(Receipt receipt)
        {
            Logger.LogReceiptEvent(receipt);
            if (ReceiptReturned != null)
                ReceiptReturned(receipt);
        }

        [CoverageEx]
        private void TransactionStartedEvent(TerminalAdapterMainForm form)
        {
            if (TransactionStarted != null)
                TransactionStarted(form);
        }
    }
}
