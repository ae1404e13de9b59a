/*
 * Polls the gateway, at most once per retry window, to learn whether Afterpay is enabled for this
 * merchant and terminal. performCheck starts a BackgroundWorker whose DoWork handler is the
 * request manager's InitiateRequest, and passes it a Request built from the configured merchant
 * and terminal IDs. The completion handler then copies the returned Enabled flag and retry time
 * into the shared configuration, and those two values decide whether the next call does anything.
 */
using System;
using System.ComponentModel;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public class AfterpayActivatedDeviceChecker : IAfterpayActivatedDeviceChecker
    {
        private readonly IMivolinConfigurationProvider _config;
        private readonly IAfterpayActivatedDeviceRequestManager _afterpayActivatedDeviceRequestManager;

        public AfterpayActivatedDeviceChecker(IMivolinConfigurationProvider config, IAfterpayActivatedDeviceRequestManager afterpayActivatedDeviceRequestManager)
        {
            _config = config;
            _afterpayActivatedDeviceRequestManager = afterpayActivatedDeviceRequestManager;
        }

        public void performCheck()
        {
            // Does nothing while Afterpay is enabled or before the stored retry time. An error
            // reply leaves RetryTime at -1, so the next call goes through at once.
            if(!_config.AfterpayEnabled && this.secondsSinceUnixEpoch() > _config.AfterpayEnabledRetryTime)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += _afterpayActivatedDeviceRequestManager.InitiateRequest;
                worker.RunWorkerCompleted += AfterpayActivatedDeviceCompleted;
                worker.RunWorkerAsync(new Request(_config.MerchantID, _config.TerminalID));
            }
        }

        private void AfterpayActivatedDeviceCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AfterpayActivatedDeviceResponse response = (AfterpayActivatedDeviceResponse) e.Result;
            if(response != null)
            {
                _config.AfterpayEnabled = response.Enabled;
                _config.AfterpayEnabledRetryTime = response.RetryTime;
            }
        }

        private int secondsSinceUnixEpoch()
        {
            return (int)DateTime.UtcNow.Subtract(new DateTime(1970,1,01)).TotalSeconds;
        }
    }
}
