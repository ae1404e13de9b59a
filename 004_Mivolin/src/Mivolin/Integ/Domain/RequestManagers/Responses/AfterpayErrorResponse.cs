/*
 * Error body returned by the gateway, a flag and a message, plus a factory that recovers it from a
 * failed web request.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class AfterpayErrorResponse
    {
        private bool errorOccurred;
        private string errorMessage;

        public AfterpayErrorResponse() {}

        public AfterpayErrorResponse(string errorMessage)
        {
            errorOccurred = true;
            this.errorMessage = errorMessage;
        }

        public bool ErrorOccurred
        {
            get { return errorOccurred; }
            set { errorOccurred = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        /// <summary>
        /// Tries to read the response body as UTF-8 JSON first. With no response, no stream, a null
        /// parse result or a JsonReaderException, it falls back to an error whose message is the
        /// HTTP status name, such as Forbidden. A body that parses but lacks the fields gives an
        /// object with a null message and ErrorOccurred false.
        /// </summary>
        public static AfterpayErrorResponse FromWebRequestException(WebRequestException webRequestException){
            var webResponse = webRequestException.Response;
            if(webResponse != null) {
                var responseStream = webResponse.GetResponseStream();
                if(responseStream != null)
                {
                    try
                    {
                        var responseString = new StreamReader(responseStream, Encoding.UTF8).ReadToEnd();
                        AfterpayErrorResponse afterpayErrorResponse = JsonConvert.DeserializeObject<AfterpayErrorResponse>(responseString);
                        if(afterpayErrorResponse != null)
                        {
                            return afterpayErrorResponse;
                        }
                    }
                    catch (JsonReaderException) {}
                }
            }
            return new AfterpayErrorResponse(webRequestException.GetHttpExceptionStatus().ToString());
        }
    }
}
