/*
 * Fetches the content at a URL and returns it as a string.
 */
namespace Mivolin.Common.Network
{
    public interface ITextDownloader
    {
        string DownloadText(string url);
    }
}
