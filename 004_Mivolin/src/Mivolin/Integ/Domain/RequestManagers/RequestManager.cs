/*
 * Base class for request managers that run one request on a BackgroundWorker and turn the outcome
 * into a Response. InitiateRequest is the DoWork handler: it logs, calls the subclass's
 * ProcessRequest, marks cancellation, logs success or error, and stores the response as the
 * result. Subclasses that catch web failures can call LookupError, which separates network
 * failures from HTTP error statuses. HTTP errors are resolved through an overridable per-request
 * table, then a shared default table, then a generic fatal error. Logger and Config are write-only
 * setters that replace the logger and configuration after construction.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Net;
using log4net;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public abstract class RequestManager
    {
        /// <summary>
        /// Log output goes nowhere until the Logger setter supplies a real logger.
        /// </summary>
        protected ILog _logger = NullLogger.Instance;
        protected IMivolinConfigurationProvider _config;
        protected readonly IWebRequestHelper _webRequestHelper;
        
        public abstract MivolinRequestType RequestType { get; }
        public abstract Response ProcessRequest(Request request);

        /// <summary>
        /// Leaves the configuration and web helper null. _webRequestHelper is readonly, so a
        /// manager built this way can never get one.
        /// </summary>
        protected RequestManager()
        {
        }

        public RequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper)
        {
            _config = config;
            _webRequestHelper = webRequestHelper;
        }

        public ILog Logger
        {
            set { _logger = value; }
        }

        public IMivolinConfigurationProvider Config
        {
            set { _config = value; }
        }

        /// <summary>
        /// DoWork handler. Exceptions other than MivolinException reach the worker's completion as
        /// e.Error. The response is stored even when the work was cancelled.
        /// </summary>
        public void InitiateRequest(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            Request request = (Request)e.Argument;
            LogStartingRequest(request);

            // Starts as an empty Response so a thrown MivolinException still has an object to
            // carry its error.
            Response response = new Response();
            try
            {
                response = ProcessRequest(request);          
            }
            catch (MivolinException exception)
            {
                response.Error = exception.Error;
            }
            
            // Cancellation is noticed only after ProcessRequest returns, so the request itself
            // always runs to the end.
            if (worker.CancellationPending)
                e.Cancel = true;

            // LogError is given the error's StatusCode string, not the whole error.
            if (response.Error == null)
                LogCompleted(response, e.Cancel);
            else
                LogError(response.Error.StatusCode, e.Cancel);

            e.Result = response;
        }
        
        protected virtual Error GetErrorForNetworkException(WebExceptionStatus webExceptionStatus)
        {
            return new Error("Network error occurred.", webExceptionStatus, ErrorSeverity.Retry);
        }

        /// <summary>
        /// ProtocolError means the server answered with an HTTP error status. Any other status,
        /// such as a timeout or a failed name lookup, is handled as a network failure.
        /// </summary>
        public Error LookupError(WebRequestException e)
        {
            Error error;
            if(e.GetWebExceptionStatus() == WebExceptionStatus.ProtocolError)
                error = GetErrorForHttpException(e);
            else
                error = GetErrorForNetworkException(e.GetWebExceptionStatus());
            return error;
        }

        /// <summary>
        /// Example: a 404 with no request-specific entry gets the default Fatal error about the
        /// terminal not being connected. A 418, found in neither table, gets the generic Fatal
        /// error.
        /// </summary>
        private Error GetErrorForHttpException(WebRequestException webRequestException)
        {
            Dictionary<HttpStatusCode, Error> requestSpecificErrors = GetRequestSpecificErrors(webRequestException);
            Dictionary<HttpStatusCode, Error> defaultHttpExceptionErrors = GetDefaultHttpExceptionErrors();
            HttpStatusCode httpStatusCode = webRequestException.GetHttpExceptionStatus();

            Error error;
            if (requestSpecificErrors.ContainsKey(httpStatusCode))
                error = requestSpecificErrors[httpStatusCode];
            else if (defaultHttpExceptionErrors.ContainsKey(httpStatusCode))
                error = defaultHttpExceptionErrors[httpStatusCode];
            else
                error = new Error("There was an unexpected response from the server. Please notify Mivolin immediately.", ErrorSeverity.Fatal);
            
            // Stamps the status on whichever error was chosen, including the generic one, which
            // had none. The default table is rebuilt on every call, so this write never carries
            // over into later lookups.
            error.HttpStatusCode = httpStatusCode;
            return error;
        }

        /// <summary>
        /// Empty by default, so only the shared default table applies unless a subclass adds
        /// entries.
        /// </summary>
        protected virtual Dictionary<HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            return new Dictionary<HttpStatusCode, Error>();
        }

        private static Dictionary<HttpStatusCode, Error> GetDefaultHttpExceptionErrors()
        {
            return new Dictionary<HttpStatusCode, Error>
                       {
                           { HttpStatusCode.NotAcceptable, new Error("Request was not accepted by the Mivolin integration server.", ErrorSeverity.Warning) },
                           { HttpStatusCode.BadRequest, new Error("Request values do not meet requirements.", ErrorSeverity.Warning) },
                           { HttpStatusCode.Forbidden, new Error("Invalid pairing - please pair again with the terminal.", ErrorSeverity.Fatal) },
                           { HttpStatusCode.NotFound, new Error("Terminal not connected to Mivolin.", ErrorSeverity.Fatal) },
                           { HttpStatusCode.InternalServerError, new Error("There was an internal error in the Mivolin integration server. Please notify Mivolin.", ErrorSeverity.Warning) },
                           { HttpStatusCode.ServiceUnavailable, new Error("The terminal is busy with another request.", ErrorSeverity.Fatal) },
                           { HttpStatusCode.GatewayTimeout, new Error("There was a problem communicating with the terminal.", ErrorSeverity.Warning) }
                       };
        }

        /// <summary>
        /// Returns a Response with no error, so ErrorOccurred is false.
        /// </summary>
        protected static Response Success()
        {
            return new Response();
        }

        protected string MidTidForLog()
        {
            return string.Format("({0})", MidTid());
        }

        /// <summary>
        /// With MID M1, TID T1 and ID abc this gives (MID: M1, TID: T1, TxnID: abc).
        /// </summary>
        protected string MidTidTransactionForLog(string transactionID)
        {
            return string.Format("({0}, TxnID: {1})", MidTid(), transactionID);
        }

        private string MidTid()
        {
            return string.Format("MID: {0}, TID: {1}", _config.MerchantID, _config.TerminalID);
        }

        /// <summary>
        /// Reads request.Transaction.ID, so any request that reaches this method must have a
        /// Transaction.
        /// </summary>
        public virtual void LogStartingRequest(Request request)
        {
            _logger.InfoFormat("{0} Sending {1} request", MidTidTransactionForLog(request.Transaction.ID), RequestType);
        }

        public virtual void LogCompleted(Response response, bool cancelled)
        {
            _logger.InfoFormat("{0} Received (200){1}",
                     RequestType, cancelled ? ", but was disregarded by a cancel request." : string.Empty);
        }

        public virtual void LogError(string status, bool cancelled)
        {
            _logger.InfoFormat("{0} Received Error: {1}{2}",
                RequestType, status, cancelled ? ", but was disregarded by a cancel request." : string.Empty);
        }
    }
}
