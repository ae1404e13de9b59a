/*
 * Looks up running processes by name and starts programs.
 */
using System.Diagnostics;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class ProcessManager : IProcessManager
    {
        public bool IsProcessRunning(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        public bool IsMoreThanOneProcessRunning(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 1;
        }

        public void StartProcess(string fileName)
        {
            Process.Start(fileName);
        }

        public void StartProcessWaitForExit(string fileName, string[] arguments)
        {
            using (var process = Process.Start(fileName, string.Join(" ", arguments)))
                process.WaitForExit();
        }
    }
}
