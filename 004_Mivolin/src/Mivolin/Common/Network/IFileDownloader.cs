/*
 * Downloads a remote file into a local directory, or loads remote XML as an XmlDocument.
 */
using System.IO;
using System.Xml;

namespace Mivolin.Common.Network
{
    public interface IFileDownloader
    {
        void DownloadFileToDirectory(string remoteFileName, DirectoryInfo destinationDirectory);

        XmlDocument DownloadXMLDocument(string xmlLocation);
    }
}
