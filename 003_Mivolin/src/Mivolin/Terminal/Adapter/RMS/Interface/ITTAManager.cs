namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    /// <summary>
    /// ITTAManager
    /// </summary>
    public interface ITTAManager
    {
        /// <summary>
        /// Purchase
        /// </summary>
        /// <param name="amount">Amount</param>
        /// <param name="cashoutAmount">Cashout Amount</param>
        /// <returns>Returns if the purchase was successful or not.</returns>
        bool Purchase(double amount, double cashoutAmount);

        /// <summary>
        /// Refund
        /// </summary>
        /// <param name="amount">Amount</param>
        /// <returns>Returns if the refund was successful or not.</returns>
        bool Refund(double amount);
    }
}
