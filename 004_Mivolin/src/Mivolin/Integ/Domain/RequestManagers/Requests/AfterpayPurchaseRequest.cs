/*
 * Represents an Afterpay purchase as a request whose payload is a nested body object, and ToString
 * turns the whole request into JSON with Newtonsoft.Json. The constructor passes the merchant and
 * terminal IDs to Request and puts the remaining arguments into the body.
 */
using Mivolin.Integ.Common.Settings;
using Newtonsoft.Json;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class AfterpayPurchaseRequest : Request
    {
        private readonly string _integrationKey;
        private readonly AfterpayPurchaseRequestBody _body;
        
        public AfterpayPurchaseRequest(string merchantId, string terminalId, string requestId, string merchantReference, string preApprovalCode, long amountInCents) : base(merchantId, terminalId)
        {
            // The body is built once here and cannot change afterwards, because its fields are
            // readonly and its properties have only getters.
            _body = new AfterpayPurchaseRequestBody(requestId, merchantReference, preApprovalCode, amountInCents);
        }

        public AfterpayPurchaseRequestBody Body
        {
            get { return _body; }
        }

        /// <summary>
        /// The property names are lower camel case, so serialization writes them as requestId,
        /// merchantReference, preApprovalCode and amountInCents without any renaming attribute.
        /// </summary>
        public class AfterpayPurchaseRequestBody
        {
            private readonly string _requestId;
            private readonly string _merchantReference;
            private readonly string _preApprovalCode;
            private readonly long _amountInCents;

            public string requestId
            {
                get { return _requestId; }
            }
            public string merchantReference
            {
                get { return _merchantReference; }
            }
            public string preApprovalCode
            {
                get { return _preApprovalCode; }
            }
            /// <summary>
            /// The amount is a whole number of cents held as a long; for example, 12.50 is 1250.
            /// </summary>
            public long amountInCents
            {
                get { return _amountInCents; }
            }
            public AfterpayPurchaseRequestBody(string requestId, string merchantReference, string preApprovalCode, long amountInCents)
            {
                _requestId = requestId;
                _merchantReference = merchantReference;
                _preApprovalCode = preApprovalCode;
                _amountInCents = amountInCents;
            }
        }

        public override string ToString()
        {
            // Serializes the public properties of this object, including Body and the properties
            // inherited from Request, so the body fields appear nested under a Body key.
            return JsonConvert.SerializeObject(this);
        }
    }
}
