/*
 * Downloads the installer into a new temporary folder. It records the expected installer path in
 * the run's shared Values under INSTALLER_PATH, where StartInstallerTask reads it.
 */
using System;
using System.IO;
using Mivolin.Common.Network;
using Mivolin.Common.Setup;
using Mivolin.Terminal.Adapter.Install.Framework;
using Mivolin.Terminal.Adapter.Updater.Utilities;

namespace Mivolin.Terminal.Adapter.Updater.Tasks
{
    /// <summary>
    /// Downloads the current installer into a folder of its own and hands its path on.
    /// </summary>
    public class DownloadInstallerTask : Task
    {
        private readonly IFileDownloader _fileDownloader;

        public DownloadInstallerTask(IFileDownloader fileDownloader)
        {
            _fileDownloader = fileDownloader;
        }

        public override TaskResult Execute()
        {
            try
            {
                // A new GUID in "N" form, 32 hex digits, gives each run its own empty folder under
                // the temp path, so files from an earlier run are not mixed in.
                var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MivolinUpdate-" + Guid.NewGuid().ToString("N")));
                _fileDownloader.DownloadFileToDirectory(SetupSettings.UPDATE_TTA_CURRENT_DOWNLOAD, folder);
                // The path is built from the expected file name, not from what the downloader
                // reports, and is not checked to exist here.
                Values[ValueNames.INSTALLER_PATH] = Path.Combine(folder.FullName, SetupSettings.UPDATE_TTA_FILENAME);
                Log("Downloaded the installer to '{0}'", Values[ValueNames.INSTALLER_PATH]);
                return Success();
            }
            catch (Exception e)
            {
                return HandleTaskException("An error occurred while downloading the installer.", e);
            }
        }
    }
}
