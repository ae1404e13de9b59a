using System.Net;
using Mivolin.Integ.Domain.Printing;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Starts a transaction on the terminal: the request's parameters and the terminal key go as a
    /// form, its POS and platform details as headers. The transaction is remembered in the
    /// configuration so that ContinueLastTransaction can pick it up again.
    /// </summary>
    public class StartTransactionRequestManager : RequestManager, IStartTransactionRequestManager
    {
        public StartTransactionRequestManager(IMivolinConfigurationProvider config, IWebRequestHelper webRequestHelper) : base(config, webRequestHelper)
        {
        }

        public override MivolinRequestType RequestType
        {
            get { return MivolinRequestType.StartTransaction; }
        }

        public bool IsPrintingOnTerminalSetInConfig()
        {
            return _config.PrinterType == TransactionPrinter.TERMINAL;
        }

        public override Response ProcessRequest(Request request)
        {
            var transactionRequest = (TransactionRequest)request;

            // The updates, cancels and answers that follow use the configuration's MID and TID, so
            // a request for another terminal points them there; empty IDs fall back to the defaults.
            _config.MerchantID = request.MerchantID;
            _config.TerminalID = request.TerminalID;

            var transactionType = "transactions";
            if (request is EasyclaimTransactionRequest)
                transactionType = "easyclaim";
            else if (request is HealthpointTransactionRequest)
                transactionType = "healthpoint/claims";

            var startUrl = string.Format("{0}{1}/{2}", _config.FullMivolinIntegrationServerUrl, transactionType, request.Transaction.ID);
            var parameters = string.Format("key={0}&{1}", _config.TerminalKey, transactionRequest.RequestParameters);

            SaveLastTransaction(transactionRequest);
            try
            {
                var httpResponse = _webRequestHelper.PostWebRequestLongTimeout(startUrl, parameters, transactionRequest.ExtraHeaders);
                var transaction = XmlResponseTransformer.TransformXmlToTransaction(httpResponse.GetResponseXml());
                return new StartTransactionResponse(transactionRequest, transaction);
            }
            catch (WebRequestException webRequestException)
            {
                var error = LookupError(webRequestException);
                _config.LastTransactionError = error.ErrorMessage;
                throw new MivolinException(error);
            }
        }

        /// <summary>
        /// Amounts are kept in cents; the cash-out is only read back for a purchase.
        /// </summary>
        private void SaveLastTransaction(TransactionRequest transactionRequest)
        {
            long amount = 0, cashout = 0;
            var standardRequest = transactionRequest as StandardTransactionRequest;
            var openTabRequest = transactionRequest as OpenTabTransactionRequest;
            if (standardRequest != null)
            {
                amount = standardRequest.TransactionAmount;
                cashout = standardRequest.CashOutAmount;
            }
            else if (openTabRequest != null)
                amount = openTabRequest.TabLimit;

            _config.LastTransactionID = transactionRequest.Transaction.ID;
            _config.LastTransactionType = transactionRequest.TransactionType.ToString();
            _config.LastTransactionAmount = amount.ToString();
            _config.LastTransactionCashoutAmount = cashout.ToString();
            _config.LastTransactionError = string.Empty;
        }

        /// <summary>
        /// The start presenter only acts on AskRetry, Warning and Fatal errors, so a failure to
        /// connect asks whether to try again.
        /// </summary>
        protected override Error GetErrorForNetworkException(WebExceptionStatus webExceptionStatus)
        {
            return new Error("Could not connect to Mivolin.", webExceptionStatus, ErrorSeverity.AskRetry);
        }

        public override void LogStartingRequest(Request request)
        {
            var transactionRequest = (TransactionRequest)request;
            _logger.InfoFormat("{0} Sending {1} request - {2}", MidTidTransactionForLog(request.Transaction.ID), transactionRequest.Description, transactionRequest.LogMessagePiece());
        }
    }
}
