/*
 * Checks running processes by name and starts executables, optionally with arguments and waiting
 * until they exit.
 */
namespace Mivolin.Common.Utility
{
    public interface IProcessManager
    {
        bool IsProcessRunning(string processName);
        bool IsMoreThanOneProcessRunning(string processName);
        void StartProcess(string fileName);
        void StartProcessWaitForExit(string fileName, string[] arguments);
    }
}
