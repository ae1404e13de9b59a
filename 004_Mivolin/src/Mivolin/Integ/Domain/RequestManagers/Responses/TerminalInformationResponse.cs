/*
 * Terminal details reply with the name, merchant ID and terminal ID, all set once at construction.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class TerminalInformationResponse : Response
    {
        private readonly string _merchantID;
        private readonly string _terminalID;
        private readonly string _terminalName;

        /// <summary>
        /// Parameter order is terminal name, then merchant ID, then terminal ID, which differs from
        /// the order the fields are declared in.
        /// </summary>
        public TerminalInformationResponse(string terminalName, string merchantID, string terminalID)
        {
            _terminalName = terminalName;
            _terminalID = terminalID;
            _merchantID = merchantID;
        }

        public string TerminalName
        {
            get { return _terminalName; }
        }

        public string MerchantID
        {
            get { return _merchantID; }
        }

        public string TerminalID
        {
            get { return _terminalID; }
        }
    }
}
