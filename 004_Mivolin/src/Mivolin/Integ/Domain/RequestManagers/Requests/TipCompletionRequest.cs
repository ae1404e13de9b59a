/*
 * Completion request for a tip. It passes its reference, amount and IDs to CompletionRequest and
 * fixes the rest: the description, a POST to the completions sub-folder, the TipCompletion request
 * type, and the XPath that selects the result in the reply.
 */
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class TipCompletionRequest : CompletionRequest
    {
        public TipCompletionRequest(string completionReference, int amount, string merchantID, string terminalID)
            : base(completionReference, amount, merchantID, terminalID)
        {
        }

        public override string Description
        {
            get { return "Tip Completion"; }
        }

        public override string ShortDescription
        {
            get { return "Tip"; }
        }

        /// <summary>
        /// Selects the result element under a tip-completion element anywhere in the reply.
        /// </summary>
        public override string ResultXPath
        {
            get { return "//tip-completion/result"; }
        }

        public override string HTTPRequestType
        {
            get { return HTTP.POST; }
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.TipCompletion; }
        }

        public override string SubFolder
        {
            get { return "completions"; }
        }
    }
}
