/*
 * Starts a process from a file path, or starts one with arguments and returns an int result.
 */
namespace Mivolin.Common.Utility
{
    /// <summary>
    /// Abstraction wrapper for the Process class.
    /// </summary>
    public interface IProcessStarter
    {
        void StartProcess(string filePath);
        int StartProcessWait(string filePath, string arguments);
    }
}
