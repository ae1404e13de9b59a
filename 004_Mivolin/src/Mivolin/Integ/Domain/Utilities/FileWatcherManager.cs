using System.IO;
using Mivolin.Common.IO;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Turns the folder-watcher interface on or off for the next logon and starts or stops the
    /// running watcher. The watcher stops when a SHUTDOWN file appears in the folder it watches.
    /// </summary>
    public class FileWatcherManager : IFileWatcherManager
    {
        private const string SHUTDOWN_FILENAME = "SHUTDOWN";

        private readonly IMivolinConfigurationProvider _config;
        private readonly IProcessManager _processManager;
        private readonly IFileManager _fileManager;

        public FileWatcherManager(IMivolinConfigurationProvider config, IProcessManager processManager, IFileManager fileManager)
        {
            _config = config;
            _processManager = processManager;
            _fileManager = fileManager;
        }

        public void StartFileWatcher()
        {
            _config.FileWatcherInterfaceEnabled = true;
            if (!_processManager.IsProcessRunning(Path.GetFileNameWithoutExtension(FileNames.FILE_WATCHER)))
                _processManager.StartProcess(_config.FileWatcherFilePath);
        }

        public void StopFileWatcher()
        {
            _config.FileWatcherInterfaceEnabled = false;
            _fileManager.CreateFolder(_config.FileWatcherDirectory);
            _fileManager.CreateFile(Dir.AddSeparatorAtEnd(_config.FileWatcherDirectory) + SHUTDOWN_FILENAME, SHUTDOWN_FILENAME);
        }
    }
}
