namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Enumeration of four event kinds: receipt returned, error occurred, transaction complete and
    /// transaction started.
    /// </summary>
    public enum MivolinEvent
    {
        ReceiptReturned,
        ErrorOccurred,
        TransactionComplete,
        TransactionStarted
    } ;
}
