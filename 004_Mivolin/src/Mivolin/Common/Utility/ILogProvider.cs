/*
 * Supplies a log4net logger together with the location of its log file.
 */
using log4net;

namespace Mivolin.Common.Utility
{
    public interface ILogProvider
    {
        ILog Logger { get; }

        string LogFileLocation();
    }
}
