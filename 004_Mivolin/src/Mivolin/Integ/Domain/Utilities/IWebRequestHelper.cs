/*
 * HTTP helper that returns an IHttpResponse for POST, GET and DELETE calls. Its variants choose
 * long or no timeouts, extra headers and content type, and a file upload.
 */
using System.Security.Cryptography.X509Certificates;
using System.Collections.Specialized;
using System.IO;

namespace Mivolin.Integ.Domain.Utilities
{
	public interface IWebRequestHelper
	{
	    /// <summary>
	    /// parameters is a single string body rather than a collection; only the long-timeout posts
	    /// also take headers.
	    /// </summary>
	    IHttpResponse PostWebRequest(string uri, string parameters);
		IHttpResponse PostWebRequestLongTimeout(string uri, string parameters, NameValueCollection headers);
		IHttpResponse PostWebRequestLongTimeout(string uri, string parameters, NameValueCollection headers, string contentType);
	    IHttpResponse GetWebRequest(string uri);
		IHttpResponse GetWebRequestNoTimeout(string uri);
		IHttpResponse DeleteWebRequest(string uri);
		/// <summary>
		/// Takes the file to send as a FileInfo, not as a path string.
		/// </summary>
		IHttpResponse PostFileWebRequest(string uri, FileInfo filename);
		IHttpResponse PostWebRequestNoTimeout(string uri, string parameters);
	}
}
