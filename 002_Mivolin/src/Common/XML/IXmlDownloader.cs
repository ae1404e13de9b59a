using System.Collections.Generic;

namespace Mivolin.Common.XML {
    /// <summary>
    /// Downloads an XML file and evaluates an XPath against it.
    /// </summary>
    public interface IXmlDownloader {
        IList<string> DownloadFileForNodeList(string xmlFileToDownlaod, string xpath);
        string DownloadFileForSingleNode(string xmlFileToDownlaod, string xpath);
    }
}
