/*
 * Abstraction for printing a Receipt through its single Print method.
 */
namespace Mivolin.Integ.Domain.Printing
{
    public interface ICOMPrinter
    {
        void Print(Receipt receipt);
    }
}
