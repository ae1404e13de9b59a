namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Asks the payment gateway whether Afterpay is enabled for this device.
    /// </summary>
    public interface IAfterpayActivatedDeviceRequestManager : IRequestManager
    {
    }
}
