/*
 * Presenter that turns a CompletionRequest into a CompletionResponse in one call.
 */
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Presenters
{
    public interface ICompletionPresenter
    {
        CompletionResponse CompleteRequest(CompletionRequest request);
    }
}
