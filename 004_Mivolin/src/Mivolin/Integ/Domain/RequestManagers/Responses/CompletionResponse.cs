/*
 * Result of a completion request. An error reply sets Result to the literal Error, so callers that
 * read Result still get text.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class CompletionResponse : Response
    {
        private readonly string _result;

        public CompletionResponse(string result)
        {
            _result = result;
        }

        public CompletionResponse(Error error) : base(error)
        {
            _result = "Error";
        }

        public string Result
        {
            get { return _result; }
        }
    }
}
