/*
 * Transaction reply that also keeps the request that started the transaction, so callers can match
 * the returned transaction to what was asked for.
 */
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class StartTransactionResponse : TransactionResponse
    {
        private readonly TransactionRequest _transactionRequest;

        public StartTransactionResponse(TransactionRequest transactionRequest, Transaction transaction)
            : base(transaction)
        {
            _transactionRequest = transactionRequest;
        }

        public TransactionRequest TransactionRequest
        {
            get { return _transactionRequest; }
        }
    }
}
