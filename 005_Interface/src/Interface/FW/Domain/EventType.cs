namespace Interface.FW.Domain
{
    /// <summary>
    /// The kinds of event file written back to the POS; each name is written as the EventType value.
    /// </summary>
    public enum EventType
    {
        Receipt,
        TransactionCompleted,
        ErrorOccurred,
        Error,
        ContinueLastTransaction
    }
}
