namespace Mivolin.Common.Settings {

    [CoverageEx]
    public static class FileNames {
        /// <summary>
        /// The file name of the watcher executable, used to build FileWatcherFilePath.
        /// </summary>
        public const string FILE_WATCHER = "Mivolin.Terminal.Adapter.FileWatcher.exe";
    }

    public enum ReconciliationReportName {
        Summary,
        Detail,
        Claims,
        Payments
    }
}
