/*
 * Holds the public transaction operations shared by terminal adapters and turns each one into a
 * TransactionRequest for the subclass to run. Every purchase, refund, tab and
 * continue-last-transaction call builds a request with the current _posInformation and passes it
 * to the abstract InitiateTransaction. The caller gets that result back as whether the request was
 * accepted. Services come from the IoC container, which the constructor initialises; configuration
 * is resolved again on each use, while the logger is resolved once and kept. Gift card calls never
 * build a request and report an error through RaiseErrorOccurred instead.
 */
using Castle.MicroKernel;
using Mivolin.Common.Network;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.UI;

namespace Mivolin.Integ
{
    public abstract class TerminalAdapterBase
    {
        /// <summary>
        /// The subclass reads and writes this flag to refuse overlapping requests.
        /// </summary>
        protected bool _transactionInProgress;
        /// <summary>
        /// Copied into each request when that request is built, so it must be set before a call for
        /// the call to carry it. It stays null until a constructor or SetPOSInformation supplies
        /// it.
        /// </summary>
        protected POSInformation _posInformation;
        private IAPILog _logger;
        public abstract event ReceiptReturnedEventHandler ReceiptReturned;
        public abstract event TransactionCompletedEventHandler TransactionCompleted;
        public abstract event ErrorOccuredEventHandler ErrorOccured;

        protected abstract void RaiseErrorOccurred(Error error);
        protected abstract bool InitiateTransaction(TransactionRequest transactionRequest);

        /// <summary>
        /// Not cached: each use below resolves the provider again from the container.
        /// </summary>
        private IMivolinConfigurationProvider Config
        {
            get { return IoC.Resolve<IMivolinConfigurationProvider>(); }
        }

        /// <summary>
        /// One factory per adapter, used by the additional-data purchase calls to turn the caller's
        /// string into keyed data.
        /// </summary>
        protected AdditionalDataFactory _additionalDataFactory = new AdditionalDataFactory();

        protected TerminalAdapterBase()
        {
            // Runs for every new adapter, so the container is ready before SetPOSInformation or
            // any transaction call.
            InitialiseContainer();
        }

        public void SetPOSInformation(object posInformationObj)
        {
            // A POSInformation is stored as given. Any other IPOSInformation is copied into a new
            // POSInformation through its four getters. Any other value, null included, matches
            // neither test and leaves the current information unchanged.
            if (posInformationObj is POSInformation)
            {
                _posInformation = posInformationObj as POSInformation;
            }
            else if (posInformationObj is IPOSInformation)
            {
                var info = posInformationObj as IPOSInformation;
                _posInformation = new POSInformation(info.GetProductVendor(), info.GetProductName(), info.GetProductVersion(), info.GetSiteReference());
            }
        }

