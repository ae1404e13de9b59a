/*
 * Runs UpdateRunner as its Main does, against update files that each test writes into the folder
 * behind the update URLs. The constructor points the registry at version.txt and allowed.xml,
 * writes an installer package, and serves version 1.0.1 to every terminal. Each Run builds a fresh
 * container and returns Environment.ExitCode. Install attempts are counted as lines in the
 * installs log, which gains one line per attempt.
 */
using System;
using System.IO;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Updater;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Updater
{
    /// <summary>
    /// The updater's run, joined as its Main joins it, against the stand-in update server and the
    /// msiexec stand-in.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class UpdateRunnerTests : IDisposable
    {
        /// <summary>
        /// The update URLs the registry points the updater at; version.txt and allowed.xml are
        /// looked up under this base.
        /// </summary>
        private const string Server = "https://integrationdownloads.mivolin.com/MivolinTerminalAdapter/Current/";
        /// <summary>
        /// Path.Combine throws on null, so STANDIN_FILES must be set or the constructor fails.
        /// </summary>
        private readonly string _files = Path.Combine(Environment.GetEnvironmentVariable("STANDIN_FILES"), "MivolinTerminalAdapter", "Current");
        private readonly string _installs = Environment.GetEnvironmentVariable("STANDIN_INSTALLS");
        private readonly string _installer;

        public UpdateRunnerTests()
        {
            StandIn.Configure();
            var registry = new RegistryEditor();
            registry.SetRegistryValue(RegistryKeys.UPDATE_VERSION_FILE_LOCATION, Server + "version.txt");
            registry.SetRegistryValue(RegistryKeys.UPDATE_ALLOWED_XML_LOCATION, Server + "allowed.xml");
            Directory.CreateDirectory(_files);
            _installer = Path.Combine(_files, "Installer(MivolinTerminalAdapter).msi");
            // The text has 16 characters, so the package is 16 bytes, which is the size the
            // install test expects in the log.
            File.WriteAllText(_installer, "stand-in package");
            // Going by the tests, 1.0.1 counts as a newer version and 1.0.0 as the same one. The
            // wildcard include with an empty exclude lets every terminal update.
            Serve("1.0.1", "<include><pos mid=\"*\" tid=\"*\"/></include><exclude/>");
            // Clears the container so that each Run builds its own; Dispose clears it again.
            IoC.Initialise(null);
        }

        public void Dispose()
        {
            IoC.Initialise(null);
            // RunUpdate reports through Environment.ExitCode, so it is reset to stop a failure
            // leaking into the next test or into the test host's exit.
            Environment.ExitCode = 0;
        }

        private void Serve(string version, string selectiveUpdate)
        {
            File.WriteAllText(Path.Combine(_files, "version.txt"), version + "\r\n");
            File.WriteAllText(Path.Combine(_files, "allowed.xml"), "<selective-update>" + selectiveUpdate + "</selective-update>");
        }

        private static int Run()
        {
            // Builds the container before running, as Main does.
            IoC.Initialise(ContainerBuilder.Build());
            new UpdateRunner().RunUpdate();
            return Environment.ExitCode;
        }

        private int Installs()
        {
            // A missing log means no install has happened yet, so it counts as zero.
            return File.Exists(_installs) ? File.ReadAllLines(_installs).Length : 0;
        }

        private static string LastRunTime()
        {
            return new RegistryEditor().GetRegistryValue(RegistryKeys.UPDATE_LAST_RUN_TIME);
        }

        [Fact]
        public void NewerVersionForThisTerminalIsDownloadedAndInstalled()
        {
            var before = Installs();
            // A marker value that only changes when the run records its last-run time.
            new RegistryEditor().SetRegistryValue(RegistryKeys.UPDATE_LAST_RUN_TIME, "never");

            Assert.Equal(0, Run());

            Assert.Equal(before + 1, Installs());
            Assert.Contains("installed ", File.ReadAllLines(_installs)[before]);
            Assert.Contains("Installer(MivolinTerminalAdapter).msi (16 bytes)", File.ReadAllLines(_installs)[before]);
            Assert.NotEqual("never", LastRunTime());
        }

        [Fact]
        public void SameVersionStopsWithNoNewUpdates()
        {
            Serve("1.0.0", "<include><pos mid=\"*\" tid=\"*\"/></include><exclude/>");
            var before = Installs();

            Assert.Equal(0, Run());
            Assert.Equal(before, Installs());
        }

        [Fact]
        public void TerminalThatIsNotAllowedStopsBeforeTheDownload()
        {
            Serve("1.0.1", "<include><pos mid=\"*\" tid=\"*\"/></include><exclude><pos mid=\"" + StandIn.Mid + "\" tid=\"" + StandIn.Tid + "\"/></exclude>");
            // A download makes a temp MivolinUpdate-* folder, so an unchanged count shows that no
            // download started.
            var downloads = Directory.GetDirectories(Path.GetTempPath(), "MivolinUpdate-*").Length;

            Assert.Equal(0, Run());
            Assert.Equal(downloads, Directory.GetDirectories(Path.GetTempPath(), "MivolinUpdate-*").Length);
        }

        [Fact]
        public void FailedInstallerEndsWithExitCodeOne()
        {
            // An empty installer makes the install fail, which gives exit code 1 and a log line
            // containing "failed ".
            File.WriteAllText(_installer, "");

            Assert.Equal(1, Run());
            Assert.Contains("failed ", File.ReadAllLines(_installs)[Installs() - 1]);
        }
    }
}
