using System.IO;
using System.Net;

namespace Mivolin.Integ.Domain.Utilities.LogUpload
{
    /// <summary>
    /// Builds an HttpWebRequest that uploads a given file to a URL.
    /// </summary>
    public interface ILogUploadRequestFactory
    {
        HttpWebRequest CreateRequest(string url, FileInfo file);
    }
}
