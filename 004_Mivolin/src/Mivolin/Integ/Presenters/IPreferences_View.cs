namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// Preferences form contract that exposes editable settings as properties, plus actions for
    /// pairing, messages, an admin warning and log upload progress.
    /// </summary>
    public interface IPreferences_View
    {
        string KeyStatus { get; set; }
        void ShowMessage(string message);
        string PairingMode { get; set; }
        string DefaultMerchantID { get; set; }
        string DefaultTerminalID { get; set; }
        string GetDefaultPosName();
        string PosName { get; set; }
        string PrinterType { get; set; }
        bool FileWatcherInterfaceEnabled { get; set; }
        void StartPairing();
        void VerifyPairing();

        /// <summary>
        /// Write-only, so the verify button can be enabled or disabled but its state can't be read.
        /// </summary>
        bool VerifyButtonEnabled { set; }
        void DisplayWarningAboutNotBeingAdmin();
        void ShowUploadingLogs();
        void UploadingLogsComplete(string message);
    }
}
