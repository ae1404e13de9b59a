/*
 * Base for requests that start a terminal transaction. Subclasses supply the type, the query
 * parameters, the description and the messages. This class gives each instance a newly generated
 * transaction ID and a cancellable background worker for reporting events, and integrated receipts
 * are on by default.
 */
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public abstract class TransactionRequest : Request
    {
        private bool _integratedReceipt = true;
        private MivolinBackgroundWorker _backgroundWorkerToReportEventsTo;

        public abstract StartRequestType TransactionType { get; }
        public abstract string RequestParameters { get; }
        public abstract string Description { get; }
        public abstract string CustomMessage { get; }

        /// <summary>
        /// A public field that callers set when a transaction fails; ContinueLastTransactionRequest
        /// checks it before building its message.
        /// </summary>
        public Error LastTransactionError;
        public abstract string LogMessagePiece();

        protected TransactionRequest()
        {
            // Resolves the ID provider from the IoC container, so the container must be
            // initialised before any transaction request is created.
            _transaction.ID = IoC.Resolve<ITransactionIdProvider>().GenerateTransactionId();
            _backgroundWorkerToReportEventsTo = new MivolinBackgroundWorker();
            _backgroundWorkerToReportEventsTo.WorkerSupportsCancellation = true;
        }

        public MivolinBackgroundWorker BackgroundWorkerToReportEventsTo
        {
            get { return _backgroundWorkerToReportEventsTo; }
            set { _backgroundWorkerToReportEventsTo = value; }
        }

        public bool IntegratedReceipt
        {
            get { return _integratedReceipt; }
            set { _integratedReceipt = value; }
        }
    }
}
