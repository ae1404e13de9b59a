/*
 * Abstraction with a single parameterless check method that returns nothing.
 */
namespace Mivolin.Integ.Domain.RequestManagers
{
    public interface IAfterpayActivatedDeviceChecker
    {
        void performCheck();
    }
}
