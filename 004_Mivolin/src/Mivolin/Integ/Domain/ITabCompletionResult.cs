/*
 * Tab completion result that redeclares the three ICompletionResult members so it can give them
 * dispatch IDs one to three. In C#, these new declarations hide the inherited ones.
 */
using System;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{

    [Guid("8E213275-C4A6-40FE-8B91-0CCDA954EE06")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITabCompletionResult : ICompletionResult
    {
        [DispId(1)]
        String GetResult();

        [DispId(2)]
        IError GetError();

        [DispId(3)]
        Boolean ErrorOccurred();
    }
}
