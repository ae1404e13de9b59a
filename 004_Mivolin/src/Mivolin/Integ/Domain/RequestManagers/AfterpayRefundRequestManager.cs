/*
 * Sends a refund to the gateway's /refund endpoint and maps the outcome to an
 * AfterpayRefundResponse. The flow matches the purchase manager: serialize the body, post it with
 * merchant, terminal, key and timezone headers, and deserialize the reply. On a
 * WebRequestException it builds the error through the base LookupError and the overrides below.
 * Unlike the purchase path, a refund error never changes the configuration.
 */
using System;
using Newtonsoft.Json;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;
using System.Net;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class AfterpayRefundRequestManager : RequestManager, IAfterpayRefundRequestManager
    {
        public AfterpayRefundRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.AfterpayRefund; }
        }

        public override Response ProcessRequest(Request request)
        {
            try
            {
                // A request of any other type throws InvalidCastException, which is not caught
                // here.
                AfterpayRefundRequest afterpayRefundRequest = (AfterpayRefundRequest)request;
                string json = JsonConvert.SerializeObject(afterpayRefundRequest.Body);
                NameValueCollection headers = new NameValueCollection(3);
                headers["Mivolin-Mid"] = _config.MerchantID;
                headers["Mivolin-Tid"] = _config.TerminalID;
                headers["Mivolin-Integration-Key"] = _config.TerminalKey;
                // Sends the local offset in a form such as +10:00.
                headers["Mivolin-User-Timezone-Offset"] = String.Format("{0:zzz}", DateTime.Now);
                IHttpResponse httpResponse = _webRequestHelper.PostWebRequestLongTimeout(_config.AfterpayGatewayBaseURL + "/refund", json, headers, "application/json");
                string textResponse = httpResponse.GetResponseText();
                return JsonConvert.DeserializeObject<AfterpayRefundResponse>(textResponse);
            }
            catch (WebRequestException webRequestException)
            {
                // A protocol error becomes a Fatal error carrying the server's message. A
                // connection failure gets the AskRetry error from GetErrorForNetworkException.
                Error error = LookupError(webRequestException);
                AfterpayRefundResponse response = new AfterpayRefundResponse(error);
                LogError(error.StatusCode, false);
                return response;
            }
        }

        /// <summary>
        /// Uses AskRetry instead of the base Retry severity for any failure that is not an HTTP
        /// error, such as a timeout or a refused connection.
        /// </summary>
        protected override Error GetErrorForNetworkException(WebExceptionStatus webExceptionStatus)
        {
            return new Error("Could not connect to Mivolin.", webExceptionStatus, ErrorSeverity.AskRetry);
        }

        /// <summary>
        /// The single entry is keyed by the response's own status, so it always wins over the base
        /// defaults. A body that is not JSON falls back to the status name as the message.
        /// </summary>
        protected override Dictionary<HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            var requestSpecificErrors = new Dictionary<HttpStatusCode, Error>();
            var afterpayErrorResponse = AfterpayErrorResponse.FromWebRequestException(webRequestException);
            var error = new Error(afterpayErrorResponse.ErrorMessage, webRequestException.GetWebExceptionStatus(), ErrorSeverity.Fatal);
            error.HttpStatusCode = webRequestException.GetHttpExceptionStatus();
            requestSpecificErrors [error.HttpStatusCode] = error;
            return requestSpecificErrors;
        }

        public override void LogStartingRequest(Request request)
        {
            _logger.InfoFormat("Sending {0} Request: {1}", RequestType, request);
        }

        /// <summary>
        /// InitiateRequest calls this only when the response has no error.
        /// </summary>
        public override void LogCompleted(Response response, bool cancelled)
        {
            _logger.InfoFormat("{0} Received (200){1}",
                     RequestType, cancelled ? ", but error occured: " + ((AfterpayRefundResponse)response).Error.ErrorMessage : string.Empty);
        }

        public override void LogError(string status, bool cancelled)
        {
            _logger.InfoFormat("{0} Request Received Error: {1}{2}",
                RequestType, status, cancelled ? ", but was disregarded by a cancel request." : string.Empty);
        }
    }
}
