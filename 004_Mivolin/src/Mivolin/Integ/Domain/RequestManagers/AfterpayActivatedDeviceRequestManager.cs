/*
 * Asks the gateway whether the configured device is activated and turns the reply into an
 * AfterpayActivatedDeviceResponse. It posts an empty JSON body to a devices URL for this merchant
 * and terminal, with the terminal key as a header.
 */
using System.Collections.Specialized;
using Newtonsoft.Json;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class AfterpayActivatedDeviceRequestManager : RequestManager, IAfterpayActivatedDeviceRequestManager
    {
        public AfterpayActivatedDeviceRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.AfterpayActivatedDevice; }
        }

        public override Response ProcessRequest(Request activateDeviceRequest)
        {
            // Only WebRequestException is caught here, so any other exception propagates to
            // InitiateRequest.
            try
            {
                NameValueCollection headers = new NameValueCollection(1);
                headers["Mivolin-Integration-Key"] = _config.TerminalKey;
                // For MerchantID M1 and TerminalID T1 this builds {base}/mids/M1/tids/T1/devices.
                string url = _config.AfterpayGatewayBaseURL + "/mids/" + _config.MerchantID + "/tids/" + _config.TerminalID + "/devices";
                IHttpResponse httpResponse = _webRequestHelper.PostWebRequestLongTimeout(url, "", headers, "application/json");
                string textResponse = httpResponse.GetResponseText();
                return JsonConvert.DeserializeObject<AfterpayActivatedDeviceResponse>(textResponse);
            }
            catch (WebRequestException webRequestException)
            {
                // Does not go through LookupError: network failures and every HTTP status alike
                // become a Fatal error. Its message is the server's errorMessage or, failing that,
                // the status name.
                AfterpayErrorResponse afterpayErrorResponse = AfterpayErrorResponse.FromWebRequestException(webRequestException);
                Error error = new Error(afterpayErrorResponse.ErrorMessage, webRequestException.GetWebExceptionStatus(), ErrorSeverity.Fatal);
                error.HttpStatusCode = webRequestException.GetHttpExceptionStatus();
                LogError(error.StatusCode, false);
                return new AfterpayActivatedDeviceResponse(error);
            }
        }
    }
}
