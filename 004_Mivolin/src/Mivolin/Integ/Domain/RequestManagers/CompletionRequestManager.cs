/*
 * Sends a completion request for a transaction to the terminals endpoint and turns the reply into
 * a CompletionResponse. ProcessRequest first records the request's own type in _requestType, so
 * RequestType reflects the request being handled. It then builds a URL from merchant, terminal,
 * sub-folder and completion reference, and sends either a form POST or a DELETE. The result value
 * is read from the XML reply at the request's ResultXPath. Web failures come back as an error
 * response rather than an exception, unlike the cancel, pairing, input, terminal information and
 * update managers.
 */
using System;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class CompletionRequestManager : RequestManager, ICompletionRequestManager
    {
        public CompletionRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        /// <summary>
        /// Holds the type of the request most recently passed to ProcessRequest; before the first
        /// call it holds the enum's default value.
        /// </summary>
        private MivolinRequestType _requestType;

        public override MivolinRequestType RequestType
        {
            get { return _requestType; }
        }

        public override Response ProcessRequest(Request request)
        {
            var completionRequest = (CompletionRequest)request;
            _requestType = completionRequest.RequestType;
            LogCompletionRequest(completionRequest);

            var merchantId = _config.MerchantID;
            var terminalId = _config.TerminalID;

            // Request-supplied merchant and terminal IDs replace both configured IDs together,
            // never just one.
            if (completionRequest.MerchantInformationSupplied)
            {
                merchantId = completionRequest.MerchantID;
                terminalId = completionRequest.TerminalID;
            }

            // The segments are joined with "/", so IntegrationServerTerminalsURL is expected
            // without a trailing slash, e.g. "<terminals>/M1/T1/<SubFolder>/<ref>".
            var completionUrl =
                string.Format("{0}/{1}/{2}/{3}/{4}", _config.IntegrationServerTerminalsURL, merchantId,
                              terminalId, completionRequest.SubFolder, completionRequest.CompletionReference);

            CompletionResponse completionResponse;

            try
            {
                IHttpResponse httpResponse;
                if (completionRequest.HTTPRequestType == HTTP.POST)
                {
                    // The lower-cased short description prefixes the field name, e.g.
                    // ShortDescription "Tip" and Amount 5 give "tipAmount=5&key=<key>".
                    var sendData = string.Format("{0}Amount={1}&key={2}", completionRequest.ShortDescription.ToLower(),
                                                completionRequest.Amount, _config.TerminalKey);
                    httpResponse = _webRequestHelper.PostWebRequest(completionUrl, sendData);
                }
                else
                {
                    // Any request type other than POST is sent as a DELETE, with the terminal key
                    // carried in the query string.
                    httpResponse = _webRequestHelper.DeleteWebRequest(string.Format("{0}?key={1}", completionUrl,
                                                                      _config.TerminalKey));
                }
                var responseResult = XmlResponseTransformer.AttributeOrNodeValue(httpResponse.GetResponseXml(), completionRequest.ResultXPath);
                completionResponse = new CompletionResponse(responseResult);
                LogCompletionSuccess(completionRequest, completionResponse.Result);
            }
            catch (WebRequestException webRequestException)
            {
                // The looked-up error is wrapped in the response, so callers must check it instead
                // of catching an exception.
                var error = LookupError(webRequestException);
                LogError(error.StatusCode, false);
                completionResponse = new CompletionResponse(error);
            }

            return completionResponse;
        }

        private void LogCompletionRequest(CompletionRequest completionRequest)
        {
            _logger.InfoFormat("Sending request for {0} - Completion Reference: {1}, Amount: {2}", completionRequest.Description, completionRequest.CompletionReference, completionRequest.Amount);
        }

        private void LogCompletionSuccess(CompletionRequest completionRequest, string result)
        {
            _logger.InfoFormat("{0} request was successful (200) - Completion Reference: {1}, Amount: {2}, Result: {3}", completionRequest.Description, completionRequest.CompletionReference, completionRequest.Amount, result);
        }
    }
}
