/*
 * Describes a close-tab completion. It fills in the abstract members of CompletionRequest with
 * fixed values: a POST to the tabs subfolder, with the result read from //close-tab/result. The
 * reference, amount, merchant ID and terminal ID go straight to the base class.
 */
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class CloseTabRequest : CompletionRequest
    {
        public CloseTabRequest(string completionReference, int amount, string merchantID, string terminalID) : base (completionReference, amount, merchantID, terminalID)
        {
        }

        public override string Description
        {
            get { return "Close Tab"; }
        }

        public override string ShortDescription
        {
            get { return "Tab"; }
        }

        public override string ResultXPath
        {
            // This XPath expression selects the result element of a close-tab response document.
            get { return "//close-tab/result"; }
        }
      
        public override string HTTPRequestType
        {
            get { return HTTP.POST; }
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.CloseTab; }
        }

        public override string SubFolder
        {
            get { return "tabs"; }
        }
    }
}
