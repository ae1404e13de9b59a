/*
 * An ICOMCaller whose Call does nothing: no COM object is created or invoked.
 */
namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class COMCallerCF : ICOMCaller
    {
        public void Call(string programID, string methodName, object obj)
        {
        }
    }
}
