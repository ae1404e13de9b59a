/*
 * Holds the file watcher executable's file name as a single constant for all callers.
 */
using Mivolin.Common;
using Mivolin.Common.Utility;

namespace Mivolin.Common.Settings
{
    [CoverageEx]
    public static class FileNames
    {
        public const string FILE_WATCHER = "Mivolin.Terminal.Adapter.FileWatcher.exe";
    }
}
