/*
 * Invokes a named method on a COM object identified by its program ID, passing one argument.
 */
namespace Mivolin.Common.Utility
{
    public interface ICOMCaller
    {
        void Call(string programID, string methodName, object obj); 
    }
}
