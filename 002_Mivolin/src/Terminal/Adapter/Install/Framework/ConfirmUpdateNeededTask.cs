/*
 * Reads the update version file location from the registry, downloads the text at that location,
 * parses it as a MivolinVersion and compares it with the running version. A strictly newer version
 * is recorded under VERSION_NUMBER and yields Success, so TaskRunner moves on to the next task. An
 * equal or older version yields Stop, which ends the run without marking an error. Any exception
 * raised along the way becomes the result of HandleTaskException.
 */
using System;
using Mivolin.Common.Network;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Updater.Utilities;

namespace Mivolin.Terminal.Adapter.Install.Framework
{
    public class ConfirmUpdateNeededTask : Task
    {
        private readonly ITextDownloader _textDownloader;
        /// <summary>
        /// Set from the registry on each Execute call; nothing else in this class reads it.
        /// </summary>
        private string _latestVersionFileLocation;
        private readonly RegistryEditor _registryEditor = new RegistryEditor();

        public ConfirmUpdateNeededTask(ITextDownloader textDownloader)
        {
            _textDownloader = textDownloader;
        }
        
        public override TaskResult Execute()
        {
            TaskResult result;

            try
            {
                // Download Version txt file, and compare

                _latestVersionFileLocation = _registryEditor.GetRegistryValue(RegistryKeys.UPDATE_VERSION_FILE_LOCATION);

                var latestVersion = new MivolinVersion(_textDownloader.DownloadText(_latestVersionFileLocation));
                if (latestVersion > MivolinVersion.VersionNumber())
                {
                    // TaskRunner assigns its shared dictionary to Values before calling Execute,
                    // so this entry is there for the tasks that follow.
                    Values[ValueNames.VERSION_NUMBER] = latestVersion.ToString();
                    result = Success();
                    Log("Current Version: '{0}', New Version Available: '{1}'",
                        MivolinVersion.VersionNumber().ToString(), latestVersion.ToString());
                }
                else
                {
                    result = Stop("No new updates available.");
                    Log("Current Version: '{0}', No new updates available", MivolinVersion.VersionNumber().ToString());
                }
            }
            catch (Exception e)
            {
                result = HandleTaskException("An error occurred while checking for a new version.", e);
            }

            return result;
        }
    }
}
