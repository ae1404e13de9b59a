/*
 * Sends a value typed by the user to a running transaction by POSTing it to the transaction's
 * input endpoint. The path segment depends on the transaction kind, and the POST is sent without a
 * timeout. Failures are thrown as MivolinException; on success an empty Response is returned. The
 * starting log line shows the input value as entered, before escaping.
 */
using System.Net;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class SendInputRequestManager : RequestManager, ISendInputRequestManager
    {
        public SendInputRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

         public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.Input; }
        }

        public override Response ProcessRequest(Request request)
        {
            var completionRequest = (SendInputRequest)request;
           
            var transactionType = string.Empty;

            // Easyclaim is checked first, so a transaction flagged as both Easyclaim and
            // Healthpoint goes to the easyclaim path.
            if(request.Transaction.IsEasyclaim)
            {
                transactionType = "easyclaim";
            }
            else if (request.Transaction.IsHealthpoint)
            {
                transactionType = "healthpoint/claims";
            }
            else
            {
                transactionType = "transactions";
            }

            // FullMivolinIntegrationServerUrl must end with a slash, e.g.
            // "<server>transactions/42/input" for transaction 42.
            var inputUrl = string.Format("{0}{1}/{2}/input", _config.FullMivolinIntegrationServerUrl, transactionType, completionRequest.Transaction.ID);
            // The input value is URI-escaped, so characters such as "&" or "=" stay within it.
            var inputString = string.Format("key={0}&input={1}", _config.TerminalKey, System.Uri.EscapeDataString(completionRequest.InputValue));
            try
            {
                _webRequestHelper.PostWebRequestNoTimeout(inputUrl, inputString);
            }
            catch (WebRequestException webRequestException)
            {
                throw new MivolinException(LookupError(webRequestException));
            }
    
            // A plain Response carries no data; success is shown by the call returning rather than
            // throwing.
            return new Response();
        }

        protected override System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            return new System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error>
                       {
                           {System.Net.HttpStatusCode.Gone, new Error("Couldn't send input - transaction invalid", ErrorSeverity.Retry)},
                       };
        }

        public override void LogStartingRequest(Request request)
        {
            var inputRequest = (SendInputRequest)request;
            _logger.InfoFormat("{0} Sending Input request - '{1}'", MidTidTransactionForLog(request.Transaction.ID), inputRequest.InputValue);
        }
    }
}
