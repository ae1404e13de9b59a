namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// View driven during pairing: it controls a timer, switches between pairing and verify
    /// screens, shows errors, closes, and reports a verified terminal's name and IDs.
    /// </summary>
    public interface IPairing_View
    {
        void StartTimer();
        void CloseForm();
        void StopTimer();
        void ShowPairingError(string errorMessage);
        void ShowVerifyScreen();
        void ShowVerifyError(string errorMessage);
        void ShowPairingScreen();
        void TerminalKeyVerified(string terminalName, string merchantID, string terminalID);
    }
}
