/*
 * Fetches text by GET with BasicRequest's 30-second limits and strips trailing CR and LF, so
 * 1.2.3\r\n comes back as 1.2.3.
 */
using System.IO;

namespace Mivolin.Common.Network
{
    public class TextDownloader : ITextDownloader
    {
        public string DownloadText(string url)
        {
            var factory = new RequestFactory();
            var request = factory.BasicRequest(url);
            request.Method = "GET";

            string text;
            using (var response = request.GetResponse())
                text = new StreamReader(response.GetResponseStream()).ReadToEnd();

            return text.TrimEnd('\r','\n');
        }
    }
}
