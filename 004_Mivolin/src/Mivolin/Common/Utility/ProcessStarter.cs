/*
 * Starts programs through the Process class, optionally waiting for their exit code.
 */
using System.Diagnostics;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class ProcessStarter : IProcessStarter
    {
        public void StartProcess(string filePath)
        {
            Process.Start(filePath);
        }

        public int StartProcessWait(string filePath, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(filePath, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
