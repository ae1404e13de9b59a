/*
 * COM-visible result of a completion request: a result string, an error, and whether an error
 * occurred.
 */
using System;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [ComVisible(true)]
    [Guid("D087F3E3-BE62-4f79-BB89-F33C7BFFB246")]
    public interface ICompletionResult
    {
        String GetResult();

        IError GetError();

        Boolean ErrorOccurred();
    }
}
