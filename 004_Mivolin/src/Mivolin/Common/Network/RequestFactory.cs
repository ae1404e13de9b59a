/*
 * Builds HTTP requests only after refusing any address that is not HTTPS on the vendor domain.
 * Both refusals throw WebException with SecureChannelFailure status before a request object
 * exists.
 */
using System;
using System.Net;
using Mivolin.Common.Utility;

namespace Mivolin.Common.Network
{
    public class RequestFactory : IRequestFactory
    {
        public HttpWebRequest BasicXMLRequest(string url)
        {
            var request = CreateRequest(url);
            request.Accept = "text/xml";
            return request;
        }

        public HttpWebRequest BasicRequest(string url)
        {
            var request = CreateRequest(url);
            request.Accept = "*/*";
            // ReadWriteTimeout limits each read or write on the response stream and Timeout limits
            // GetResponse; both are 30,000 ms.
            request.ReadWriteTimeout = 30000; //30 secs
            request.Timeout = 30000;
            return request;
        }

        private HttpWebRequest CreateRequest(string url)
        {
            var uri = new Uri(url);
            CheckForHTTPS(uri);
            CheckForMivolinDomain(uri);

            var request = (HttpWebRequest) WebRequest.Create(uri);
            request.UserAgent = "MivolinTerminalAdapter/" + MivolinVersion.VersionNumber();
            request.KeepAlive = true;
            return request;
        }


        private void CheckForMivolinDomain(Uri uri)
        {
            // The host must equal the bare domain or end with a dot followed by it, so any
            // subdomain passes, while a host that only shares the trailing letters with no dot
            // before them fails.
            if (!uri.Host.EndsWith(".mivolin.com") && !uri.Host.Equals("mivolin.com"))
                throw new WebException("Request must use mivolin.com domain", WebExceptionStatus.SecureChannelFailure);
        }

        private void CheckForHTTPS(Uri uri)
        {
            if (!uri.Scheme.Equals("https"))
                throw new WebException("Request must use HTTPS", WebExceptionStatus.SecureChannelFailure);
        }
    }
}
