/*
 * Reuses CompletionResult's handling of a CompletionResponse unchanged, and exposes it to COM
 * under its own Guid as an ITabCompletionResult.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Domain
{
    [ComVisible(true)]
    [Guid("2D575681-D934-4D7D-835F-0A21B7421E32")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TabCompletionResult : CompletionResult, ITabCompletionResult
    {
        public TabCompletionResult(CompletionResponse response) : base(response)
        {
        }
    }
}
