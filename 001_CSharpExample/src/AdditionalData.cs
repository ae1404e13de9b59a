/*
 * Holds the options sent with a purchase: a surcharge flag, a card-token request flag and a card
 * token string. The simulator sets only the surcharge flag, then serializes the object to JSON for
 * the adapter.
 */
namespace CSharpExample
{
    /// <summary>
    /// Represents the additional data available for a purchase transaction.
    /// </summary>
    public class AdditionalData
    {
        private bool _enableSurcharge;
        private bool _requestCardToken; 
        private string _cardToken;

        public bool enableSurcharge
        {
            get { return _enableSurcharge; }
            set { _enableSurcharge = value; }
        }

        public bool requestCardToken
        {
            get { return _requestCardToken; }
            set { _requestCardToken = value; }
        }

        public string cardToken
        {
            get { return _cardToken; }
            set { _cardToken = value; }
        }
    }
}
