/*
 * Starts the folder watcher as a separate process under mono and checks from outside that it runs
 * only once, stops on a SHUTDOWN file, and exits without a terminal key. Each instance points the
 * watcher at a fresh temp folder through the registry, and Dispose restores StandIn settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.FileWatcher
{
    /// <summary>
    /// The folder-watcher program itself, started as the README starts it.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class FileWatcherProgramTests : IDisposable
    {
        /// <summary>
        /// The folder is only named here, not created, and the tests expect the watcher to create
        /// it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mivolin-folder-" + Guid.NewGuid().ToString("N"));

        public FileWatcherProgramTests()
        {
            StandIn.Configure();
            new RegistryEditor().SetRegistryValue(RegistryKeys.FileWatcher.FOLDER_PATH, _folder);
        }

        public void Dispose()
        {
            StandIn.Configure();
        }

        private static Process Start()
        {
            // The build copies the program, with what it needs, beside the tests.
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mivolin.Terminal.Adapter.FileWatcher.exe");
            // The path is quoted so that a base directory containing spaces stays one argument.
            return Process.Start(new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false });
        }

        private static string LogText()
        {
            // FileShare.ReadWrite lets the log be read while the watcher still has it open for
            // writing.
            using (var log = new FileStream(Path.Combine(StandIn.LogFolder, "TTALog.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(log).ReadToEnd();
        }

        [Fact]
        public void StartsOnceWatchesTheFolderAndStopsOnShutdown()
        {
            using (var watcher = Start())
            {
                Ui.WaitFor(() => Directory.Exists(_folder), "The watched folder was not set up.");
                using (var second = Start())
                    Assert.True(second.WaitForExit(20000), "A second watcher kept running.");
                Assert.Contains("but a Filewatcher Process is already running.", LogText());
                Assert.False(watcher.HasExited);

                File.WriteAllText(Path.Combine(_folder, "SHUTDOWN"), "SHUTDOWN");

                Assert.True(watcher.WaitForExit(20000), "The watcher did not stop.");
                // The watcher is expected to delete the SHUTDOWN file it acted on.
                Assert.False(File.Exists(Path.Combine(_folder, "SHUTDOWN")));
            }
        }

        [Fact]
        public void WithoutATerminalKeyItExits()
        {
            new RegistryEditor().SetRegistryValue(@"HKEY_CURRENT_USER\Software\Mivolin\Terminal.Key", "");

            using (var watcher = Start())
                Assert.True(watcher.WaitForExit(20000), "The watcher kept running.");
            Assert.Contains("but the terminal configuration is not setup for this user.", LogText());
            // The test expects the watcher to exit before it makes the folder.
            Assert.False(Directory.Exists(_folder));
        }
    }
}
