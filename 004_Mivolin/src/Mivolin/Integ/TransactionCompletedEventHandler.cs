using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// Event handler delegate that receives the completed Transaction.
    /// </summary>
    public delegate void TransactionCompletedEventHandler(Transaction transaction);
}
