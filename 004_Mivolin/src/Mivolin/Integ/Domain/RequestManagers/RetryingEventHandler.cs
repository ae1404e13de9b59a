namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Event handler delegate that receives the current retry number as an int.
    /// </summary>
    public delegate void RetryingEventHandler(int retryNumber);
}
