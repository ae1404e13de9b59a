/*
 * Question that also accepts the user's typed input through CallDelegate, adding that one member
 * to IQuestion.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("86C2C494-BB9E-49D1-964D-4678E36201B8")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRetryQuestion : IQuestion
    {
        void CallDelegate(string inputText);
    }

}
