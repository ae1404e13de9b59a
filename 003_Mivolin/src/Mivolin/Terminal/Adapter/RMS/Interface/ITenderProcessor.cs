namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    /// <summary>
    /// ITenderProcessor
    /// </summary>
    public interface ITenderProcessor
    {
        /// <summary>
        /// ProcessTender
        /// </summary>
        /// <param name="tender">Tender</param>
        /// <param name="cashoutTurnedOn">Cashout Turned On</param>
        /// <returns>Returns if the tender was processed successful or not</returns>
        bool ProcessTender(ref object tender, bool cashoutTurnedOn);
    }
}
