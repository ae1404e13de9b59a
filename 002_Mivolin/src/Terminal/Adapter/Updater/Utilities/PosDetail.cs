/*
 * Immutable pair of Mid and Tid strings; SelectiveUpdate builds one from each matching XML node
 * and matches lists of them.
 */
namespace Mivolin.Terminal.Adapter.Updater.Utilities
{
    public class PosDetail
    {
        private readonly string _mid;
        private readonly string _tid;

        public PosDetail(string mid, string tid)
        {
            _mid = mid;
            _tid = tid;
        }

        public string Mid
        {
            get { return _mid; }
        }

        public string Tid
        {
            get { return _tid; }
        }
    }
}
