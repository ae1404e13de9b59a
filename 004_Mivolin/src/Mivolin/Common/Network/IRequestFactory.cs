/*
 * Creates HttpWebRequest objects for a URL, in a plain and an XML variant.
 */
using System.Net;

namespace Mivolin.Common.Network
{
    public interface IRequestFactory
    {
        HttpWebRequest BasicXMLRequest(string url);
        HttpWebRequest BasicRequest(string url);
    }
}
