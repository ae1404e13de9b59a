/*
 * Polls a folder on a BackgroundWorker thread and passes each request file to the presenter.
 * StartWatching records the path, creates the folder if needed and starts the loop. The loop
 * repeats until Windows is shutting down or a shutdown file appears in the folder. When the loop
 * ends, normally or through an exception, the presenter's StopWatching is called with a reason.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Interface.FW.Common;
using Interface.FW.Presenter;
using Mivolin.Common.Utility;

namespace Interface.FW.View
{
    public class FolderWatcher : IFolderWatcher
    {
        private BackgroundWorker _backgroundWorker;
        private string _folderPath;
        private IFolderWatcherPresenter _presenter;

        /// <summary>
        /// Falls back to the container's FolderWatcherPresenter when none was set; that is the same
        /// singleton Main resolved.
        /// </summary>
        public IFolderWatcherPresenter Presenter
        {
            get
            {
                if (_presenter == null)
                    _presenter = IoCFW.Resolve<FolderWatcherPresenter>();
                return _presenter;
            }
            set { _presenter = value; }
        }
        
        public void StartWatching(string path)
        {
            _folderPath = path;
            // Runs before the worker starts, so the loop's Directory.GetFiles calls find the
            // folder.
            SetupFolder(_folderPath);

            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += (sender, e) => CheckFolderForRequest();
            _backgroundWorker.RunWorkerCompleted += FinishedWatchingFolder;
            _backgroundWorker.RunWorkerAsync();
        }

        private void CheckFolderForRequest()
        {
            while (!HasShutDownBeenInitated())
                CheckForRequests();
        }

        private void CheckForRequests()
        {
            // Only the first match is handled per pass. ProcessRequest runs on this worker thread,
            // so polling waits until it returns. If the file still matches the filter afterwards,
            // the next pass picks it up again.
            string[] filesInWatchingDirectory = Directory.GetFiles(_folderPath, FileNames.REQUEST_FILE_FILTER);
            // The 300 ms pause applies only when no file is found; a locked file is tried again at
            // once.
            if (filesInWatchingDirectory.Length > 0 && !string.IsNullOrEmpty(filesInWatchingDirectory[0]))
                NewRequestFileFound(filesInWatchingDirectory[0]);
            else
                Thread.Sleep(300);
        }

        private void NewRequestFileFound(string filePath)
        {
            if(FileUnlocked(filePath))
                this.Presenter.ProcessRequest(filePath);
        }

        private bool FileUnlocked(string filePath)
        {
            //Test if file is unlocked before processing
            try
            {
                // An exclusive open fails while another process still holds the file, e.g. while
                // it is still being written; the file is then skipped until a later pass.
                File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void FinishedWatchingFolder(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from the loop, such as one thrown by ProcessRequest, ends the worker,
            // and its message is reported. Any other end reports the shutdown-file message, even
            // when it came from Windows shutting down.
            if(e.Error != null)
                RaiseStoppedWatchingFolderEvent(e.Error.Message);
            else
                RaiseStoppedWatchingFolderEvent("Shut Down File Found");
        }

        private void RaiseStoppedWatchingFolderEvent(string message)
        {
            this.Presenter.StopWatching(message);
        }

        private bool HasShutDownBeenInitated()
        {
            return Environment.HasShutdownStarted || IsThereShutDownFile();
        }

        private bool IsThereShutDownFile()
        {
            // Checked once per pass, after any request found in that pass has been handled.
            return Directory.GetFiles(_folderPath, FileNames.SHUTDOWN_FILENAME).Length > 0;
        }

        /// <summary>
        /// CreateDirectory also makes any missing parent folders.
        /// </summary>
        private void SetupFolder(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }
    }
}
