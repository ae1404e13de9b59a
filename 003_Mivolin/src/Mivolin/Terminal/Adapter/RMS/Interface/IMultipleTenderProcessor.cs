using System.Collections.Generic;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    /// <summary>
    /// IMultipleTenderProcessor
    /// </summary>
    public interface IMultipleTenderProcessor
    {
        /// <summary>
        /// ProcessAllTenders
        /// </summary>
        /// <param name="tenders">Tenders</param>
        /// <param name="validTenderNames">Valid Tender Names</param>
        /// <param name="cashoutOnTenderNames">Cashout On Tender Names</param>
        /// <returns>Returns if the tender(s) was/were processed successful or not</returns>
        bool ProcessAllTenders(ref object tenders, IList<string> validTenderNames, IList<string> cashoutOnTenderNames);
    }
}
