/*
 * Reads mid/tid pairs from XML into PosDetail lists and decides from an include list and an
 * exclude list whether a given mid and tid may update. The list holding an entry with mid "*" sets
 * the default: an include wildcard starts from allowed, an exclude wildcard starts from blocked,
 * and the other list supplies the exceptions. Lookups use the first entry with a matching Mid.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Mivolin.Terminal.Adapter.Updater.Utilities;

namespace Mivolin.Terminal.Adapter.Updater.Utilities
{
    public class SelectiveUpdate : ISelectiveUpdate
    {
        public IList<PosDetail> ConvertXMLToPosDetailList(XmlDocument doc, string xpath)
        {
            var result = new List<PosDetail>();

            var nodes = doc.SelectNodes(xpath);
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    // Each matched node needs both attributes; for a missing one the indexer
                    // returns null and reading Value throws.
                    result.Add(new PosDetail(node.Attributes["mid"].Value, node.Attributes["tid"].Value));
                }
            }

            return result;
        }

        public bool UpdateSelected(string mid, string tid, IList<PosDetail> includeValues, IList<PosDetail> excludeValues)
        {
            // Both empty means allowed, and if neither list has a "*" mid the result is false.
            if (String.IsNullOrEmpty(mid) && String.IsNullOrEmpty(tid))
                return true;

            bool isAllowedToUpdate = false;

            if (ContainsMid(includeValues, "*"))
                isAllowedToUpdate = UpdateAlgorithm(mid, tid, includeValues, excludeValues);
            else if (ContainsMid(excludeValues, "*"))
                isAllowedToUpdate = !UpdateAlgorithm(mid, tid, excludeValues, includeValues);

            return isAllowedToUpdate;
        }

        private bool ContainsMid(IEnumerable<PosDetail> values, string mid)
        {
            foreach (PosDetail n in values)
            {
                if (n.Mid == mid)
                    return true;
            }
            return false;
        }

        private string TidValue(IEnumerable<PosDetail> values, string mid)
        {
            foreach (PosDetail n in values)
            {
                if (n.Mid == mid)
                    return n.Tid;
            }
            return String.Empty;
        }

        /// <summary>
        /// A mid absent from nonStarredList gives true. With nonStarredList [(M1,T1)], M1/T1 gives
        /// false and M1/T2 gives true. With [(M1,*)] and starredList holding (M1,T5), M1/T5 gives
        /// true and M1/T6 gives false.
        /// </summary>
        private bool UpdateAlgorithm(string mid, string tid, IEnumerable<PosDetail> starredList, IEnumerable<PosDetail> nonStarredList)
        {
            bool isAllowedToUpdate = true;
            if (ContainsMid(nonStarredList, mid))
            {
                if (TidValue(nonStarredList, mid) == tid)
                    isAllowedToUpdate = false;
                else if (TidValue(nonStarredList, mid) == "*")
                {
                    isAllowedToUpdate = false;
                    if (ContainsMid(starredList, mid) && TidValue(starredList, mid) == tid)
                        isAllowedToUpdate = true;
                }
            }
            return isAllowedToUpdate;
        }
    }
}
