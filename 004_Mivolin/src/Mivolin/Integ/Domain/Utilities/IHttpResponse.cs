using System.Net;
using System.Xml;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// HTTP response wrapper exposing the status code and the response body as either XML or text.
    /// </summary>
    public interface IHttpResponse
    {
        HttpStatusCode StatusCode { get; }
        XmlDocument GetResponseXml();
        string GetResponseText();
    }
}
