/*
 * Downloads an XML file and evaluates an XPath on it, returning either all matching values or a
 * single one.
 */
using System.Collections.Generic;

namespace Mivolin.Common.XML
{
    public interface IXmlDownloader
    {
        IList<string> DownloadFileForNodeList(string xmlFileToDownload, string xpath);
        string DownloadFileForSingleNode(string xmlFileToDownload, string xpath);
    }
}
