namespace Mivolin.Common.Network {
    /// <summary>
    /// Returns the body of a URL as a string.
    /// </summary>
    public interface ITextDownloader {
        string DownloadText(string url);
    }
}
