/*
 * Base for completion requests that act on an earlier transaction through a completion reference,
 * optionally with an amount. Subclasses supply the descriptive text, the HTTP method, the request
 * type, the subfolder and the XPath used to read the result from the response.
 */
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public abstract class CompletionRequest : Request
    {
        /// <summary>
        /// Starts as empty, but both constructors overwrite it, so a null argument still leaves it
        /// null.
        /// </summary>
        private readonly string _completionReference = string.Empty;
        private readonly int _amount;

        public CompletionRequest(string completionReference, int amount, string merchantID, string terminalID) : base (merchantID, terminalID)
        {
            _amount = amount;
            _completionReference = completionReference;
        }

        /// <summary>
        /// This constructor is for completions that carry no amount; Amount then stays at the int
        /// default of 0.
        /// </summary>
        protected CompletionRequest(string completionReference, string merchantID, string terminalID) : base (merchantID, terminalID)
        {
            _completionReference = completionReference;
        }

        public string CompletionReference
        {
            get{ return _completionReference; }
        }

        public int Amount
        {
            get { return _amount; }
        }

        public abstract string Description { get; }
        public abstract string ShortDescription { get; }
        public abstract string ResultXPath { get; }
        public abstract string HTTPRequestType { get; }
        public abstract MivolinRequestType RequestType { get; }
        public abstract string SubFolder { get; }        
    }
}
