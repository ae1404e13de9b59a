/*
 * Loads, checks and saves the preferences screen, moving values between the view and the
 * configuration provider. FormLoaded fills the view from config, and later clicks validate input
 * and write it back through SaveConfigItem. SaveConfigItem finds properties by name with
 * reflection, so each ConfigItemNames constant must match a property on both the view and the
 * config. Pairing saves the IDs, then asks the view to pair and refreshes the key status. Closing
 * decides whether to start or stop the file watcher before saving its setting, and log upload runs
 * on a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Mivolin.Common.Utility;
using Mivolin.Integ.Common.Settings;
using Mivolin.Integ.Domain.Utilities;
using log4net;

namespace Mivolin.Integ.Presenters
{
    public class PreferencesPresenter : IPreferencesPresenter
    {
        private readonly IMivolinConfigurationProvider _config;
        private readonly IPreferences_View _view;
        private readonly IFileWatcherManager _fileWatcherManager;
        private readonly ILogUploader _logUploader;
        private readonly IUserPermissions _userPermissions;        
        /// <summary>
        /// Matches any character that is not a digit, so a single letter, space or sign fails
        /// validation; an empty string never matches.
        /// </summary>
        private static Regex NON_NUMERIC_REGEX = new Regex("[^0-9]");
        private static readonly int MID_TID_MAX_LENGTH = 10;
        private ILog _logger = NullLogger.Instance;
        /// <summary>
        /// This is always true here, so every file watcher branch runs; only the admin check and
        /// config values decide the outcome.
        /// </summary>
        private readonly bool FileWatcherAvailableOnPlatform = true;

        public PreferencesPresenter(IPreferences_View view, IMivolinConfigurationProvider config, IFileWatcherManager fileWatcherManager, ILogUploader logUploader, IUserPermissions userPermissions)
        {
            _view = view;
            _config = config;
            _fileWatcherManager = fileWatcherManager;
            _logUploader = logUploader;
            _userPermissions = userPermissions;
        }

        public ILog Logger
        {
            set { _logger = value; }
        }

        public void FormLoaded()
        {
            // Sets the key status from config alone, so it does not depend on the view fields
            // filled below.
            UpdateKeyStatus();

            _view.DefaultMerchantID = _config.DefaultMerchantID;
            _view.DefaultTerminalID = _config.DefaultTerminalID;
            _view.PrinterType = _config.PrinterType;
            _view.PairingMode = _config.PairingMode;

            if (FileWatcherAvailableOnPlatform)
            {
                // Non-admin users never get the saved file watcher flag loaded into the view, and
                // SaveFileWatcherConfiguration also skips them.
                if(AdminUser())
                    _view.FileWatcherInterfaceEnabled = _config.FileWatcherInterfaceEnabled;
                else
                    _view.DisplayWarningAboutNotBeingAdmin();
            }

			string posName = _config.PosName;
			// An empty saved name falls back to the view's default, while any other stored value,
			// null included, goes to the view unchanged.
			if (posName != string.Empty)
				_view.PosName = posName;
			else
				_view.PosName = _view.GetDefaultPosName();       

            EnableVerifyKeyButtonIfNeccesary();
        }

        public void StartPairingClicked()
        {
            // Empty IDs stop here with their own message, so the checks below only ever see
            // non-empty input.
            if(_view.DefaultMerchantID == string.Empty || _view.DefaultTerminalID == string.Empty)
            {
                _view.ShowMessage("Please enter a MerchantID and a TerminalID before Pairing");
                return;
            }
            var errorMesgBldr = new StringBuilder();

            // All four checks run and their messages stack, so "12a45678901" reports both a
            // non-digit and a length over 10.
            if (NON_NUMERIC_REGEX.IsMatch(_view.DefaultMerchantID))
            {
                errorMesgBldr.AppendLine("Merchant ID should contain only numbers");
            }
            if (_view.DefaultMerchantID.Length > MID_TID_MAX_LENGTH)
            {
                errorMesgBldr.AppendLine("Merchant ID can not be longer than 10 digits");
            }
            if (NON_NUMERIC_REGEX.IsMatch(_view.DefaultTerminalID))
            {
                errorMesgBldr.AppendLine("Terminal ID should contain only numbers");
            }
            if (_view.DefaultTerminalID.Length > MID_TID_MAX_LENGTH)
            {
                errorMesgBldr.AppendLine("Terminal ID can not be longer than 10 digits");
            }

            if (errorMesgBldr.Length > 0)
            {
                errorMesgBldr.Insert(0, "There were some problems saving the configuration:" + Environment.NewLine + Environment.NewLine);
                _view.ShowMessage(errorMesgBldr.ToString());
            }
            else
            {
                // Shown before saving and pairing start; UpdateKeyStatus then replaces it with the
                // result read from config.
                _view.KeyStatus = "Pairing...";


                // Saving comes before StartPairing, so pairing reads the IDs and mode that were
                // just entered.
                SavePairingConfiguration();

                _view.StartPairing();
                UpdateKeyStatus();
                EnableVerifyKeyButtonIfNeccesary();
            }
        }

        public void VerifyPairingClicked()
        {
            _view.VerifyPairing();
        }

        public void CloseClicked()
        {
            SaveFileWatcherConfiguration();
            // Printer type is saved here as well as on pairing, so a change is kept even when the
            // user never pairs.
            SaveConfigItem(ConfigItemNames.PRINTER_TYPE);
        }

        private void SavePairingConfiguration()
        {
            SaveConfigItem(ConfigItemNames.PAIRING_MODE);
            SaveConfigItem(ConfigItemNames.DEFAULT_TERMINAL_ID);            
            SaveConfigItem(ConfigItemNames.DEFAULT_MERCHANT_ID);
            SaveConfigItem(ConfigItemNames.POSNAME);
            SaveConfigItem(ConfigItemNames.PRINTER_TYPE);

            // The shared value is built from MERCHANT_ID and TERMINAL_ID read back from config,
            // and it is written after the other items are saved.
            SaveMidTidToSharedRegistryLocation(GetConfigValue(ConfigItemNames.MERCHANT_ID), GetConfigValue(ConfigItemNames.TERMINAL_ID)); // as this is used by the file watcher it needs to be in sync with the pairing config
        }

        private void SaveFileWatcherConfiguration()
        {
            // The view must be compared with config before the save below, because the save makes
            // the two equal and the change would be lost.
            if (FileWatcherAvailableOnPlatform && AdminUser() && _view.FileWatcherInterfaceEnabled != _config.FileWatcherInterfaceEnabled)
            {
                StartStopFileWatcher();
            }

            if (FileWatcherAvailableOnPlatform && AdminUser())
            {
                SaveConfigItem(ConfigItemNames.FILEWATCHER_INTERFACE_ENABLED);
            }

            // Runs for every user, so a watcher that is enabled in config and has a merchant ID,
            // terminal ID and key is started on close.
            CheckIfFileWatcherStartNeeded();
        }

        private void CheckIfFileWatcherStartNeeded()
        {
            if (FileWatcherAvailableOnPlatform && _config.FileWatcherInterfaceEnabled && !string.IsNullOrEmpty(_config.MerchantID) && !string.IsNullOrEmpty(_config.TerminalID) && !string.IsNullOrEmpty(_config.TerminalKey))
                _fileWatcherManager.StartFileWatcher();
        }

        private void StartStopFileWatcher()
        {
            if (_view.FileWatcherInterfaceEnabled)
                _fileWatcherManager.StartFileWatcher();
            else
                _fileWatcherManager.StopFileWatcher();
        }

        public void SaveMidTidToSharedRegistryLocation(string mid, string tid)
        {
            var midTidVal = string.Empty;
            // If both IDs are present, "123" and "45" give "123,45"; if either is missing, an
            // empty string is stored.
            if (!string.IsNullOrEmpty(mid) && !string.IsNullOrEmpty(tid))
                midTidVal = String.Format("{0},{1}", mid, tid);
            SaveConfigItem<string>(ConfigItemNames.SHARED_MID_TID, midTidVal);
        }

        /// <summary>
        /// Reads the view property with the given name and passes it on as object, so the generic
        /// overload runs with T as object.
        /// </summary>
        public void SaveConfigItem(string propertyName)
        {
            PropertyInfo propertyInfo = _view.GetType().GetProperty(propertyName);
            object newValue = propertyInfo.GetValue(_view, null);
            SaveConfigItem(propertyName, newValue);
        }

        private void SaveConfigItem<T>(string propertyName, T newValue)
        {
            PropertyInfo propertyInfo = _config.GetType().GetProperty(propertyName);
            var currentValue = (T)propertyInfo.GetValue(_config, null);
            // With T as object, the default comparer calls Equals on the boxed values, so equal
            // ints or strings count as unchanged and are neither written nor logged.
            if (!EqualityComparer<T>.Default.Equals(newValue, currentValue))
            {
                propertyInfo.SetValue(_config, newValue, null);
                LogConfigSettingChanged(propertyName, currentValue.ToString(), newValue.ToString());
            }
        }

        private void LogConfigSettingChanged(string memberName, string oldSetting, string newSetting)
        {
            _logger.InfoFormat("Config: {0} changed from '{1}' to '{2}'", memberName, oldSetting, newSetting);
        }

        private void EnableVerifyKeyButtonIfNeccesary()
        {
            // The verify button needs both IDs typed in the view and a terminal key already held
            // in config.
            _view.VerifyButtonEnabled = !string.IsNullOrEmpty(_view.DefaultMerchantID) &&  !string.IsNullOrEmpty(_view.DefaultTerminalID) && !string.IsNullOrEmpty(_config.TerminalKey);
        }

        public void PairingTabClicked()
        {
            EnableVerifyKeyButtonIfNeccesary();
        }

        public void UploadLogsClicked()
        {
            _view.ShowUploadingLogs();
            // UploadLogs runs off the calling thread; the completion handler gets e.Result, which
            // it casts to string, so the uploader must set a string result.
            var worker = new BackgroundWorker();
            worker.DoWork += _logUploader.UploadLogs;
            worker.RunWorkerCompleted += LogUploadUpdateComplete;
            worker.RunWorkerAsync();
        }

        private void LogUploadUpdateComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            _view.UploadingLogsComplete((string)e.Result);
        }
        
        private void UpdateKeyStatus()
        {
            if (string.IsNullOrEmpty(_config.TerminalKey))
            {
                _view.KeyStatus = "No key set";
            }
            else
            {
                // With a key set, the status text depends only on whether the pairing mode equals
                // the machine-based value.
                _view.KeyStatus = _config.PairingMode.Equals(XmlConfigProvider.MachineBased) ? "Computer paired" : "User paired";
            }
        }

        public void WarnToPairTerminalAgainMID()
        {
            if (HasSettingBeenChanged(_view.DefaultMerchantID, _config.DefaultMerchantID))
                _view.ShowMessage("Please remember to pair with the terminal after changing the Merchant ID.");
        }

        public void WarnToPairTerminalAgainTID()
        {
            if (HasSettingBeenChanged(_view.DefaultTerminalID, _config.DefaultTerminalID))
                _view.ShowMessage("Please remember to pair with the terminal after changing the Terminal ID.");
        }

        private bool HasSettingBeenChanged(string viewSetting, string configSetting)
        {
            var hasSettingChanged = false;
            // An empty saved ID means nothing was configured yet, so typing the first ID never
            // brings the reminder to pair again.
            if (!string.IsNullOrEmpty(configSetting))
                hasSettingChanged = (viewSetting != configSetting);
            return hasSettingChanged;
        }

        public string GetConfigValue(string propertyName)
        {            
            PropertyInfo propertyInfo = _config.GetType().GetProperty(propertyName);
            // The property is cast to string, so it only suits config items of string type.
            return (string)propertyInfo.GetValue(_config, null);
        }

        private bool AdminUser()
        {
			return _userPermissions.IsAdministrator;
        }
    }
}
