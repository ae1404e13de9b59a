namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// Presenter that reacts to preferences form events: load, pairing start and verify, close, tab
    /// click and log upload.
    /// </summary>
    public interface IPreferencesPresenter
    {
        void FormLoaded();
        void StartPairingClicked();
        void VerifyPairingClicked();
        void CloseClicked();
        void PairingTabClicked();
        void UploadLogsClicked();
    }
}
