namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Sends an Afterpay refund to the payment gateway.
    /// </summary>
    public interface IAfterpayRefundRequestManager : IRequestManager
    {
    }
}
