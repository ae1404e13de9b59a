using System.Net;
using System.Runtime.InteropServices;

using Mivolin.Integ.Domain;

namespace Mivolin.Integ.Domain {

    /// <summary>
    /// Exposed to COM through the IError dispatch interface only; the GUID must stay fixed for
    /// existing COM clients.
    /// </summary>
    [Guid("E9B6B590-891D-41ce-8267-0C9CEAC28EA4"), ComVisible(true), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class Error : IError {
        string _errorMessage;
        readonly ErrorSeverity _severity;
        HttpStatusCode _httpStatusCode;
        string _transactionID;
        /// <summary>
        /// True unless the two-argument constructor passes false.
        /// </summary>
        bool _transactionStarted = true;
        WebExceptionStatus _webExceptionStatusCode;

        public Error(string errorMessage, bool transactionStarted) {
            _errorMessage = errorMessage;
            _transactionStarted = transactionStarted;
        }

        public Error(string errorMessage) {
            _errorMessage = errorMessage;
        }

        public Error(string errorMessage, HttpStatusCode httpStatusCode) {
            _errorMessage = errorMessage;
            _httpStatusCode = httpStatusCode;
        }

        public Error(string errorMessage, WebExceptionStatus webExceptionStatusCode) {
            _errorMessage = errorMessage;
            _webExceptionStatusCode = webExceptionStatusCode;
        }

        public Error(string errorMessage, WebExceptionStatus webExceptionStatus, ErrorSeverity severity) {
            _errorMessage = errorMessage;
            _webExceptionStatusCode = webExceptionStatus;
            _severity = severity;
        }

        public Error(string errorMessage, HttpStatusCode httpStatusCode, ErrorSeverity severity) {
            _errorMessage = errorMessage;
            _httpStatusCode = httpStatusCode;
            _severity = severity;
        }

        public Error(string errorMessage, ErrorSeverity severity) {
            _errorMessage = errorMessage;
            _severity = severity;
        }

        /// <summary>
        /// Appends the status in brackets when one exists, for example "Timeout (404)." Note the
        /// trailing full stop, which the plain message lacks.
        /// </summary>
        public string ErrorMessage {
            get {
                if (string.IsNullOrEmpty(StatusCode))
                    return _errorMessage;

                else
                    return string.Format("{0} ({1}).", _errorMessage, StatusCode);
            }
        }

        public HttpStatusCode HttpStatusCode {
            get { return _httpStatusCode; }
            set { _httpStatusCode = value; }
        }

        public bool TransactionStarted {
            get { return _transactionStarted; }
            set { _transactionStarted = value; }
        }

        public WebExceptionStatus WebExceptionStatusCode {
            get { return _webExceptionStatusCode; }
            set { _webExceptionStatusCode = value; }
        }

        public ErrorSeverity Severity {
            get { return _severity; }
        }

        /// <summary>
        /// An HTTP status takes precedence. The WebExceptionStatus name is used only when no HTTP
        /// status is set and the status is not Success. Returns empty when neither applies.
        /// </summary>
        public string StatusCode {
            get {
                if (HttpStatusCode == (HttpStatusCode)0 && WebExceptionStatusCode != WebExceptionStatus.Success)
                    return WebExceptionStatusCode.ToString();

                if (HttpStatusCode != (HttpStatusCode)0)
                    return ((int)HttpStatusCode).ToString();

                return string.Empty;
            }
        }

        public string TransactionID {
            get { return _transactionID; }
            set { _transactionID = value; }
        }

        #region IError Members

        public string GetErrorMessage() {
            return ErrorMessage;
        }

        public bool IsTransactionStarted() {
            return TransactionStarted;
        }

        public string GetTransactionID() {
            return TransactionID;
        }

        #endregion
    }
}
