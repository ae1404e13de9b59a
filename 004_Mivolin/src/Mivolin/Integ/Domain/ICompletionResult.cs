using System;

namespace Mivolin.Integ.Domain
{
    /// <summary>
    /// Shared shape of tip and tab completion results.
    /// </summary>
    public interface ICompletionResult
    {
        /// <summary>
        /// Check ErrorOccurred before reading the result.
        /// </summary>
        String GetResult();

        IError GetError();

        Boolean ErrorOccurred();
    }
}
