/*
 * Holds a Mid and a Tid string as a settable pair; the constructor assigns both as given, with no
 * checks or null handling.
 */
namespace Mivolin.Integ.Domain
{
    public class MidTid
    {
        private string _mid;
        private string _tid;

        public string Mid
        {
            get { return _mid; }
            set { _mid = value; }
        }

        public string Tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        public MidTid(string mid, string tid)
        {
            Mid = mid;
            Tid = tid;            
        }
    }
}
