/*
 * Late-bound COM error description giving a message, whether the transaction had already started,
 * and the transaction ID.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("20F0A9F8-22DA-4644-B4C0-3D95FFF8B10B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IError
    {
        string GetErrorMessage();

        bool IsTransactionStarted();

        string GetTransactionID();
    }
}
