/*
 * Sends a purchase to the gateway's /purchase endpoint and maps the outcome to an
 * AfterpayPurchaseResponse. ProcessRequest serializes the request body to JSON, posts it with
 * merchant, terminal, key and timezone headers, and deserializes the reply. On a
 * WebRequestException it calls the base LookupError, which in turn calls the two overrides here to
 * build the error. One particular 403 also switches Afterpay off in the shared configuration, so
 * the device checker asks again once its retry time has passed.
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
    public class AfterpayPurchaseRequestManager : RequestManager, IAfterpayPurchaseRequestManager
    {
        public AfterpayPurchaseRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.AfterpayPurchase; }
        }

        public override Response ProcessRequest(Request request)
        {
            try
            {
                // The request must be an AfterpayPurchaseRequest. Any other type throws
                // InvalidCastException, which is not caught here.
                AfterpayPurchaseRequest afterpayPurchaseRequest = (AfterpayPurchaseRequest)request;
                string json = JsonConvert.SerializeObject(afterpayPurchaseRequest.Body);
                NameValueCollection headers = new NameValueCollection(3);
                headers["Mivolin-Mid"] = _config.MerchantID;
                headers["Mivolin-Tid"] = _config.TerminalID;
                headers["Mivolin-Integration-Key"] = _config.TerminalKey;
                // The zzz format gives the local UTC offset with sign, hours and minutes, such as
                // +10:00 or -05:00.
                headers["Mivolin-User-Timezone-Offset"] = String.Format("{0:zzz}", DateTime.Now);
                IHttpResponse httpResponse = _webRequestHelper.PostWebRequestLongTimeout(_config.AfterpayGatewayBaseURL + "/purchase", json, headers, "application/json");
                string textResponse = httpResponse.GetResponseText();
                return JsonConvert.DeserializeObject<AfterpayPurchaseResponse>(textResponse);
            }
            catch (WebRequestException webRequestException)
            {
                Error error = LookupError(webRequestException);
                // GetRequestSpecificErrors uses the server's own message for whatever status came
                // back. So this matches only a 403 whose body message is exactly this text, and
                // any other 403 leaves the setting alone.
                if(error.HttpStatusCode == HttpStatusCode.Forbidden && error.ErrorMessage.Equals("Not certified (403).")) {
                    _config.AfterpayEnabled = false;
                }
                return new AfterpayPurchaseResponse(error);
            }
        }

        protected override Error GetErrorForNetworkException(WebExceptionStatus webExceptionStatus)
        {
            return new Error("Could not connect to Mivolin.", webExceptionStatus, ErrorSeverity.AskRetry);
        }

        /// <summary>
        /// The map always holds one entry, keyed by the actual status. For protocol errors the base
        /// class therefore picks this Fatal error and never reaches its default table.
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

        public override void LogCompleted(Response response, bool cancelled)
        {
            _logger.InfoFormat("{0} Received (200){1}",
                     RequestType, cancelled ? ", but error occured: " + ((AfterpayPurchaseResponse)response).Error.ErrorMessage : string.Empty);
        }

        public override void LogError(string status, bool cancelled)
        {
            _logger.InfoFormat("{0} Request Received Error: {1}{2}",
                RequestType, status, cancelled ? ", but was disregarded by a cancel request." : string.Empty);
        }
    }
}
