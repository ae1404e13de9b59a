/*
 * Represents a Healthpoint claim or cancel transaction. Instances are made only through the nested
 * fluent builders, because the constructor is private. A ClaimBuilder or CancelBuilder creates one
 * request object and sets its start type in its own constructor. It then lets the caller fill in
 * the merchant and terminal IDs, the payload, the provider information, the claim details and, for
 * cancels, a reference tag, and Build returns that same object after Validate checks the required
 * parts. RequestParameters reads those parts to build the query string.
 */
using System;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class HealthpointTransactionRequest : TransactionRequest
    {
        #region Private Members
        private StartRequestType _startRequestType;
        private ServiceProviderInformation _serviceProviderInformation;
        private ClaimDetails _claimDetails;
        private string _payload;
        private string _refTag;
        #endregion

        #region Constructors

        /// <summary>
        /// Private so that instances come only from the nested builders, which can call it because
        /// they are nested types.
        /// </summary>
        private HealthpointTransactionRequest()
        {
        }
        #endregion
        #region Properties

        public override StartRequestType TransactionType
        {
            get
            {
                return StartRequestType;
            }
        }

        public override string RequestParameters
        {
            get
            {
                // For example, provider P1, service type S, 2 items and a total of 5000 give
                // providerId=P1&serviceType=S&claimItemsCount=2&totalClaimAmount=5000, and the
                // payload part is appended after that.
                const string FORMAT = "providerId={0}&serviceType={1}&claimItemsCount={2}&totalClaimAmount={3}";

                var ret = string.Format(FORMAT, ServiceProviderInformation.ProviderId, ServiceProviderInformation.ServiceType,
                    ClaimDetails.ClaimItemsCount, ClaimDetails.TotalClaimAmount);

                // Only the payload is escaped; the provider and claim values are inserted as they
                // are.
                ret += string.Format("&xmlClaimItems={0}", System.Uri.EscapeDataString(Payload));
                
                // Only cancels send the reference tag; a claim never sends it, even if one was
                // set.
                if (TransactionType == StartRequestType.HealthpointCancel)
                {
                    ret += string.Format("&refTag={0}", RefTag);
                }

                return ret;
            }
        }

        public override string Description
        {
            get { return "Healthpoint"; }
        }

        public override string CustomMessage
        {
            get { return "Healthpoint request started"; }
        }

        public override string LogMessagePiece()
        {
            return string.Format("Claim items count: {0}, Total claim amount: {1}", ClaimDetails.ClaimItemsCount, ClaimDetails.TotalClaimAmount);
        }

        public StartRequestType StartRequestType
        {
            get { return _startRequestType; }
            set { _startRequestType = value; }
        }
        public MidTid MidTid
        {
            // Builds a new MidTid on each read, so changing the returned object does not change
            // this request's IDs.
            get { return new MidTid(_merchantID, _terminalID); }
            set
            {
                _merchantID = value.Mid;
                _terminalID = value.Tid;
            }
        }
        public ServiceProviderInformation ServiceProviderInformation
        {
            get { return _serviceProviderInformation; }
            set { _serviceProviderInformation = value; }
        }
        public ClaimDetails ClaimDetails
        {
            get { return _claimDetails; }
            set { _claimDetails = value; }
        }
        public string Payload
        {
            get { return _payload; }
            set { _payload = value; }
        }
        public string RefTag
        {
            get { return _refTag; }
            set { _refTag = value; }
        }
        #endregion
        #region Builders
        /// <summary>
        /// Generic over the concrete builder type T, so each setter returns T and a chain of calls
        /// keeps access to subclass methods such as SetRefTag.
        /// </summary>
        public abstract class Builder<T> where T : Builder<T>
        {
            #region Construction
            protected Builder() { }
            /// <summary>
            /// Each builder holds one request instance, and Build returns that same instance.
            /// Building twice, or calling setters after Build, changes the request that was already
            /// handed out.
            /// </summary>
            protected readonly HealthpointTransactionRequest HealthpointTransactionRequest = new HealthpointTransactionRequest();
            #endregion

            #region Methods

            public T SetMidTid(MidTid midTid)
            {
                HealthpointTransactionRequest.MidTid = midTid;
                return Me;
            }
            public T SetPayload(string payload)
            {
                HealthpointTransactionRequest.Payload = payload;
                return Me;
            }
            public T SetServiceProviderInformation(ServiceProviderInformation serviceProviderInformation)
            {
                HealthpointTransactionRequest.ServiceProviderInformation = serviceProviderInformation;
                return Me;
            }
            public T SetClaimDetails(ClaimDetails claimDetails)
            {
                HealthpointTransactionRequest.ClaimDetails = claimDetails;
                return Me;
            }
            /// <summary>
            /// Throws ArgumentException from Validate when a required part is missing, and then
            /// returns no request.
            /// </summary>
            public HealthpointTransactionRequest Build()
            {
                Validate();
                return HealthpointTransactionRequest;
            }

            protected virtual void Validate()
            {
                // MidTid is not checked, so a request built without it has null merchant and
                // terminal IDs.
                if (HealthpointTransactionRequest.ServiceProviderInformation == null
                    || HealthpointTransactionRequest.ClaimDetails == null
                    || HealthpointTransactionRequest.Payload == null)
                    throw new ArgumentException("Object HealthpointTransactionRequest was not instantiated correctly.");
            }

            protected T Me
            {
                // The cast holds when T is the builder's own concrete type, which the constraint
                // and the non-generic subclasses arrange.
                get { return (T)this; }
            }
            #endregion
        }
        public abstract class Builder : Builder<Builder> { }

        public class ClaimBuilder<T> : Builder<T> where T : ClaimBuilder<T>
        {
            public ClaimBuilder()
            {
                // The type is set at construction, so every claim builder produces a
                // HealthpointClaim request.
                HealthpointTransactionRequest.StartRequestType = StartRequestType.HealthpointClaim;
            }
        }
        /// <summary>
        /// Used as new
        /// ClaimBuilder().SetMidTid(...).SetPayload(...).SetServiceProviderInformation(...).SetClaimDetails(...).Build().
        /// </summary>
        public class ClaimBuilder : ClaimBuilder<ClaimBuilder> { }

        public class CancelBuilder<T> : Builder<T> where T : CancelBuilder<T>
        {
            public CancelBuilder()
            {
                HealthpointTransactionRequest.StartRequestType = StartRequestType.HealthpointCancel;
            }

            public T SetRefTag(string refTag)
            {
                HealthpointTransactionRequest.RefTag = refTag;
                return Me;
            }
            protected override void Validate()
            {
                // The reference tag is checked before the common parts, so a cancel that lacks
                // both gets the cancel-specific message.
                if (HealthpointTransactionRequest.RefTag == null)
                    throw new ArgumentException("Object HealthpointTransactionRequest (Cancel) was not instantiated correctly.");
                base.Validate();
            }
        }
        public class CancelBuilder : CancelBuilder<CancelBuilder> { }
        #endregion
    }
}