        protected IAPILog Logger
        {
            get
            {
                // Resolved on first use and kept for the adapter's lifetime, unlike Config.
                if (_logger == null) _logger = IoC.Resolve<IAPILog>();
                return _logger;
            }
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <returns></returns>
        public bool ContinueLastTransaction()
        {
            // The request always goes on to InitiateTransaction. Problems found while reading the
            // saved details travel inside the request as LastTransactionError rather than making
            // this call return false.
            TransactionRequest transactionRequest = new ContinueLastTransactionRequest(_posInformation);
            // A non-empty saved error takes precedence, and the saved transaction details are then
            // not read at all.
            if (!Config.LastTransactionError.Equals(string.Empty))
            {
                transactionRequest.LastTransactionError = new Error(Config.LastTransactionError, false);
            }
            else
            {
                PopulateLastTransactionDetailFromConfig(transactionRequest);
            }
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Fills the request from the saved configuration in a fixed order: request type, saved ID,
        /// transaction type, amount, then cashout for purchases. The first failure sets
        /// LastTransactionError and returns. Fields parsed before it stay set, and later ones keep
        /// their defaults.
        /// </summary>
        private void PopulateLastTransactionDetailFromConfig(TransactionRequest transactionRequest)
        {
            var continueLastTransaction = transactionRequest as ContinueLastTransactionRequest;
            if (continueLastTransaction == null)
            {
                transactionRequest.LastTransactionError = new Error("Invalid ContinueLastTransaction supplied, transaction cannot continue.", false);
                return;
            }

            // Only the presence of the saved ID is checked; the ID itself is not copied onto the
            // request here.
            if (Config.LastTransactionID.Equals(string.Empty))
            {
                transactionRequest.LastTransactionError = new Error("Last TransactionId not found. There might not have been a transaction processed previously with the required terminal version.", false);
                return;
            }
            try
            {
                // Enum.Parse accepts a member name or a numeric string, so a saved value of
                // "Refund" gives StartRequestType.Refund. An empty or unknown name throws and is
                // reported as an unknown type.
                continueLastTransaction.StartTransactionType = (StartRequestType)System.Enum.Parse(typeof(StartRequestType), Config.LastTransactionType);
            }
            catch (System.Exception e)
            {
                transactionRequest.LastTransactionError = new Error("Unable to determine last transaction type. Registry might be corrupted.", false);
                return;
            }
           
            try
            {
                // Int64.Parse needs a plain integer string: "1250" gives 1250. A value such as
                // "12.50", an empty value or a number beyond the long range throws and ends the
                // fill here.
                continueLastTransaction.LastTransactionAmount = System.Int64.Parse(Config.LastTransactionAmount);
            }
            catch (System.Exception e)
            {
                transactionRequest.LastTransactionError = new Error("Unable to determine last transaction amount. Registry might be corrupted.", false);
                return;
            }

            // Tested against the request's TransactionType, not the StartTransactionType parsed
            // above; the saved cashout is read only when TransactionType is Purchase.
            if(continueLastTransaction.TransactionType == StartRequestType.Purchase) {
                try
                {
                    continueLastTransaction.LastTransactionCashOutAmount = System.Int64.Parse(Config.LastTransactionCashoutAmount);
                }
                catch (System.Exception e)
                {                    
                    transactionRequest.LastTransactionError = new Error("Unable to determine last purchase cashout amount. Registry might be corrupted.", false);
                    return;
                }
            }

        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="amountInCents"></param>
        /// <param name="cashOutInCents"></param>
        /// <returns></returns>
        public bool Purchase(int amountInCents, int cashOutInCents)
        {
            // The request is built once, with the POS information current at this moment. The
            // chain sets only amount, cashout and POS data, and passes no transaction ID or
            // MID/TID.
            TransactionRequest transactionRequest = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(amountInCents).SetCashoutAmount(cashOutInCents).SetPosInformation(_posInformation).Build();
            return InitiateTransaction(transactionRequest);
        }
        
        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="amountInCents"></param>
        /// <param name="cashOutInCents"></param>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public bool Purchase(int amountInCents, int cashOutInCents, string transactionId)
        {
            // Same as the plain purchase, with a caller-supplied transaction ID added to the
            // builder chain.
            TransactionRequest transactionRequest = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(amountInCents).SetCashoutAmount(cashOutInCents).SetPosInformation(_posInformation).SetTransactionId(transactionId).Build();
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="tid"></param>
        /// <param name="amountInCents"></param>
        /// <param name="cashOutInCents"></param>
        /// <returns></returns>
        public bool PurchaseMidTid(string mid, string tid, int amountInCents, int cashOutInCents)
        {
            // mid and tid are paired into one MidTid before they reach the builder.
            TransactionRequest transactionRequest = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(amountInCents).SetCashoutAmount(cashOutInCents).SetPosInformation(_posInformation).SetMidTid(new MidTid(mid, tid)).Build();
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="amountInCents"></param>
        /// <returns></returns>
        public bool Refund(int amountInCents)
        {
            // Refunds set no cashout; the chain carries only the amount and the POS information.
            TransactionRequest transactionRequest = new StandardTransactionRequest.RefundBuilder().SetTransactionAmount(amountInCents).SetPosInformation(_posInformation).Build();
            return InitiateTransaction(transactionRequest);
        }
        
        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="amountInCents"></param>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public bool Refund(int amountInCents, string transactionId)
        {   
            TransactionRequest transactionRequest = new StandardTransactionRequest.RefundBuilder().SetTransactionAmount(amountInCents).SetPosInformation(_posInformation).SetTransactionId(transactionId).Build();
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="tid"></param>
        /// <param name="amountInCents"></param>
        /// <returns></returns>
        public bool RefundMidTid(string mid, string tid, int amountInCents)
        {
            TransactionRequest transactionRequest = new StandardTransactionRequest.RefundBuilder().SetTransactionAmount(amountInCents).SetPosInformation(_posInformation).SetMidTid(new MidTid(mid, tid)).Build();
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="tabLimitInCents"></param>
        /// <returns></returns>
        public bool OpenTab(int tabLimitInCents)
        {
            // Tabs construct OpenTabTransactionRequest directly rather than through a builder,
            // passing the limit in cents along with the POS information.
            TransactionRequest transactionRequest = new OpenTabTransactionRequest(tabLimitInCents, _posInformation);
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="tabLimitInCents"></param>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public bool OpenTab(int tabLimitInCents, string transactionId)
        {
            TransactionRequest transactionRequest = new OpenTabTransactionRequest(tabLimitInCents, _posInformation, transactionId);
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// Returns true if the transaction request is valid
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="tid"></param>
        /// <param name="tabLimitInCents"></param>
        /// <returns></returns>
        public bool OpenTabMidTid(string mid, string tid, int tabLimitInCents)
        {
            TransactionRequest transactionRequest = new OpenTabTransactionRequest(mid, tid, tabLimitInCents, _posInformation);
            return InitiateTransaction(transactionRequest);
        }

        /// <summary>
        /// The amount is ignored; the call always fails through InitiateIssueGiftCard.
        /// </summary>
        public bool IssueGiftCard(int amountInCents)
        {
            return InitiateIssueGiftCard();
        }

        /// <summary>
        /// mid, tid and amount are all ignored, as in IssueGiftCard.
        /// </summary>
        public bool IssueGiftCardMidTid(string mid, string tid, int amountInCents)
        {
            return InitiateIssueGiftCard();
        }

        public string VersionNumberMajor()
        {
            // Each version call returns one component of MivolinVersion.VersionNumber() as a
            // decimal string; for example, a Minor of 3 gives "3".
            return MivolinVersion.VersionNumber().Major.ToString();
        }

        public string VersionNumberMinor()
        {
            return MivolinVersion.VersionNumber().Minor.ToString();
        }

        public string VersionNumberPatch()
        {
            return MivolinVersion.VersionNumber().Patch.ToString();
        }

        private bool InitiateIssueGiftCard()
        {
            // The error goes through the subclass's RaiseErrorOccurred. In TerminalAdapter that
            // logs it, raises ErrorOccured and clears _transactionInProgress, even while another
            // transaction is running.
            RaiseErrorOccurred(new Error("Issue Gift Card is not implemented at the moment.", false));
            return false;
        }

        protected static void InitialiseContainer()
        {
            // Runs ContainerBuilder.Build on every call. Build hands back the current container
            // only when it has a parent; otherwise a new container is created and passed to
            // IoC.Initialise.
            IoC.Initialise(new ContainerBuilder().Build());
        }

        public bool PurchaseAdditionalData(int amountInCents, int cashOutInCents, string additionalData)
        {
            // The factory turns the caller's string into keyed data. That data is attached to the
            // request and also checked for a cardToken entry.
            var addData = _additionalDataFactory.GetAdditionalData(additionalData);
            var builder = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(amountInCents).SetCashoutAmount(cashOutInCents).SetPosInformation(_posInformation).SetAdditionalData(addData);

            // A cardToken key switches the start type to PurchaseWithCardToken; only the presence
            // of the key matters here, not its value.
            if (addData.ContainsKey("cardToken"))
            {
                builder.SetStartRequestType(StartRequestType.PurchaseWithCardToken);
            }
            
            TransactionRequest transactionRequest = builder.Build();

            return InitiateTransaction(transactionRequest);
        }

        public bool PurchaseTransactionIdAdditionalData(int amountInCents, int cashOutInCents, string transactionId, string additionalData)
        {
            var addData = _additionalDataFactory.GetAdditionalData(additionalData);
            // Same as PurchaseAdditionalData, with the caller's transaction ID added.
            var builder = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(amountInCents).SetCashoutAmount(cashOutInCents).SetPosInformation(_posInformation).SetTransactionId(transactionId).SetAdditionalData(addData);
            
            if (addData.ContainsKey("cardToken"))
            {
                builder.SetStartRequestType(StartRequestType.PurchaseWithCardToken);
            }
            
            TransactionRequest transactionRequest = builder.Build();

            return InitiateTransaction(transactionRequest);
        }

        public bool PurchaseMidTidAdditionalData(string merchantID, string terminalID, int amountInCents, int cashOutInCents, string additionalData)
        {
            var addData = _additionalDataFactory.GetAdditionalData(additionalData);
            // Same as PurchaseAdditionalData, with merchantID and terminalID paired into a MidTid.
            var builder = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(amountInCents).SetCashoutAmount(cashOutInCents).SetPosInformation(_posInformation).SetMidTid(new MidTid(merchantID, terminalID)).SetAdditionalData(addData);

            if (addData.ContainsKey("cardToken"))
            {
                builder.SetStartRequestType(StartRequestType.PurchaseWithCardToken);
            }
            
            TransactionRequest transactionRequest = builder.Build();

            return InitiateTransaction(transactionRequest);

        }
    }
}
