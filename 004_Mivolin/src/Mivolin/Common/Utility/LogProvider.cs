/*
 * Sets up one shared logger that writes to a size-rolled file, whose path is read from the
 * registry with environment variables expanded.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;
using Mivolin.Common.IO;
using Mivolin.Common.Network;
using Mivolin.Common.Settings;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class LogProvider : ILogProvider
    {
        private ILoggerRepository _repository;
        private readonly ILog _logger = NullLogger.Instance;

        private readonly RegistryEditor _registryEditor = new RegistryEditor();

        public LogProvider()
        {
            // Only the first instance configures log4net, because GetLogger below creates the
            // named logger; later instances see that it exists and reuse the same appender.
            if (LogManager.Exists("MivolinLogger") == null)
                BasicConfigurator.Configure(SetupFileAppender());
            _logger = LogManager.GetLogger("MivolinLogger");
        }

        public ILog Logger { get { return _logger; } }

        public RollingFileAppender SetupFileAppender()
        {
            var rollingFileAppender = new RollingFileAppender();
            rollingFileAppender.Layout = new PatternLayout("%date - %message%newline");
            rollingFileAppender.File = LogFileLocation();
            rollingFileAppender.AppendToFile = true;
            // InterProcessLock lets several processes append to one file by locking it only during
            // each write.
            rollingFileAppender.LockingModel = new FileAppender.InterProcessLock();

            rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Size;
            // Files roll at 15MB and keep 10 backups; with a static file name, the active log
            // keeps its name and older files get numbered suffixes.
            rollingFileAppender.MaxSizeRollBackups = 10;
            rollingFileAppender.MaximumFileSize = "15MB";
            rollingFileAppender.StaticLogFileName = true;

            // The settings above take effect, and the file is opened, only when this call runs.
            rollingFileAppender.ActivateOptions();

            return rollingFileAppender;
        }

        public string LogFileLocation()
        {
            var logFileLocation = Environment.ExpandEnvironmentVariables(_registryEditor.GetRegistryValue(RegistryKeys.LOGGING_FILE_LOCATION));
            return logFileLocation;
        }
    }
}
