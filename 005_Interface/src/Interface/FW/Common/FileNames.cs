/*
 * Constant names for the executables, request-file filter, request-state extensions and the
 * shutdown marker file. The REQUEST_* values carry no leading dot: FileWriter adds the dot itself
 * or puts them after one in a format string.
 */
using System;

namespace Interface.FW.Common
{
    public class FileNames
    {
        public const String FW_PROCESS_NAME = "Mivolin.Terminal.Adapter.FileWatcher";
        /// <summary>
        /// Derived from the process name, so renaming the process also changes the executable name.
        /// </summary>
        public const String FW_EXECUTABLE = FW_PROCESS_NAME + ".exe";
        public const string AUTO_UPDATE_MAIN = "FWAutoUpdateMain.exe";
        public const string AUTO_UPDATE_BOOTSTRAPPER = "FileWatcherAutoUpdater.exe";
        public const string REQUEST_FILE_FILTER = "*.request";
        public const string REQUEST_COMPLETE  = "complete";
        public const string REQUEST_IN_PROGRESS = "inprogress";
        public const string REQUEST_ERROR = "error";
        public const string REQUEST_EVENT = "event";

        public const String SHUTDOWN_FILENAME = "SHUTDOWN";
    }
}
