/*
 * Reply carrying the transaction a request produced, fixed at construction. It has no constructor
 * that takes an error.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class TransactionResponse : Response
    {
        private readonly Transaction _transaction;

        public TransactionResponse(Transaction transaction)
        {
           _transaction = transaction;
        }

        public Transaction Transaction
        {
            get { return _transaction; }
        }
    }
}
