/*
 * Describes one failure: a message plus an optional HTTP status or WebExceptionStatus, a severity,
 * a transaction ID and whether a transaction had started. Each constructor sets the message and
 * one combination of the other fields, and the rest keep their defaults. ErrorMessage appends the
 * code that StatusCode picks, and the Get and Is methods return the same values as the properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;

namespace Mivolin.Integ.Domain
{
    
    [ComVisible(true)]
    [Guid("E9B6B590-891D-41ce-8267-0C9CEAC28EA4")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Error : IError
    {
        private string _errorMessage;   
        /// <summary>
        /// Set only by the constructors that take an ErrorSeverity; the others leave the enum's
        /// default value.
        /// </summary>
        private readonly ErrorSeverity _severity;
        private HttpStatusCode _httpStatusCode;
        private String _transactionID;
        private WebExceptionStatus _webExceptionStatusCode;
        /// <summary>
        /// Starts true, so only the (message, transactionStarted) constructor or the setter can
        /// record that no transaction started.
        /// </summary>
        private bool _transactionStarted = true;

        public Error(string errorMessage, bool transactionStarted)
        {
            _errorMessage = errorMessage;
            _transactionStarted = transactionStarted;
        }

        public Error(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        public Error(string errorMessage, HttpStatusCode httpStatusCode)
        {
            _errorMessage = errorMessage;
            _httpStatusCode = httpStatusCode;
        }

        public Error(string errorMessage, WebExceptionStatus webExceptionStatusCode)
        {
            _errorMessage = errorMessage;
            _webExceptionStatusCode = webExceptionStatusCode;
        }

        public Error(string errorMessage, WebExceptionStatus webExceptionStatus, ErrorSeverity severity)
        {
            _errorMessage = errorMessage;
            _webExceptionStatusCode = webExceptionStatus;
            _severity = severity;
        }

        public Error(string errorMessage, HttpStatusCode httpStatusCode, ErrorSeverity severity)
        {
            _errorMessage = errorMessage;
            _httpStatusCode = httpStatusCode;
            _severity = severity;
        }

        public Error(string errorMessage, ErrorSeverity severity)
        {
            _errorMessage = errorMessage;
            _severity = severity;
        }

        public string ErrorMessage
        {
            // Adds the status code when there is one: message "Timed out" with HttpStatusCode 404
            // gives "Timed out (404).", and with no code the message comes back unchanged.
            get { return string.IsNullOrEmpty(StatusCode) ? _errorMessage : string.Format("{0} ({1}).", _errorMessage, StatusCode); }
        }

        public HttpStatusCode HttpStatusCode
        {
            get { return _httpStatusCode; }
            set { _httpStatusCode = value; }
        }

        public bool TransactionStarted
        {
            get { return _transactionStarted; }
            set { _transactionStarted = value; }
        }

        public WebExceptionStatus WebExceptionStatusCode
        { 
            get { return _webExceptionStatusCode; }
            set { _webExceptionStatusCode = value; }
        }

        public ErrorSeverity Severity
        {
            get { return _severity; }
        }

        public string StatusCode
        {
            get
            {
                // A zero HTTP code means none was set, and WebExceptionStatus.Success is the
                // enum's zero default. So the web status name is used only when no HTTP code
                // exists and the web status was set to something else. A nonzero HTTP code wins
                // over any web status and is shown as its number.
                if ((int) HttpStatusCode == 0 && WebExceptionStatusCode != WebExceptionStatus.Success)
                    return WebExceptionStatusCode.ToString();
                else if (HttpStatusCode != 0)
                    return ((int) HttpStatusCode).ToString();
                else
                    return string.Empty;
            }
        } 

        public string TransactionID
        {
            get { return _transactionID; }
            set { _transactionID = value; }
        }

        public string GetErrorMessage()
        {
            return ErrorMessage;
        }

        public bool IsTransactionStarted()
        {
            return TransactionStarted;
        }

        public string GetTransactionID()
        {
            return TransactionID;
        }
    }
}
