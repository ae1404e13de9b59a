using log4net;

namespace Mivolin.Common.Utility {

    /// <summary>
    /// Supplies the log4net logger and the path of its log file.
    /// </summary>
    public interface ILogProvider {
        ILog Logger { get; }

        string LogFileLocation();
    }
}
