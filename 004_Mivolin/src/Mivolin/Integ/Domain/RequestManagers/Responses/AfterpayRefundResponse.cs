/*
 * Refund reply carrying the receipt, reference number and extra data. When built through the Error
 * constructor it is a failure, and all three fields stay null.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class AfterpayRefundResponse : Response
    {
        private string _receipt;
        private string _referenceNumber;
        private string _extraData;

        /// <summary>
        /// The parameterless constructor and public setters let JSON deserialization fill the
        /// fields by name. ErrorOccurred stays false unless an error is given.
        /// </summary>
        public AfterpayRefundResponse() {}

        public AfterpayRefundResponse(string receipt, string referenceNumber, string extraData)
        {
            _receipt = receipt;
            _referenceNumber = referenceNumber;
            _extraData = extraData;
        }

        public AfterpayRefundResponse(Error error) : base(error) {}

        public string Receipt
        {
            get { return _receipt; }
            set { _receipt = value; }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { _referenceNumber = value; }
        }

        public string ExtraData
        {
            get { return _extraData; }
            set { _extraData = value; }
        }
    }
}
