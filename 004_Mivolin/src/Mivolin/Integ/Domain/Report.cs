/*
 * Represents a report result for one merchant and terminal: either its text or an Error, plus a
 * yyyyMMdd string and a name. The constructor used decides ErrorOccurred, and Status turns that
 * into a readable line. Each Get method returns the same value as its property.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [ComVisible(true)]
    [Guid("5FAE8AB9-5DC5-4389-BEB9-E1232B4FD4A6")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Report : IReport
    {
        private readonly Error _error;
        /// <summary>
        /// Stored exactly as passed; nothing here parses or checks the date format.
        /// </summary>
        private readonly string _yyyyMMdd;
        private string _name;
        private readonly string _merchantID;
        private readonly string _terminalID;
        /// <summary>
        /// Stays empty when the Error constructor is used, so Text is not null on that path.
        /// </summary>
        private readonly string _text = string.Empty;

        public Report(string text, string yyyyMMdd, string name, string merchantID, string terminalID)
        {
            _text = text;
            _yyyyMMdd = yyyyMMdd;
            _name = name;
            _merchantID = merchantID;
            _terminalID = terminalID;
        }

        public Report(Error error, string yyyyMMdd, string name, string merchantID, string terminalID)
        {
            _error = error;
            _yyyyMMdd = yyyyMMdd;
            _name = name;
            _merchantID = merchantID;
            _terminalID = terminalID;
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

        public Error Error
        {
            get { return _error; }
        }

        public Error GetError()
        {
            return _error;
        }

        public string Text
        {
            get { return _text; }
        }

        public string GetText()
        {
            return _text;
        }

        public string Status
        {
            // Uses the Error's formatted message: an Error "Timed out" with HttpStatusCode 404
            // gives "Error (Timed out (404).)", and a report built from text gives "Successful".
            get { return ErrorOccurred() ? string.Format("Error ({0})", Error.ErrorMessage) : "Successful"; }
        }

        public string GetStatus()
        {
            return Status;
        }

        public string yyyyMMdd
        {
            get { return _yyyyMMdd; }
        }

        public string GetyyyyMMdd()
        {
            return _yyyyMMdd;
        }

        public string Name
        {
            get { return _name; }
        }

        public string GetName()
        {
            return _name;
        }

        /// <summary>
        /// True only when the report was built with the Error constructor and a non-null error.
        /// </summary>
        public bool ErrorOccurred()
        {
            return (_error != null);
        }
    }
}
