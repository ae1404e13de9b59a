/*
 * Abstraction with one method that prints a given Receipt.
 */
namespace Mivolin.Integ.Domain.Printing
{
    public interface ITransactionPrinter
    {
        void PrintReceipt(Receipt receipt);
    }
}
