/*
 * Pairs the point of sale with a terminal by requesting a key from the integration server and
 * returns it in a PairingResponse. The GET is sent without a timeout and carries the configured
 * POS name. Web failures are thrown as MivolinException, with errors for each status taken from
 * GetRequestSpecificErrors. When the request completes, the key is logged with its middle
 * characters masked.
 */
using System.Net;
using System.Xml;
using System.Collections.Generic;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class PairingRequestManager : RequestManager, IPairingRequestManager
    {
        public PairingRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.Pairing; }
        }

        public override Response ProcessRequest(Request request)
        {
            // FullMivolinIntegrationServerUrl must end with a slash, as "key" is appended
            // directly, e.g. "<server>key?posname=<name>".
            var keyUri = string.Format("{0}key?posname={1}", _config.FullMivolinIntegrationServerUrl, _config.PosName);
            IHttpResponse httpResponse;
            XmlDocument keyXml;

            try
            {
                // The no-timeout variant is used for this request.
                httpResponse = _webRequestHelper.GetWebRequestNoTimeout(keyUri);
                keyXml = httpResponse.GetResponseXml();
            }
            catch (WebRequestException webRequestException)
            {
                throw new MivolinException(LookupError(webRequestException));
            }
           
            // The pairing key is the value at //result in the reply.
            var key = XmlResponseTransformer.AttributeOrNodeValue(keyXml, "//result");
            var pairingResponse = new PairingResponse(key);
            return pairingResponse;
        }

        protected override System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            var errorMessage =
                "A System Error has occurred – please contact Mivolin Support on 1300 555 010.";
            return new System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error>
                       {
                           {System.Net.HttpStatusCode.Accepted, new Error(errorMessage)},
                           {System.Net.HttpStatusCode.BadRequest, new Error(errorMessage)},
                           {System.Net.HttpStatusCode.Forbidden, new Error("This version of the TTA has not yet been approved by Mivolin. Please contact Mivolin Support on 1300 555 010.")},
                           {System.Net.HttpStatusCode.NotFound, new Error(errorMessage)},
                           {System.Net.HttpStatusCode.Conflict, new Error("Two or more systems tried to pair with this terminal at the same time. Please try again.")},
                           {System.Net.HttpStatusCode.GatewayTimeout, new Error("The terminal did not send the key in time.")},
                           {System.Net.HttpStatusCode.InternalServerError, new Error(errorMessage)}

                       };
        }

        public override void LogStartingRequest(Request request)
        {
            _logger.InfoFormat("{0} Sending {1} request", MidTidForLog(), RequestType);
        }

        public override void LogCompleted(Response response, bool cancelled)
        {
            // The cast assumes the response came from this manager's ProcessRequest.
            var reportResponse = (PairingResponse)response;
            _logger.InfoFormat("Pairing Received (200) - Key: {0}", elide(reportResponse.Key));
        }

        /// <summary>
        /// Keeps the first two and last two characters and replaces each one between them with "*",
        /// e.g. "ABCDEFG" gives "AB" plus three stars plus "FG", that is "AB***FG". Substring
        /// throws if the key has fewer than two characters.
        /// </summary>
        private string elide(string pairingKey)
        {
            string elided = pairingKey.Substring(0, 2);

            for (int i = 2; i < pairingKey.Length - 2; i++)
            {
                elided += "*";
            }

            return elided + pairingKey.Substring(pairingKey.Length - 2);
        }
    }
}
