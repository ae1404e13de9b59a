/*
 * Reuses CompletionResult's handling of a CompletionResponse unchanged, and exposes it to COM
 * under its own Guid as an ITipCompletionResult.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Domain
{
    
    [ComVisible(true)]
    [Guid("46152EF3-F514-4D2F-96AA-542251224C6C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TipCompletionResult : CompletionResult, ITipCompletionResult
    {
        public TipCompletionResult(CompletionResponse response) : base(response)
        {
        }
    }
}
