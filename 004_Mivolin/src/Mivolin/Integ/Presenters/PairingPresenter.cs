/*
 * Runs two independent background requests for a view. Pairing stores the returned key in
 * configuration and closes the form. Verification shows the terminal name, merchant ID and
 * terminal ID the server returns. Each starts by switching the view's screen, and then the
 * worker's completion handler shows either the server's error message or the result. A null result
 * ends either handler with no change to the view.
 */
using System.ComponentModel;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Presenters
{
    public class PairingPresenter : IPairingPresenter
    {
        private readonly IMivolinConfigurationProvider _config;
        private readonly IPairingRequestManager _pairingManager;
        private readonly ITerminalInfomationRequestManager _terminalInformationManager;
        private readonly IPairing_View _view;

        private BackgroundWorker _bgwPairing;
        private BackgroundWorker _bgwTerminalInformation;

        public PairingPresenter(IPairing_View view, IPairingRequestManager pairingManager,
                                ITerminalInfomationRequestManager terminalInformationManager, IMivolinConfigurationProvider config)
        {
            _view = view;
            _pairingManager = pairingManager;
            _terminalInformationManager = terminalInformationManager;
            _config = config;
        }

        public void StartPairingProcess()
        {
            _view.ShowPairingScreen();
            _view.StartTimer();
            // The worker starts without an argument, so the Argument in the manager's DoWork args
            // is null. The view's timer is started before the worker runs.
            _bgwPairing = new BackgroundWorker();
            _bgwPairing.DoWork += _pairingManager.InitiateRequest;
            _bgwPairing.RunWorkerCompleted += PairingComplete;
            _bgwPairing.RunWorkerAsync();
        }

        public void PairingComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a null result, the timer started above keeps running and the pairing screen stays
            // up.
            if (e.Result == null) return;
            var response = (Response)e.Result;
            if (response.ErrorOccurred)
                PairingReceievedServerError(response.Error.ErrorMessage);
            else
            {
                var pairingResponse = (PairingResponse)response;
                // The key from the response is written to the configuration provider before the
                // form closes.
                _config.TerminalKey = pairingResponse.Key;
                _view.CloseForm();
            }
        }

        public void PairingReceievedServerError(string errorMessage)
        {
            // The timer is stopped on this error path before the message is shown.
            _view.StopTimer();
            _view.ShowPairingError(errorMessage);
        }

        public void StartVerificationProcess()
        {
            _view.ShowVerifyScreen();
            _bgwTerminalInformation = new BackgroundWorker();
            _bgwTerminalInformation.DoWork += _terminalInformationManager.InitiateRequest;
            _bgwTerminalInformation.RunWorkerCompleted += VerificationComplete;
            _bgwTerminalInformation.RunWorkerAsync();
        }

        public void VerificationReceievedServerError(string errorMessage)
        {
            _view.ShowVerifyError(errorMessage);
        }

        public void VerificationComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null) return;
            var response = (Response)e.Result;
            if (response.ErrorOccurred)
                VerificationReceievedServerError(response.Error.ErrorMessage);
            else
            {
                var informationResponse = (TerminalInformationResponse)response;
                // When no error is set, the result must be a TerminalInformationResponse, or this
                // cast throws.
                _view.TerminalKeyVerified(informationResponse.TerminalName, informationResponse.MerchantID, informationResponse.TerminalID);
            }
        }
    }
}
