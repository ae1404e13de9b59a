namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    /// <summary>
    /// IMessageBoxProvider
    /// </summary>
    public interface IMessageBoxProvider
    {
        /// <summary>
        /// ShowInputBox
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="title">Title</param>
        /// <param name="defaultAmount">Default Amount</param>
        double ShowInputBox(string message, string title, string defaultAmount);
        /// <summary>
        /// ShowMessageBox
        /// </summary>
        /// <param name="message">Message</param>
        void ShowMessageBox(string message);
    }
}
