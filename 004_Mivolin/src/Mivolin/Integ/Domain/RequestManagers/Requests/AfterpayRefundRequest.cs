/*
 * Represents an Afterpay refund as a request with a nested body, and ToString serializes the whole
 * request to JSON with Newtonsoft.Json. The constructor sends the merchant and terminal IDs to
 * Request and puts the other arguments into the body.
 */
using Mivolin.Integ.Common.Settings;
using Newtonsoft.Json;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class AfterpayRefundRequest : Request
    {
        private readonly string _integrationKey;
        private readonly AfterpayRefundRequestBody _body;
        
        public AfterpayRefundRequest(string merchantId, string terminalId, string requestId, string merchantReference, string orderId, long amountInCents) : base(merchantId, terminalId)
        {
            // The body is created once and cannot change afterwards, because its fields are
            // readonly and its properties have only getters.
            _body = new AfterpayRefundRequestBody(requestId, merchantReference, orderId, amountInCents);
        }

        public AfterpayRefundRequestBody Body
        {
            get { return _body; }
        }

        /// <summary>
        /// A refund body carries an order ID where the purchase body carries a pre-approval code;
        /// otherwise the two bodies have the same shape and lower camel case names.
        /// </summary>
        public class AfterpayRefundRequestBody
        {
            private readonly string _requestId;
            private readonly string _merchantReference;
            private readonly string _orderId;
            private readonly long _amountInCents;

            public string requestId
            {
                get { return _requestId; }
            }
            public string merchantReference
            {
                get { return _merchantReference; }
            }
            public string orderId
            {
                get { return _orderId; }
            }
            /// <summary>
            /// The amount is in whole cents as a long; for example, 5.00 is 500.
            /// </summary>
            public long amountInCents
            {
                get { return _amountInCents; }
            }
            public AfterpayRefundRequestBody(string requestId, string merchantReference, string orderId, long amountInCents)
            {
                _requestId = requestId;
                _merchantReference = merchantReference;
                _orderId = orderId;
                _amountInCents = amountInCents;
            }
        }

        public override string ToString()
        {
            // Serializes the public properties, including Body and the properties inherited from
            // Request, so the refund fields appear nested under a Body key.
            return JsonConvert.SerializeObject(this);
        }
    }
}
