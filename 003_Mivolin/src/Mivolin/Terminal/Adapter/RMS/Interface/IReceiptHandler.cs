using Mivolin.Integ.Domain;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    /// <summary>
    /// IReceiptHandler
    /// </summary>
    public interface IReceiptHandler
    {
        /// <summary>
        /// PutReceiptsInSession
        /// </summary>
        /// <param name="transaction">Transaction</param>
        void PutReceiptsInSession(Transaction transaction);

        /// <summary>
        /// Sets the Retailmate Session - Different versions of the RM may require this to 
        /// be set to Pos.mdlBillingKey.Session or Session.CommonClass.GetCurrentSession(),
        /// </summary>
        object Session { set; }

    }

}
