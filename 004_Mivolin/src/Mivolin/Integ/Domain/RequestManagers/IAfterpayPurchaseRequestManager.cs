namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Sends an Afterpay purchase to the payment gateway.
    /// </summary>
    public interface IAfterpayPurchaseRequestManager : IRequestManager
    {
    }
}
