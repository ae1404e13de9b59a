using System.Net;

namespace Mivolin.Common.Network {
    /// <summary>
    /// Builds HttpWebRequest objects for a given URL.
    /// </summary>
    public interface IRequestFactory {

        HttpWebRequest BasicXMLRequest(string url);

        HttpWebRequest BasicRequest(string url);

    }
}
