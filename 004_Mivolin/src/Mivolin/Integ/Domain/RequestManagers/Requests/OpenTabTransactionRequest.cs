/*
 * Represents opening a tab with a spending limit. It reports the OpenTab type and builds a query
 * string with the limit, the integrated-receipt flag and a fixed request for extra data on
 * completion. The constructors differ in whether merchant and terminal IDs, or an explicit
 * transaction ID, are supplied.
 */
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.Utilities;
using System;
using Mivolin.Integ.Common.Settings;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class OpenTabTransactionRequest : TransactionRequest
    {
        #region Instance variables
        private long _tabLimit;
        #endregion
        #region Constructor/Destructors
        public OpenTabTransactionRequest(string mid, string tid, long tabLimit, POSInformation posInformation)
        {
            _tabLimit = tabLimit;
			_merchantID = mid;
            _terminalID = tid;
            _posInformation = posInformation;
        }

        /// <summary>
        /// Leaves the merchant and terminal IDs unset, so MerchantInformationSupplied is false.
        /// </summary>
        public OpenTabTransactionRequest(long tabLimit, POSInformation posInformation)
        {
            _tabLimit = tabLimit;
            _posInformation = posInformation;
        }

        public OpenTabTransactionRequest(long tabLimit, POSInformation posInformation, string transactionId)
            : this(tabLimit, posInformation)
        {
            // Replaces the ID that the TransactionRequest constructor generated; this runs after
            // this(...) has finished.
            _transaction.ID = transactionId;
        }
        #endregion
        #region TransactionRequest interface
        public override StartRequestType TransactionType
        {
            get { return StartRequestType.OpenTab; }
        }

        public override string RequestParameters
        {
            // For example, a limit of 5000 with IntegratedReceipt true gives
            // type=openTab&tabLimit=5000&integratedReceipt=true&returnExtraDataOnCompletion=true,
            // with the limit sent as its raw number.
            get { return String.Format("type=openTab&tabLimit={0}&integratedReceipt={1}&returnExtraDataOnCompletion=true", _tabLimit, IntegratedReceipt.ToString().ToLower()); }
        }

        public override string Description
        {
            get { return "Open Tab"; }
        }

        public override string CustomMessage
        {
            get { return String.Format("Open tab started - Tab limit: {0}", _tabLimit.ToDollars()); }
        }
        #endregion
        #region Properties
        public long TabLimit
        {
            get { return _tabLimit; }
            set { _tabLimit = value; }
        }
        #endregion

        public override string LogMessagePiece()
        {
            return String.Format("Tab Limit: {0}", _tabLimit);
        }
    }
}
