/*
 * Defines three exception types. The first carries an Error object and exposes it read-only. The
 * second is that same exception with a fixed message about missing MID, TID and Terminal Key
 * settings. The third is a WebException subclass that records the web exception status, the HTTP
 * status and the response. It can be built from a response with a status, from an existing
 * WebException, or from a web or HTTP status alone.
 */
using System;
using System.Net;

namespace Mivolin.Integ.Domain
{
    public class MivolinException : Exception
    {
        private readonly Error _error;
        protected string _message;

        public MivolinException(Error error)
        {
            _error = error;
        }

        public Error Error
        {
            get { return _error; }
        }
    }

    public class MivolinConfigurationNotSetException : MivolinException
    {
        public MivolinConfigurationNotSetException() : base(new Error("The MID, TID and Terminal Key are not configured. Please run the Configuration process."))
        {
        }
    }

    public class WebRequestException : WebException
    {
        /// <summary>
        /// Stays at the enum default, value 0, whenever the chosen constructor does not supply an
        /// HTTP status.
        /// </summary>
        private readonly HttpStatusCode _httpStatus;
        private readonly WebExceptionStatus _webExceptionStatus;
        private readonly WebResponse _response;
        
        /// <summary>
        /// Treats a response with an explicit status as a protocol error, so callers testing
        /// GetWebExceptionStatus see ProtocolError.
        /// </summary>
        public WebRequestException(WebResponse response, HttpStatusCode httpStatus)
        {
            _response = response;
            _httpStatus = httpStatus;
            _webExceptionStatus = WebExceptionStatus.ProtocolError;
        }

        /// <summary>
        /// Copies status and response from a caught WebException. The HTTP status is read only when
        /// the response's runtime type is exactly HttpWebResponse; a subclass or a null response
        /// leaves it at 0.
        /// </summary>
        public WebRequestException(WebException e)
        {
            _webExceptionStatus = e.Status;
            _response = e.Response;

            if (e.Response != null && e.Response.GetType() == typeof(HttpWebResponse))
                _httpStatus = ((HttpWebResponse)e.Response).StatusCode;
        }

        public WebRequestException(WebExceptionStatus webExceptionStatus)
        {
            _webExceptionStatus = webExceptionStatus;
        }

        /// <summary>
        /// Used when only an HTTP code is known: Response stays null and the status is forced to
        /// ProtocolError.
        /// </summary>
        public WebRequestException(HttpStatusCode httpStatusCode)
        {
            _httpStatus = httpStatusCode;
            _webExceptionStatus = WebExceptionStatus.ProtocolError;
        }

        public WebResponse Response
        {
            get { return _response; }
        }

        public WebExceptionStatus GetWebExceptionStatus()
        {
            return _webExceptionStatus;
        }

        public HttpStatusCode GetHttpExceptionStatus()
        {
            return _httpStatus;
        }
    }
}
