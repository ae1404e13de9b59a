/*
 * Polls the current state of a transaction from the integration server and returns it as a
 * TransactionResponse. The path segment depends on the transaction kind, and the key goes in the
 * query. The XML reply is converted to a transaction by XmlResponseTransformer. HTTP and network
 * failures are thrown as MivolinException, with errors that carry a severity; the map holds Retry
 * or AskRetry entries, depending on the status. A completed update is logged with a note when a
 * cancel has made its result void.
 */
using System.Net;
using System.Xml;

using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class UpdateRequestManager : RequestManager, IUpdateRequestManager
    {
        public UpdateRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.Update; }
        }

        public override Response ProcessRequest(Request request)
        {
            var transactionType = string.Empty;

            // Easyclaim is checked before Healthpoint, so a transaction with both flags uses the
            // easyclaim path.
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
            // "<server>healthpoint/claims/42?key=<key>".
            var updateUrl = string.Format("{0}{1}/{2}?key={3}", _config.FullMivolinIntegrationServerUrl, transactionType,
                        request.Transaction.ID, _config.TerminalKey);
            var xmlDoc = new XmlDocument();

            IHttpResponse httpWebResponse;
            try
            {
                httpWebResponse = _webRequestHelper.GetWebRequest(updateUrl);
                xmlDoc = httpWebResponse.GetResponseXml();
            }
            catch (WebRequestException webRequestException)
            {
                throw new MivolinException(LookupError(webRequestException));
            }

            // This runs only after a successful read, because every web failure has already been
            // thrown above.
            var transaction = XmlResponseTransformer.TransformXmlToTransaction(xmlDoc);

            return new TransactionResponse(transaction);
        }

        protected override System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            return new System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error>
                       {
                           {System.Net.HttpStatusCode.NotAcceptable, new Error("Request was not accepted by the Mivolin integration server.", ErrorSeverity.Retry) },
                           {System.Net.HttpStatusCode.BadRequest, new Error("Request values do not meet requirements.", ErrorSeverity.AskRetry)},
                           {System.Net.HttpStatusCode.Forbidden, new Error("Invalid Pairing", ErrorSeverity.AskRetry)},
                           {System.Net.HttpStatusCode.NotFound, new Error("Terminal not connected to Mivolin.", ErrorSeverity.Retry)},
                           {System.Net.HttpStatusCode.Gone, new Error("Couldn't perform update - Transaction invalid.", ErrorSeverity.AskRetry)},
                           {System.Net.HttpStatusCode.InternalServerError, new Error("There was an internal error in the Mivolin integration server. Please notify Mivolin.", ErrorSeverity.Retry)},
                           {System.Net.HttpStatusCode.ServiceUnavailable, new Error("The terminal is busy with another request.", ErrorSeverity.Retry)},
                           {System.Net.HttpStatusCode.GatewayTimeout, new Error("There was a problem communicating with the terminal.", ErrorSeverity.Retry)}

                       };
        }

        protected override Error GetErrorForNetworkException(System.Net.WebExceptionStatus webExceptionStatus)
        {
            // Every network-level failure, whatever its WebExceptionStatus, gets the same message
            // with Retry severity; the status is kept on the error.
            return new Error("Network error occurred.", webExceptionStatus, ErrorSeverity.Retry);
        }

        public override void LogCompleted(Response response, bool cancelled)
        {
            var transactionResponse = (TransactionResponse)response;

            // When cancelled is true, the update was still received but is logged as disregarded.
            _logger.InfoFormat("Update Received (200) - {0}{1}", transactionResponse.Transaction.Summary(), cancelled ? ", but was disregarded by a cancel request." : string.Empty);
            
        }

    }
}
