/*
 * Asks the integration server for the paired terminal's name, checking the terminal key at the
 * same time. ProcessRequest GETs the server URL with the key in the query and reads the name from
 * the XML reply. The merchant and terminal IDs in the response come from configuration, not from
 * the reply. Web failures are thrown as MivolinException using the status-to-message map in
 * GetRequestSpecificErrors.
 */
using System.Net;
using System.Xml;
using System.Collections.Generic;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class TerminalInformationRequestManager : RequestManager, ITerminalInfomationRequestManager
    {
        public TerminalInformationRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.TerminalInformation; }
        }

        public override Response ProcessRequest(Request request)
        {
            // The key is the only query parameter, so the request goes to the server root, e.g.
            // "<server>?key=<key>".
            var keyUri = string.Format("{0}?key={1}", _config.FullMivolinIntegrationServerUrl, _config.TerminalKey);
            IHttpResponse httpWebResponse;
            XmlDocument keyXml;

            try
            {
                httpWebResponse = _webRequestHelper.GetWebRequest(keyUri);
                keyXml = httpWebResponse.GetResponseXml();
            }
            catch (WebRequestException webRequestException)
            {
                throw new MivolinException(LookupError(webRequestException));
            }

            // Only the name comes from the server; the IDs are echoed back from configuration.
            var infoResponse = new TerminalInformationResponse(XmlResponseTransformer.AttributeOrNodeValue(keyXml, "//name"), _config.MerchantID, _config.TerminalID); 

            return infoResponse;
        }

        protected override System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            var errorMessage =
                "A System Error has occurred – please contact Mivolin Support on 1300 555 010.";
            return new System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error>
                       {
                           {System.Net.HttpStatusCode.Accepted, new Error(errorMessage)},
                           {System.Net.HttpStatusCode.BadRequest, new Error(errorMessage)},
                           {System.Net.HttpStatusCode.Forbidden, new Error("The message key is invalid.")},
                           {System.Net.HttpStatusCode.NotFound, new Error(errorMessage)},
                           {System.Net.HttpStatusCode.GatewayTimeout, new Error("A response was not received from the terminal.")},
                           {System.Net.HttpStatusCode.InternalServerError, new Error(errorMessage)}

                       };
        }

        public override void LogStartingRequest(Request request)
        {
            _logger.InfoFormat("{0} Sending {1} request", MidTidForLog(), RequestType);
        }

        public override void LogCompleted(Response response, bool cancelled)
        {
            // The cast assumes the response was produced by this manager's ProcessRequest.
            var terminalInformationResponse = (TerminalInformationResponse)response;
            _logger.InfoFormat("TerminalInformation Received (200) - Terminal Name: {0}", terminalInformationResponse.TerminalName);
        }
    }
}
