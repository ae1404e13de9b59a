/*
 * Fetches remote files and XML through requests built by RequestFactory, so any address that is
 * not HTTPS on the vendor domain throws before a local file is touched. DownloadFileToDirectory
 * picks the local name and hands off to DownloadFile, which streams the response body to disk.
 */
using System.IO;
using System.Net;
using System.Xml;

namespace Mivolin.Common.Network
{
    public class FileDownloader : IFileDownloader
    {
        private readonly RequestFactory _requestFactory = new RequestFactory();

        public void DownloadFileToDirectory(string remoteFileName, DirectoryInfo destinationDirectory)
        {
            // Only the last path segment is kept, so a URL ending in /dir/Setup.msi is saved as
            // Setup.msi inside the destination folder.
            var localFileName = string.Format("{0}{1}{2}", destinationDirectory.FullName, Path.DirectorySeparatorChar, Path.GetFileName(remoteFileName));
            DownloadFile(remoteFileName, localFileName);
        }

        public XmlDocument DownloadXMLDocument(string xmlLocation)
        {
            var httpWebRequest = _requestFactory.BasicXMLRequest(xmlLocation);
            var xmlDocument = new XmlDocument();
            using (var httpWebResponse = httpWebRequest.GetResponse())
            {
                // The whole body is read into one string before parsing; malformed XML makes LoadXml
                // throw XmlException.
                xmlDocument.LoadXml(new StreamReader(httpWebResponse.GetResponseStream()).ReadToEnd());
            }
            return xmlDocument;
        }

        private void DownloadFile(string remoteFileName, string localFileName)
        {
            Stream responseStream = null;
            Stream localStream = null;
            WebResponse response = null;
            try
            {
                var httpWebRequest = _requestFactory.BasicRequest(remoteFileName);
                if (httpWebRequest != null)
                {
                    response = httpWebRequest.GetResponse();
                    if (response != null)
                    {
                        responseStream = response.GetResponseStream();
                        // File.Create overwrites any file already at that name.
                        localStream = File.Create(localFileName);
                        var byteBuffer = new byte[1024];
                        int bytesRead;
                        do
                        {
                            bytesRead = responseStream.Read(byteBuffer, 0, byteBuffer.Length);
                            // The loop ends after a zero-byte read, which marks the end of the
                            // body; that last Write copies nothing.
                            localStream.Write(byteBuffer, 0, bytesRead);
                        } while (bytesRead > 0);
                    }
                }
            }
            finally
            {
                if (response != null) response.Close();
                if (responseStream != null) responseStream.Close();
                if (localStream != null) localStream.Close();
            }
        }
    }
}
