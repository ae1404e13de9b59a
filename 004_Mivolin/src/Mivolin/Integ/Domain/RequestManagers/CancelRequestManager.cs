using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class CancelRequestManager : RequestManager, ICancelRequestManager
    {
        public CancelRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.Cancel; }
        }

        public override Response ProcessRequest(Request request)
        {
            var transactionType = string.Empty;

            // Easyclaim is checked before Healthpoint, so a transaction flagged as both is routed
            // to "easyclaim". Anything not flagged falls through to the plain "transactions" path.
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
            // The transaction ID goes in the path and the terminal key in the query, e.g.
            // "<server>transactions/42?key=<key>". FullMivolinIntegrationServerUrl must end with a
            // slash, because none is added before the type segment.
            var cancelUrl = string.Format("{0}{1}/{2}?key={3}", _config.FullMivolinIntegrationServerUrl, transactionType,
                            request.Transaction.ID, _config.TerminalKey);
            try
            {
                _webRequestHelper.DeleteWebRequest(cancelUrl);
            }
            catch(WebRequestException webRequestException)
            {
                // A failed DELETE is turned into a thrown MivolinException rather than an error
                // response, so callers must catch it. Success() is returned only when the server
                // accepted the cancel.
                throw new MivolinException(LookupError(webRequestException));
            }

            return Success();
        }

        /// <summary>
        /// Every cancel-specific status is marked Retry, so the caller may resend the cancel.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error> GetRequestSpecificErrors(WebRequestException webRequestException)
        {
            return new System.Collections.Generic.Dictionary<System.Net.HttpStatusCode, Error>
                       {
                           {System.Net.HttpStatusCode.BadRequest, new Error("Can't send cancel", ErrorSeverity.Retry)},
                           {System.Net.HttpStatusCode.Conflict, new Error("Transaction can't be cancelled", ErrorSeverity.Retry)},
                           {System.Net.HttpStatusCode.Gone, new Error("Transaction couldn't be cancelled, Transaction invalid", ErrorSeverity.Retry)},
                       };
        }
    }
}
