/*
 * Describes a purchase or refund to start on the terminal and renders it three ways: as a query
 * string for the request, as a display message and as a log fragment. Instances can be made only
 * through the nested fluent builders. Each builder owns one request object from the moment it is
 * constructed; every setter writes to that object and returns the builder's own derived type for
 * chaining, and Build hands back that same object. PurchaseBuilder starts the type as Purchase and
 * can change it and add cash-out and extra data. RefundBuilder sets the type to Refund.
 */
using Mivolin.Common.Utility;
using System.Collections.Generic;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class StandardTransactionRequest : TransactionRequest
    {
        /// <summary>
        /// Stays 0 unless set, so a refund made by RefundBuilder carries no cash-out.
        /// </summary>
        private long _cashOutAmount = 0;
        private long _transactionAmount;
        private StartRequestType _transactionType;
        private Dictionary<string,string> _additionalData;

        private StandardTransactionRequest()
        {
        }

        /// <summary>
        /// Reads and writes the ID on the inherited transaction object; this class has no field of
        /// its own for it.
        /// </summary>
        public string TransactionId
        {
            get { return _transaction.ID; }
            set { _transaction.ID = value; }
        }

        public override StartRequestType TransactionType
        {
            get {return _transactionType; }
        }

        public StartRequestType StartRequestType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }

        /// <summary>
        /// Each read builds a new MidTid, so changing the returned object does not change this
        /// request.
        /// </summary>
        public MidTid MidTid
        {
            get { return new MidTid(_merchantID, _terminalID); }
            set { _merchantID = value.Mid; _terminalID = value.Tid; }
        }

        public long TransactionAmount
        {
            get { return _transactionAmount; }
            set { _transactionAmount = value; }
        }

        public long CashOutAmount
        {
            get { return _cashOutAmount; }
            set { _cashOutAmount = value; }
        }

        public POSInformation PosInformation
        {
            get { return _posInformation; }
            set { _posInformation = value; }
        }

        /// <summary>
        /// Example: a Purchase of 1000 with cash-out 0 and IntegratedReceipt true gives
        /// type=purchase&amp;integratedReceipt=true&amp;returnTipDataOnCompletion=true&amp;returnExtraDataOnCompletion=true&amp;purchaseAmount=1000&amp;cashoutAmount=0.
        /// A Refund of 500 ends with refundAmount=500 instead.
        /// </summary>
        public override string RequestParameters
        {
            get
            {
                // Lowercases only the first letter of the enum name, so PurchaseWithCardToken
                // becomes purchaseWithCardToken.
                string transactionType = _transactionType.ToString()[0].ToString().ToLower() + _transactionType.ToString().Substring(1);
                string parameters = string.Format("type={0}&integratedReceipt={1}&returnTipDataOnCompletion=true&returnExtraDataOnCompletion=true&",transactionType,IntegratedReceipt.ToString().ToLower());
                // Both purchase kinds send a purchase amount and a cash-out amount. Every other
                // type is sent as a refund amount.
                if(_transactionType == StartRequestType.Purchase || _transactionType == StartRequestType.PurchaseWithCardToken)
                    parameters+= string.Format("purchaseAmount={0}&cashoutAmount={1}", TransactionAmount, CashOutAmount);
                else
                    parameters+= string.Format("refundAmount={0}", TransactionAmount);
                // Extra pairs are appended as &key=value in the dictionary's enumeration order,
                // with keys and values written as given.
                if (null != _additionalData)
                {
                    foreach (KeyValuePair<string,string>  additional in _additionalData)
                    {
                        parameters += string.Format("&{0}={1}",additional.Key, additional.Value);
                    }
                }
                return parameters;
            }
        }

        public override string Description
        {
            get { return _transactionType.ToString(); }
        }

        public override string CustomMessage
        {
            get
            {
                if (_transactionType == StartRequestType.Purchase || _transactionType == StartRequestType.PurchaseWithCardToken)
                    return string.Format("Purchase started - Amount: {0}, Cashout: {1}", Format.ToDollars(TransactionAmount), Format.ToDollars(CashOutAmount));

                return string.Format("Refund started - Amount: {0}", Format.ToDollars(TransactionAmount));
            }
        }

        /// <summary>
        /// Only a plain Purchase adds the cash-out figure; PurchaseWithCardToken logs just the
        /// amount.
        /// </summary>
        public override string LogMessagePiece()
        {
            string msgPiece = string.Format("Amount: {0}", TransactionAmount);
            if (_transactionType == StartRequestType.Purchase)
                msgPiece += string.Format(", Cashout: {0}", CashOutAmount);
            return msgPiece;
        }

        #region Builders

        /// <summary>
        /// Generic over its own subclass so that setters defined here return the most derived
        /// builder. Calls can then chain across base-class and subclass setters.
        /// </summary>
        public abstract class Builder<T> where T : Builder<T>
        {
            protected T Me
            { get { return (T)this; } }

            public T SetMidTid(MidTid midTid)
            {
                StandardTransactionRequest.MidTid = midTid;
                return Me;
            }

            public T SetTransactionAmount(long transactionAmount)
            {
                StandardTransactionRequest.TransactionAmount = transactionAmount;
                return Me;
            }

            public T SetTransactionId(string transactionId)
            {
                StandardTransactionRequest.TransactionId = transactionId;
                return Me;
            }

            public T SetPosInformation(POSInformation posInformation)
            {
                StandardTransactionRequest.POSInformation = posInformation;
                return Me;
            }

            /// <summary>
            /// Returns the builder's single instance. Setters called after Build change the object
            /// already returned, and a second Build returns that same object.
            /// </summary>
            public StandardTransactionRequest Build()
            {
                Validate();
                return StandardTransactionRequest;
            }

            /// <summary>
            /// Field initializers run before any constructor body, so subclass constructors such as
            /// PurchaseBuilder's can already set the type.
            /// </summary>
            protected readonly StandardTransactionRequest StandardTransactionRequest = new StandardTransactionRequest();

            protected Builder()
            {
            }

            protected void Validate()
            {
                long temp = StandardTransactionRequest.TransactionAmount;
            }
        }

        public abstract class Builder : Builder<Builder>
        {
            protected Builder()
            {
            }
        }

        /// <summary>
        /// Starts as Purchase. SetStartRequestType can replace it with any type, such as
        /// PurchaseWithCardToken.
        /// </summary>
        public class PurchaseBuilder<T> : Builder<T> where T : PurchaseBuilder<T>
        {
            public PurchaseBuilder()
            {
                StandardTransactionRequest.StartRequestType = StartRequestType.Purchase;
            }

            public T SetStartRequestType(StartRequestType startRequestType)
            {
                StandardTransactionRequest.StartRequestType = startRequestType;
                return Me;
            }

            public T SetCashoutAmount(long cashout)
            {
                StandardTransactionRequest.CashOutAmount = cashout;
                return Me;
            }

            /// <summary>
            /// Keeps a reference to the caller's dictionary, so later changes to it show up in
            /// RequestParameters.
            /// </summary>
            public T SetAdditionalData(Dictionary<string,string> additionalData)
            {
                StandardTransactionRequest._additionalData = additionalData;
                return Me;
            }
        }

        public class PurchaseBuilder : PurchaseBuilder<PurchaseBuilder>
        {
            public PurchaseBuilder()
            {
            }
        }

        /// <summary>
        /// Offers no cash-out or extra-data setters, so a refund sends only its amount in
        /// RequestParameters.
        /// </summary>
        public class RefundBuilder<T> : Builder<T> where T : RefundBuilder<T>
        {
            public RefundBuilder()
            {
                StandardTransactionRequest.StartRequestType = StartRequestType.Refund;
            }
        }

        public class RefundBuilder : RefundBuilder<RefundBuilder>
        {
            public RefundBuilder()
            {
            }
        }
        #endregion
    }
}
