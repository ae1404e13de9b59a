using System.IO;
using System.Xml;

namespace Mivolin.Common.Network {
    public delegate void FileDownloadedEventHandler(string fileName);

    /// <summary>
    /// Downloads remote files and XML documents.
    /// </summary>
    public interface IFileDownloader {
        void DownloadFileToDirectory(string remoteFileName, DirectoryInfo destinationDirectory);
        XmlDocument DownloadXMLDocument(string xmlLocation);
    }
}
