using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Presenters.SubPresenters
{
    /// <summary>
    /// Sub-presenter that starts a transaction for the main presenter passed in with the request.
    /// </summary>
    public interface IStartTransactionPresenter
    {
        void StartTransaction(IMainPresenter presenter, TransactionRequest transactionRequest);
    }
}
