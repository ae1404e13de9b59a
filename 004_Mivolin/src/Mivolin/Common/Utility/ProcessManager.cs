/*
 * Looks up running processes by name and starts programs. Under Mono a program's process is named
 * after the runtime, so its command line is what names the program there.
 */
using System.Diagnostics;
using System.IO;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class ProcessManager : IProcessManager
    {
        public bool IsProcessRunning(string processName)
        {
            return CountProcesses(processName) > 0;
        }

        public bool IsMoreThanOneProcessRunning(string processName)
        {
            return CountProcesses(processName) > 1;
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

        private static int CountProcesses(string processName)
        {
            var count = 0;
            foreach (var process in Process.GetProcesses())
            {
                try
                {
                    if (process.ProcessName == processName || RunsProgram(process.Id, processName))
                        count++;
                }
                catch (System.InvalidOperationException)
                {
                    // The process ended while the list was read.
                }
            }
            return count;
        }

        private static bool RunsProgram(int processId, string processName)
        {
            try
            {
                var commandLine = File.ReadAllText("/proc/" + processId + "/cmdline").Split('\0');
                return commandLine.Length > 1 && Path.GetFileNameWithoutExtension(commandLine[1]) == processName;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
