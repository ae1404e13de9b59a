namespace Mivolin.Common.Network
{
    /// <summary>
    /// Delegate to handle a file that has finished downloading.
    /// </summary>
    public delegate void FileDownloadedEventHandler(string fileName);
}
