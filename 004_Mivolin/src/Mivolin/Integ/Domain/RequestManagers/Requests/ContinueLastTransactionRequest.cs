/*
 * Represents resuming the last transaction. It sends no parameters of its own and takes its type,
 * description and message from values the caller sets after construction. The constructor takes
 * only POS information, so StartTransactionType, LastTransactionAmount and
 * LastTransactionCashOutAmount must be set before CustomMessage is read. Until then the type is
 * the enum's default value and both amounts are 0.
 */
using System;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class ContinueLastTransactionRequest : TransactionRequest
    {
        public ContinueLastTransactionRequest(POSInformation posInformation)
        {
            _posInformation = posInformation;
        }

        #region Transaction Request Implementation
        public override StartRequestType TransactionType
        {
            // TransactionType and StartTransactionType share one field, so setting
            // StartTransactionType changes what the base-class property reports.
            get { return lastRequestType; }
        }

        public StartRequestType StartTransactionType
        {
            get { return lastRequestType; }
            set { lastRequestType = value; }
        }

        private string lastTransactionId;
        private StartRequestType lastRequestType;
        private long lastTransactionAmount;
        private long lastTransactionCashOutAmount;

        public long LastTransactionAmount
        {
            get { return lastTransactionAmount; }
            set { lastTransactionAmount = value; }
        }

        public override string RequestParameters
        {
            get
            {
                // An empty parameter string: this request carries no query parameters.
                return "";
            }
        }

        public override string Description
        {
            get { return lastRequestType.ToString(); }
        }

        public override string CustomMessage
        {
            get
            {
                // An error recorded in LastTransactionError takes precedence over the
                // type-specific messages.
                if (LastTransactionError != null)
                {
                    return string.Format("Error continuing last transaction: {0}", LastTransactionError.ErrorMessage);
                }

                switch (lastRequestType)
                {
                    case StartRequestType.Purchase:
                        return String.Format("Continuing last Purchase transaction - Amount: {0}, Cashout: {1}", lastTransactionAmount.ToDollars(), lastTransactionCashOutAmount.ToDollars());
                    case StartRequestType.Refund:
                        return String.Format("Continuing last Refund transaction - Amount: {0}", lastTransactionAmount.ToDollars());
                    case StartRequestType.OpenTab:
                        return String.Format("Continuing last OpenTab transaction - Tab limit: {0}", lastTransactionAmount.ToDollars());
                    // Types other than Purchase, Refund and OpenTab, such as the claim types, fall
                    // through to this message.
                    default:
                        return "Unknown request started";
                }
            }
        }

        public long LastTransactionCashOutAmount
        {
            get { return lastTransactionCashOutAmount; }
            set { lastTransactionCashOutAmount = value; }
        } 
        #endregion
        
        public override string LogMessagePiece()
        {
            // The log piece is the same text as the user message, including the error case.
            return CustomMessage;
        }
    }
}
