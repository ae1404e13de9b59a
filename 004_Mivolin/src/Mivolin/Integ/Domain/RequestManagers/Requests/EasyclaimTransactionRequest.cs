/*
 * Represents a Medicare Easyclaim transaction: a claim type, a payload and a rights-assigned flag,
 * optionally with merchant and terminal IDs. The claim type string is mapped to a StartRequestType
 * and, together with the other fields, encoded into the query-string parameters.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class EasyclaimTransactionRequest : TransactionRequest
    {
        /// <summary>
        /// These are the recognised claim-type strings; the match in TransactionType is exact and
        /// case-sensitive.
        /// </summary>
        public const string BULK_BILL = "bulkbill";
        public const string FULLY_PAID = "fullypaid";
        public const string PART_PAID = "partpaid";
        private readonly string _claimType;
        private readonly string _payload;
        private readonly bool _rightsAssigned;

        /// <summary>
        /// Without merchant and terminal IDs, MerchantInformationSupplied on the base class stays
        /// false.
        /// </summary>
        public EasyclaimTransactionRequest(string claimType, string payload, bool rightsAssigned, POSInformation posInformation)
        {
            _claimType = claimType;
            _payload = payload;
            _rightsAssigned = rightsAssigned;
            _posInformation = posInformation;
        }

        public EasyclaimTransactionRequest(string claimType, string merchantID, string terminalID, string payload, bool rightsAssigned, POSInformation posInformation)
        {
            _claimType = claimType;
            _merchantID = merchantID;
            _terminalID = terminalID;
            _payload = payload;
            _rightsAssigned = rightsAssigned;
            _posInformation = posInformation;
        }

        public override StartRequestType TransactionType
        {
            get
            {
                switch (_claimType)
                {
                    case BULK_BILL: return StartRequestType.BulkBill;
                    case FULLY_PAID: return StartRequestType.FullyPaid;
                    case PART_PAID: return StartRequestType.PartPaid;
                }
                // Any unrecognised or null claim type is reported as BulkBill, while
                // RequestParameters still sends the original string.
                return StartRequestType.BulkBill;
            }
        }

        public override string Description
        {
            get { return "Medicare Easyclaim"; }
        }
        public override string CustomMessage
        {
            get { return "Medicare Easyclaim request started"; }
        }

        public override string LogMessagePiece()
        {
            // bool.ToString gives True or False, so ToLower produces true or false.
            return string.Format("Rights Assigned: {0}", _rightsAssigned.ToString().ToLower());
        }

        public override string RequestParameters
        {
            get
            {
                // Only the payload is URL-escaped; for example, type partpaid, rights assigned and
                // payload "a b" give type=partpaid&rightsAssigned=true&payload=a%20b. A null
                // payload makes EscapeDataString throw.
                return string.Format("type={0}&rightsAssigned={1}&payload={2}", _claimType, _rightsAssigned.ToString().ToLower(), System.Uri.EscapeDataString(_payload));
            }
        }
    }
}
