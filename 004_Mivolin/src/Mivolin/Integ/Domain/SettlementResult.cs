/*
 * Represents the outcome of a settlement for one merchant and terminal, exposed to COM through
 * ISettlementResult. One constructor records a business day, a result and a message; the other
 * records only an Error. ErrorOccurred tells callers which kind they hold, and each Get method
 * returns the same value as its property.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [ComVisible(true)]
    [Guid("8C7BE683-38F6-403E-8B15-B4560681E176")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SettlementResult : ISettlementResult
    {
        private readonly string _currentTerminalBusinessDay;
        private readonly string _result;
        private readonly string _message;
        private readonly Error _error;
        private readonly string _terminalID;
        private readonly string _merchantID;

        public SettlementResult(string currentTerminalBusinessDay, string result, string message, string merchantID,
            string terminalID)
        {
            _currentTerminalBusinessDay = currentTerminalBusinessDay;
            _result = result;
            _message = message;
            _merchantID = merchantID;
            _terminalID = terminalID;
        }

        /// <summary>
        /// Business day, result and message stay null here, since those fields have no initial
        /// values.
        /// </summary>
        public SettlementResult(Error error, string merchantID, string terminalID)
        {
            _error = error;
            _merchantID = merchantID;
            _terminalID = terminalID;
        }

        public string CurrentTerminalBusinessDay
        {
            get { return _currentTerminalBusinessDay; }
        }

        public string GetCurrentTerminalBusinessDay()
        {
            return _currentTerminalBusinessDay;
        }

        public string Result
        {
            get { return _result; }
        }

        public string GetResult()
        {
            return _result;
        }

        public string Message
        {
            get { return _message; }
        }

        public string GetMessage()
        {
            return _message;
        }

        public Error Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Returns the same object as the Error property, typed as IError rather than the concrete
        /// Error.
        /// </summary>
        public IError GetError()
        {
            return _error;
        }

        /// <summary>
        /// True only for an instance built with the Error constructor and a non-null error; the
        /// success constructor leaves the error null.
        /// </summary>
        public bool ErrorOccurred()
        {
            return (_error != null);
        }

        public string TerminalID
        {
            get { return _terminalID; }
        }

        public string GetTerminalID()
        {
            return _terminalID;
        }

        public string MerchantID
        {
            get { return _merchantID; }
        }

        public string GetMerchantID()
        {
            return _merchantID;
        }
    }
}
