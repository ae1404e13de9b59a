using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// Event handler delegate that receives a returned Receipt.
    /// </summary>
    public delegate void ReceiptReturnedEventHandler(Receipt receipt);
}
