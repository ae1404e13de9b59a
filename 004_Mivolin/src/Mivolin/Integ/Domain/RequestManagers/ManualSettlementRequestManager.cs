/*
 * Requests a manual settlement for one terminal and returns the terminal's business day, result
 * and message. ProcessRequest picks the merchant and terminal IDs, POSTs an empty body to the
 * manualSettlement endpoint, and reads three values from the XML reply. A web failure is logged
 * and returned as an error SettlementResponse instead of being thrown.
 */
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class ManualSettlementRequestManager : RequestManager, IManualSettlementRequestManager
    {
        public ManualSettlementRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.ManualSettlement; }
        }

        /// <summary>
        /// The parameter is used only through base Request members, so it is never cast to a report
        /// request type.
        /// </summary>
        public override Response ProcessRequest(Request reportRequest)
        {
            LogManualSettlementRequest();

            var merchantId = _config.MerchantID;
            var terminalId = _config.TerminalID;
            if (reportRequest.MerchantInformationSupplied)
            {
                merchantId = reportRequest.MerchantID;
                terminalId = reportRequest.TerminalID;
            }

            // This base URI ends with a slash, so "manualSettlement" is appended directly, e.g.
            // "<terminals>/M1/T1/manualSettlement?key=<key>".
            var uri = string.Format("{0}/{1}/{2}/", _config.IntegrationServerTerminalsURL, merchantId, terminalId);
            var manualSettlementUri = string.Format("{0}manualSettlement?key={1}", uri, _config.TerminalKey);
            System.Xml.XmlDocument settlementResponseXml = new System.Xml.XmlDocument();

            SettlementResponse settlementResponse;
            try
            {
                // The settlement is triggered by the URL alone; the POST body is empty.
                var httpResponse = _webRequestHelper.PostWebRequest(manualSettlementUri, string.Empty);
                settlementResponseXml = httpResponse.GetResponseXml();
                
                // Each of the three fields is the attribute or node value found at its XPath
                // anywhere in the reply.
                settlementResponse = new SettlementResponse(XmlResponseTransformer.AttributeOrNodeValue(settlementResponseXml, "//currentTerminalBusinessDay"),
                                                  XmlResponseTransformer.AttributeOrNodeValue(settlementResponseXml, "//result"),
                                                  XmlResponseTransformer.AttributeOrNodeValue(settlementResponseXml, "//message"));

                LogManualSettlementSuccess(settlementResponse);
            }
            catch (WebRequestException webRequestException)
            {
                var error = LookupError(webRequestException);
                LogError(error.StatusCode, false);
                settlementResponse = new SettlementResponse(error);
            }

            return settlementResponse;
        }

        private void LogManualSettlementRequest()
        {
            _logger.InfoFormat("Sending request for manual settlement");
        }

        private void LogManualSettlementSuccess(SettlementResponse settlementResponse)
        {
            _logger.InfoFormat("Manual settlement request was successful (200) - Current Business Day: {0}, Settlement Result: {1}, Message: {2}", settlementResponse.CurrentTerminalBusinessDay, settlementResponse.Result, settlementResponse.Message);
        }
    }
}
