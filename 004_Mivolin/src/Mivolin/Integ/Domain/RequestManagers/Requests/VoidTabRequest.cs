/*
 * Void request for a tab. It passes only the reference and IDs to CompletionRequest, with no
 * amount, and fixes the description, a DELETE to the tabs sub-folder, the VoidTab request type and
 * the result XPath.
 */
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class VoidTabRequest : CompletionRequest
    {
        public VoidTabRequest(string completionReference, string merchantID, string terminalID)
            : base(completionReference, merchantID, terminalID)
        {
        }

        public override string Description
        {
            get { return "Void Tab"; }
        }

        public override string ShortDescription
        {
            get { return "Tab"; }
        }

        public override string ResultXPath
        {
            // Selects the result element under a void-tab element in the reply.
            get { return "//void-tab/result"; }
        }

        public override string HTTPRequestType
        {
            get { return HTTP.DELETE; }
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.VoidTab; }
        }

        public override string SubFolder
        {
            get { return "tabs"; }
        }
    }
}
