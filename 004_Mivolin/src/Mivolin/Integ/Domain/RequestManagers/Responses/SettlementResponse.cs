/*
 * Settlement reply with the terminal's current business day, a result and a message, all set once
 * at construction. The error constructor leaves all three null, so check ErrorOccurred before
 * reading them.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class SettlementResponse : Response
    {
        private readonly string _currentTerminalBusinessDay;
        private readonly string _result;
        private readonly string _message;

        public SettlementResponse(string currentTerminalBusinessDay, string result, string message)
        {
            _currentTerminalBusinessDay = currentTerminalBusinessDay;
            _result = result;
            _message = message;
        }

        public SettlementResponse(Error error) : base(error)
        {
        }

        public string CurrentTerminalBusinessDay
        {
            get { return _currentTerminalBusinessDay; }
        }

        public string Result
        {
            get { return _result; }
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
