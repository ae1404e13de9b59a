/*
 * Sends a completion request straight to the completion request manager on the calling thread and
 * returns its result; there is no background worker here.
 */
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Presenters
{
    public class CompletionPresenter : ICompletionPresenter
    {
        private readonly ICompletionRequestManager _completionRequestManager;

        public CompletionPresenter(ICompletionRequestManager completionRequestManager)
        {
            _completionRequestManager = completionRequestManager;
        }

        public CompletionResponse CompleteRequest(CompletionRequest request)
        {
            // The manager's result is cast, so a result of any other type throws
            // InvalidCastException here.
            return (CompletionResponse)_completionRequestManager.ProcessRequest(request);
        }
    }
}
