/*
 * Tip completion result that redeclares the three ICompletionResult members so it can give them
 * dispatch IDs one to three. In C#, these new declarations hide the inherited ones.
 */
using System;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("AB64EA25-EFD2-47C4-9A44-1F48936E6C60")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITipCompletionResult : ICompletionResult
    {
        [DispId(1)]
        String GetResult();

        [DispId(2)]
        IError GetError();

        [DispId(3)]
        Boolean ErrorOccurred();
    }
}
