namespace Mivolin.Integ.Presenters
{
    /// <summary>
    /// Presenter with separate entry points for starting pairing and starting verification.
    /// </summary>
    public interface IPairingPresenter
    {
        void StartPairingProcess();
        void StartVerificationProcess();
    }
}
