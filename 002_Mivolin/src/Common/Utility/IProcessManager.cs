namespace Mivolin.Common.Utility {
    /// <summary>
    /// Queries, starts and waits on processes by name or file.
    /// </summary>
    public interface IProcessManager {
        bool IsProcessRunning(string processName);
        bool IsMoreThanOneProcessRunning(string processName);
        void StartProcess(string fileName);
        void StartProcessWaitForExit(string fileName, string[] arguments);
    }
}
