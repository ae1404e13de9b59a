/*
 * Every public method routes through Send, passing a request-building delegate, method, body,
 * content type, headers and timeout. Send applies what it is given, writes a UTF-8 body, and wraps
 * a 200 reply in HttpResponse, which reads the whole body at once. Timeouts come in three kinds:
 * the factory's own (null), 120 seconds for long posts, and infinite for the no-timeout calls.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Mivolin.Common.Network;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.Utilities.LogUpload;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Sends the adapter's HTTP requests, each built by the request factory, which refuses anything
    /// but HTTPS on the vendor's domain. Only a 200 reply comes back; any other status, and any
    /// network failure, is thrown as a WebRequestException.
    /// </summary>
    public class WebRequestHelper : IWebRequestHelper
    {
        private const string FORM_CONTENT_TYPE = "application/x-www-form-urlencoded";
        /// <summary>
        /// 120000 milliseconds is two minutes, applied both to waiting for the response and to
        /// reading or writing the stream.
        /// </summary>
        private const int LONG_TIMEOUT = 120000;

        private readonly IRequestFactory _requestFactory;
        private readonly ILogUploadRequestFactory _logUploadRequestFactory;

        public WebRequestHelper(IRequestFactory requestFactory, ILogUploadRequestFactory logUploadRequestFactory)
        {
            _requestFactory = requestFactory;
            _logUploadRequestFactory = logUploadRequestFactory;
        }

        public IHttpResponse PostWebRequest(string uri, string parameters)
        {
            // No timeout is passed, so whatever the factory set applies.
            return Send(() => _requestFactory.BasicRequest(uri), HTTP.POST, parameters, FORM_CONTENT_TYPE, null, null);
        }

        public IHttpResponse PostWebRequestLongTimeout(string uri, string parameters, NameValueCollection headers)
        {
            return PostWebRequestLongTimeout(uri, parameters, headers, FORM_CONTENT_TYPE);
        }

        public IHttpResponse PostWebRequestLongTimeout(string uri, string parameters, NameValueCollection headers, string contentType)
        {
            return Send(() => _requestFactory.BasicRequest(uri), HTTP.POST, parameters, contentType, headers, LONG_TIMEOUT);
        }

        public IHttpResponse GetWebRequest(string uri)
        {
            return Send(() => _requestFactory.BasicRequest(uri), "GET", null, null, null, null);
        }

        public IHttpResponse GetWebRequestNoTimeout(string uri)
        {
            // Uses the factory's XML request builder rather than the basic one, with no time
            // limit.
            return Send(() => _requestFactory.BasicXMLRequest(uri), "GET", null, null, null, Timeout.Infinite);
        }

        public IHttpResponse DeleteWebRequest(string uri)
        {
            return Send(() => _requestFactory.BasicRequest(uri), HTTP.DELETE, null, null, null, null);
        }

        public IHttpResponse PostFileWebRequest(string uri, FileInfo filename)
        {
            // The upload factory has already written and closed the multipart body, so Send only
            // sends the request and reads the reply.
            return Send(() => _logUploadRequestFactory.CreateRequest(uri, filename), null, null, null, null, null);
        }

        public IHttpResponse PostWebRequestNoTimeout(string uri, string parameters)
        {
            return Send(() => _requestFactory.BasicRequest(uri), HTTP.POST, parameters, FORM_CONTENT_TYPE, null, Timeout.Infinite);
        }

        /// <summary>
        /// A null method leaves the request as the factory built it, body included.
        /// </summary>
        private static IHttpResponse Send(Func<HttpWebRequest> createRequest, string method, string body, string contentType,
                                          NameValueCollection headers, int? timeout)
        {
            try
            {
                var request = createRequest();
                // Both timeouts are set together, so a stalled body transfer is bounded like the
                // wait for the response.
                if (timeout.HasValue)
                {
                    request.Timeout = timeout.Value;
                    request.ReadWriteTimeout = timeout.Value;
                }
                // Headers are added before the body is written, because HttpWebRequest does not
                // allow header changes once the request stream has been taken.
                if (headers != null)
                    request.Headers.Add(headers);
                if (method != null)
                {
                    request.Method = method;
                    // A null body sets no content type or length, as for GET and DELETE.
                    if (body != null)
                    {
                        var bytes = Encoding.UTF8.GetBytes(body);
                        request.ContentType = contentType;
                        request.ContentLength = bytes.Length;
                        using (var stream = request.GetRequestStream())
                            stream.Write(bytes, 0, bytes.Length);
                    }
                }
                var response = (HttpWebResponse)request.GetResponse();
                // GetResponse already throws WebException for 4xx and 5xx replies; this check also
                // fails any other non-200 status, such as 201 or 204.
                if (response.StatusCode != HttpStatusCode.OK)
                    throw new WebRequestException(response, response.StatusCode);
                return new HttpResponse(response);
            }
            catch (WebRequestException)
            {
                // Lets the exception for a non-200 status thrown above pass on unchanged.
                throw;
            }
            catch (WebException webException)
            {
                // Connection failures and error statuses, which HttpWebRequest throws as
                // WebException, are wrapped so callers catch one exception type.
                throw new WebRequestException(webException);
            }
        }

        /// <summary>
        /// Reads the whole body when it is built, so the connection is released at once.
        /// </summary>
        private class HttpResponse : IHttpResponse
        {
            private readonly HttpStatusCode _statusCode;
            private readonly string _text;

            public HttpResponse(HttpWebResponse response)
            {
                _statusCode = response.StatusCode;
                // The response is disposed once the body is read, which releases the connection
                // even if the caller never asks for the body.
                using (response)
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    _text = reader.ReadToEnd();
            }

            public HttpStatusCode StatusCode
            {
                get { return _statusCode; }
            }

            public System.Xml.XmlDocument GetResponseXml()
            {
                // A null XmlResolver stops LoadXml from fetching any external DTD or entity that
                // the reply names.
                var document = new System.Xml.XmlDocument { XmlResolver = null };
                // The text is parsed on every call, so a body that is not XML throws only when XML
                // is asked for.
                document.LoadXml(_text);
                return document;
            }

            public string GetResponseText()
            {
                return _text;
            }
        }
    }
}
