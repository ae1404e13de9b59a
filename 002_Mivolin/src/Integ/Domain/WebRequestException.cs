using System.Net;

namespace Mivolin.Integ.Domain {
    /// <summary>
    /// Zero in either status field means that status was not supplied.
    /// </summary>
    public class WebRequestException : WebException {
        readonly HttpStatusCode _httpStatus = 0;
        readonly WebExceptionStatus _webExceptionStatus = 0;
        readonly WebResponse _response;

        public WebRequestException(WebResponse response, HttpStatusCode httpStatus) {
            _response = response;
            _httpStatus = httpStatus;
            _webExceptionStatus = WebExceptionStatus.ProtocolError;
        }

        /// <summary>
        /// Takes the HTTP status only when the response is an HttpWebResponse. Otherwise it stays
        /// 0.
        /// </summary>
        public WebRequestException(WebException e) {
            _webExceptionStatus = e.Status;
            _response = e.Response;
            if (e.Response != null && e.Response.GetType() == typeof(HttpWebResponse))
                _httpStatus = ((HttpWebResponse)e.Response).StatusCode;
        }

        public WebRequestException(WebExceptionStatus webExceptionStatus) {
            _webExceptionStatus = webExceptionStatus;
        }

        /// <summary>
        /// An HTTP status alone implies a ProtocolError.
        /// </summary>
        public WebRequestException(HttpStatusCode httpStatusCode) {
            _httpStatus = httpStatusCode;
            _webExceptionStatus = WebExceptionStatus.ProtocolError;
        }

        public WebResponse Response {
            get { return _response; }
        }

        public WebExceptionStatus GetWebExceptionStatus() {
            return _webExceptionStatus;
        }

        public HttpStatusCode GetHttpExceptionStatus() {
            return _httpStatus;
        }
    }
}
