/*
 * COM-visible report result with terminal and merchant IDs, text, status, name and error details.
 * GetError returns the Error type rather than the IError interface that the other results use.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("065F32CB-A303-4708-B98C-6913E7C28115")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReport
    {
        string GetTerminalID();
        string GetMerchantID();
        Error GetError();
        string GetText();
        string GetStatus();
        string GetyyyyMMdd();
        string GetName();
        bool ErrorOccurred();
    }
}
