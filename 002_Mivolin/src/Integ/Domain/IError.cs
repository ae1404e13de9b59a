using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain {
    /// <summary>
    /// Dispatch interface used by COM clients of Error.
    /// </summary>
    [Guid("20F0A9F8-22DA-4644-B4C0-3D95FFF8B10B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IError {
        string GetErrorMessage();
        bool IsTransactionStarted();
        string GetTransactionID();

    }
}
