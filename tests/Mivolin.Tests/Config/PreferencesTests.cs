using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Mivolin.Common.Utility;
using Mivolin.Integ;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.Presenters;
using Mivolin.Integ.UI;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Config
{
    /// <summary>
    /// The configuration program's window, as its Main shows it, against the stand-in.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class PreferencesTests : IDisposable
    {
        /// <summary>
        /// Per-user settings path; value names such as Pos.Name are appended straight onto it.
        /// </summary>
        private const string User = @"HKEY_CURRENT_USER\Software\Mivolin\";

        public PreferencesTests()
        {
            StandIn.Configure();
            new RegistryEditor().SetRegistryValue(User + "Pos.Name", "TILL 1");
            new RegistryEditor().SetRegistryValue(User + "Pos.Printer.Type", "TERMINAL");
        }

        public void Dispose()
        {
            StandIn.Configure();
        }

        /// <summary>
        /// The window reports validation, upload and permission messages in this label.
        /// </summary>
        private static string Message(PreferencesForm window)
        {
            return Ui.Text(window, "_lblMessage");
        }

        /// <summary>
        /// Looks for the pairing window among the open forms and gives its status text, or null
        /// while no pairing window is open, so WaitFor can poll it.
        /// </summary>
        private static string PairingStatus(PreferencesForm window)
        {
            return Ui.On(window, () =>
            {
                var pairing = Application.OpenForms.OfType<PairingForm>().FirstOrDefault();
                return pairing == null ? null : pairing.Controls["_lblStatus"].Text;
            });
        }

        /// <summary>
        /// The values set by the constructor and by StandIn.Configure must show up in the window;
        /// "User paired" is the status shown when a key is stored.
        /// </summary>
        [Fact]
        public void OpensWithTheConfiguration()
        {
            var window = Ui.Show(() => new PreferencesForm());

            Assert.Equal(StandIn.Mid, Ui.On(window, () => window.DefaultMerchantID));
            Assert.Equal(StandIn.Tid, Ui.On(window, () => window.DefaultTerminalID));
            Assert.Equal("TILL 1", Ui.On(window, () => window.PosName));
            Assert.Equal("TERMINAL", Ui.On(window, () => window.PrinterType));
            Assert.Equal("UserBased", Ui.On(window, () => window.PairingMode));
            Assert.Equal("User paired", Ui.On(window, () => window.KeyStatus));
            Ui.Close(window);
        }

        [Fact]
        public void IdsThatAreNotNumbersOrTooLongAreRefusedAndOthersSavedAndPaired()
        {
            // Clearing the stored key first means a later "User paired" status can only come from
            // this test's pairing.
            new RegistryEditor().SetRegistryValue(User + "Terminal.Key", "");
            var window = Ui.Show(() => new PreferencesForm());
            Assert.Equal("No key set", Ui.On(window, () => window.KeyStatus));

            Ui.On(window, () => window.DefaultMerchantID = "12a45678901");
            Ui.Click(window, "Pair");
            Ui.WaitFor(() => Message(window).Contains("Merchant ID should contain only numbers"), "The bad MID was not refused.");
            Assert.Contains("Merchant ID can not be longer than 10 digits", Message(window));
            Assert.Equal(StandIn.Mid, new ConfigProviderImpl().DefaultMerchantID);

            // The block ends with a return so that it gives a value, like the other Ui.On calls.
            Ui.On(window, () => { window.DefaultMerchantID = "87654321"; window.DefaultTerminalID = "200"; return window.PosName = "TILL 2"; });
            Ui.Click(window, "Pair");
            Ui.WaitFor(() => Ui.On(window, () => window.KeyStatus) == "User paired", "The terminal was not paired.");

            var config = new ConfigProviderImpl();
            Assert.Equal("87654321", config.DefaultMerchantID);
            Assert.Equal("200", config.DefaultTerminalID);
            Assert.Equal("TILL 2", config.PosName);
            // The stored key must be the one derived from the new MID, which shows that pairing
            // used the newly entered settings.
            Assert.Equal(StandIn.Key("87654321"), config.TerminalKey);
            Ui.Close(window);
        }

        [Fact]
        public void KeyIsVerifiedAndAPairingErrorShows()
        {
            var window = Ui.Show(() => new PreferencesForm());
            Ui.Click(window, "Verify Key");
            Ui.WaitFor(() => PairingStatus(window) == "The key is valid for STAND-IN TERMINAL 100 (MID 12345678, TID 100).", "The key was not verified.");
            Ui.Click(window, "Close");

            Ui.On(window, () => window.DefaultTerminalID = "409");
            Ui.Click(window, "Pair");
            Ui.WaitFor(() => (PairingStatus(window) ?? "").StartsWith("Pairing failed: Two or more systems tried to pair"), "The pairing error did not show.");
            Ui.Click(window, "Close");
            Ui.Close(window);
        }

        [Fact]
        public void LogsAreUploadedToTheStandIn()
        {
            var uploads = Environment.GetEnvironmentVariable("STANDIN_UPLOADS");
            var before = Directory.Exists(uploads) ? Directory.GetFiles(uploads).Length : 0;
            var window = Ui.Show(() => new PreferencesForm());

            Ui.Click(window, "Upload Logs");
            Ui.WaitFor(() => Message(window) == "Logs uploaded successfully", "The logs were not uploaded: " + Message(window));

            Assert.Equal(before + 1, Directory.GetFiles(uploads).Length);
            // Uploaded log names start with the MID and TID, each followed by a hyphen.
            Assert.Contains(Directory.GetFiles(uploads), file => Path.GetFileName(file).StartsWith(StandIn.Mid + "-" + StandIn.Tid + "-"));
            Ui.Close(window);
        }

        [Fact]
        public void FolderWatcherInterfaceIsTurnedOnAndOff()
        {
            // The installed layout: the watcher sits in InstallDir/FileWatcher/.
            var install = Path.Combine(Path.GetTempPath(), "mivolin-install-" + Guid.NewGuid().ToString("N")) + "/";
            var folder = Path.Combine(install, "watched");
            Directory.CreateDirectory(install);
            // Links the test output folder in as FileWatcher, so the watcher is found where the
            // installed layout expects it; this needs the ln command.
            System.Diagnostics.Process.Start("ln", "-s \"" + AppDomain.CurrentDomain.BaseDirectory + "\" \"" + install + "FileWatcher\"").WaitForExit();
            var registry = new RegistryEditor();
            registry.SetRegistryValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\", "InstallDir", install);
            registry.SetRegistryValue(Mivolin.Common.Settings.RegistryKeys.FileWatcher.FOLDER_PATH, folder);
            // Starting from disabled makes turning it on in the window a real change.
            new ConfigProviderImpl().FileWatcherInterfaceEnabled = false;
            var watcherName = "Mivolin.Terminal.Adapter.FileWatcher";

            var window = Ui.Show(() => new PreferencesForm());
            Ui.On(window, () => window.FileWatcherInterfaceEnabled = true);
            Ui.Click(window, "Close");
            // The watched folder appearing is taken as the sign that the watcher started.
            Ui.WaitFor(() => Directory.Exists(folder), "The folder watcher did not start.");
            Assert.True(new ProcessManager().IsProcessRunning(watcherName));
            Assert.True(new ConfigProviderImpl().FileWatcherInterfaceEnabled);

            window = Ui.Show(() => new PreferencesForm());
            Assert.True(Ui.On(window, () => window.FileWatcherInterfaceEnabled));
            Ui.On(window, () => window.FileWatcherInterfaceEnabled = false);
            Ui.Click(window, "Close");
            Ui.WaitFor(() => !new ProcessManager().IsProcessRunning(watcherName), "The folder watcher did not stop.");
            Assert.False(new ConfigProviderImpl().FileWatcherInterfaceEnabled);
        }

        [Fact]
        public void UserWhoIsNotAnAdministratorIsWarned()
        {
            // ContainerBuilder keeps a container that has a parent, so the window gets this one.
            new TerminalAdapterSync();
            // Supplies a non-administrator IUserPermissions and a transient PreferencesPresenter,
            // so the window's presenter is built with these permissions.
            var child = new WindsorContainer();
            child.Register(Component.For<IUserPermissions>().Instance(new NotAnAdministrator()));
            child.AddComponentLifeStyle<PreferencesPresenter>("PreferencesPresenter", LifestyleType.Transient);
            IoC.Container.AddChildContainer(child);
            IoC.Initialise(child);
            try
            {
                var window = Ui.Show(() => new PreferencesForm());

                Assert.Equal("Only an administrator can turn the folder-watcher interface on or off.", Message(window));
                Ui.Close(window);
            }
            finally
            {
                // Runs even when an assertion fails, so the child container given to
                // IoC.Initialise above is not left in place for later tests.
                IoC.Initialise(null);
            }
        }

        /// <summary>
        /// Always reports no administrator rights, which makes the window show the warning checked
        /// above.
        /// </summary>
        private class NotAnAdministrator : IUserPermissions
        {
            public bool IsAdministrator
            {
                get { return false; }
            }
        }
    }
}
