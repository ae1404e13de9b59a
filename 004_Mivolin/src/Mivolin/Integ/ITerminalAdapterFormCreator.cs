/*
 * Runs a transaction request through a main form and returns the resulting Transaction.
 */
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ
{
    public interface ITerminalAdapterFormCreator
    {
        Transaction ProcessTransactionWithMainForm(TransactionRequest transactionRequest);
    }
}
