/*
 * Hands a transformed Request to the terminal adapter and relays the adapter's events to its own
 * listeners. SendRequest first re-hooks the adapter events, then passes the POS information and
 * picks the adapter call for the request type and the data supplied. A false result from the
 * adapter is logged and turned into a RequestException. Receipts, completed transactions and
 * errors reach callers through the three events, which TTAManager re-raises unchanged.
 */
using System;
using log4net;
using Mivolin.Common.Utility;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public class TTAManager : ITTAManager
    {
        /// <summary>
        /// Injected by the container; every call and event subscription goes through this one
        /// adapter.
        /// </summary>
        private readonly ITerminalAdapter _terminalAdapter;

        public TTAManager(ITerminalAdapter terminalAdapter)
        {
            _terminalAdapter = terminalAdapter;
        }

        /// <summary>
        /// Starts as NullLogger, so logging calls work before a Logger is set, or if none ever is.
        /// </summary>
        private ILog _logger = NullLogger.Instance;
        public ILog Logger { set { _logger = value; } }

        
        public void SendRequest(Request request)
        {
            bool success = false;

            // Hooked before any adapter call, so the handlers are in place before the adapter
            // starts the transaction.
            HookUpTerminalEvents();

            // Called for every request with whatever POSInformation the transformer left; that is
            // unset when vendor, name or version was blank.
            _terminalAdapter.SetPOSInformation(request.POSInformation);

            // Any type other than Purchase or Refund, such as ContinueLastTransaction, makes no
            // adapter call here. Success stays false, and the exception below is thrown.
            if (request.RequestType.Equals(RequestType.Purchase))
            {
                success = PurchaseRequest(request);
            }
            else if (request.RequestType.Equals(RequestType.Refund))
            {
                success = RefundRequest(request);
            }

            if (success)
                _logger.InfoFormat("FileWatcher: Request accepted by the TTA");
            else
            {
                _logger.InfoFormat("FileWatcher: Request not accepted by the TTA, returned false");
                // The exception carries a fixed message; the adapter's reason is only in its own
                // logs.
                throw new RequestException("The Request could not be completed - please see the Mivolin Terminal Adapter logs and consult Mivolin support if necessary");
            }
        }

        private bool PurchaseRequest(Request request)
        {
            bool success;

            // Merchant and terminal IDs take precedence over additional data; when both are
            // supplied, AdditionalData is not sent.
            if (request.MerchantInformationSupplied())
            {
                _logger.InfoFormat("FileWatcher: Calling TTA PurchaseMidTid - Mid: {0}, Tid: {1}, PurchaseAmount: {2}, CashoutAmount: {3}", request.MerchantID, request.TerminalID, request.PurchaseAmount, request.CashoutAmount);
                success = _terminalAdapter.PurchaseMidTid(request.MerchantID, request.TerminalID, request.PurchaseAmount, request.CashoutAmount);
            }
            else if (request.AdditionalDataSupplied())
            {
                _logger.InfoFormat("FileWatcher: Calling TTA PurchaseWithAdditionalData - PurchaseAmount: {0}, CashoutAmount: {1}, AdditionalData: {2}", request.PurchaseAmount, request.CashoutAmount, request.AdditionalData);
                success = _terminalAdapter.PurchaseAdditionalData(request.PurchaseAmount, request.CashoutAmount, request.AdditionalData);
            }
            else
            {
                _logger.InfoFormat("FileWatcher: Calling TTA Purchase - PurchaseAmount: {0}, CashoutAmount: {1}", request.PurchaseAmount, request.CashoutAmount);
                success = _terminalAdapter.Purchase(request.PurchaseAmount, request.CashoutAmount);
            }

            return success;
        }

        /// <summary>
        /// Refunds have no additional-data variant; only merchant information changes which call is
        /// made.
        /// </summary>
        private bool RefundRequest(Request request)
        {
            bool success;

            if (request.MerchantInformationSupplied())
            {
                _logger.InfoFormat("FileWatcher: Calling TTA RefundMidTid - Mid: {0}, Tid: {1}, RefundAmount: {2}", request.MerchantID, request.TerminalID, request.RefundAmount);
                success = _terminalAdapter.RefundMidTid(request.MerchantID, request.TerminalID, request.RefundAmount);
            }
            else
            {
                _logger.InfoFormat("FileWatcher: Calling TTA Refund - RefundAmount: {0}", request.RefundAmount);
                success = _terminalAdapter.Refund(request.RefundAmount);
            }

            return success;
        }

        /// <summary>
        /// Removing each handler before adding it keeps a single subscription from this method,
        /// however many times SendRequest runs. Removing a handler that is not attached does
        /// nothing.
        /// </summary>
        public void HookUpTerminalEvents()
        {
            _terminalAdapter.ReceiptReturned -= FireReceiptReturned;
            _terminalAdapter.ReceiptReturned += FireReceiptReturned;

            _terminalAdapter.ErrorOccured -= FireErrorOccurred;
            _terminalAdapter.ErrorOccured += FireErrorOccurred;

            _terminalAdapter.TransactionCompleted -= FireTransactionCompleted;
            _terminalAdapter.TransactionCompleted += FireTransactionCompleted;
        }

        /// <summary>
        /// Each Fire method forwards the adapter's event only when something is subscribed, so a
        /// null delegate is never invoked.
        /// </summary>
        private void FireTransactionCompleted(Transaction transaction)
        {
            if(TransactionCompleted != null)
                TransactionCompleted(transaction);
        }

        private void FireErrorOccurred(Error error)
        {
            if(ErrorOccurred != null)
                ErrorOccurred(error);
        }

        private void FireReceiptReturned(Receipt receipt)
        {
            if(ReceiptReturned != null)
                ReceiptReturned(receipt);
        }

        public event ReceiptReturnedEventHandler ReceiptReturned;
        public event TransactionCompletedEventHandler TransactionCompleted;
        public event ErrorOccurredEventHandler ErrorOccurred;
    }
}
