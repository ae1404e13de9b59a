/*
 * Turns XPath-selected XML into PosDetail lists, and updates for an mid and tid pair from include
 * and exclude lists, returning a bool.
 */
using System.Collections.Generic;
using System.Xml;

namespace Mivolin.Terminal.Adapter.Updater.Utilities {
    public interface ISelectiveUpdate {
        IList<PosDetail> ConvertXMLToPosDetailList(XmlDocument doc, string xpath);

        bool UpdateSelected(string mid, string tid, IList<PosDetail> includeValues, IList<PosDetail> excludeValues);
    }
}
