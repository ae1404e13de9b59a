/*
 * COM-visible outcome of a settlement: result and message strings, the terminal's current business
 * day, the terminal ID, an error, and an error flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("92826E13-BB0E-4184-B142-7C2BC1A2D231")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISettlementResult
    {
        String GetResult();

        String GetMessage();

        String GetCurrentTerminalBusinessDay();

        IError GetError();

        Boolean ErrorOccurred();

        String GetTerminalID();
    }
}
