/*
 * Entry point of the tray program that watches a folder for request files. Main refuses to start a
 * second copy, or to run without a merchant ID, terminal ID and terminal key in the configuration.
 * It then builds the container, resolves the presenter and reads the folder path from the
 * registry. It starts watching before entering the message loop. The tray icon's Exit item stops
 * the program only indirectly, by writing the shutdown file into the watched folder. State lives
 * in static fields that Main sets and the menu handler reads.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Interface.FW.Common;
using FileNames = Interface.FW.Common.FileNames;
using Interface.FW.Presenter;
using Mivolin.Common.IO;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Common.Utility.CompactFramework.Hacks;
using Mivolin.Integ.Domain.Utilities;
using log4net;

namespace Interface.FW.SystemTray
{
    [CoverageEx]
    static class FileWatcher
    {
        /// <summary>
        /// Made directly rather than taken from the container, so StopWatching uses it without
        /// IoCFW.
        /// </summary>
        static readonly IFileManager _fileManager = new FileManager();

        private static string _folderPath;

        private static NotifyIcon _notifyIcon;
        private static FolderWatcherPresenter _presenter;
        private static ILog _logger;
        private static IMivolinConfigurationProvider _config;

        /// <summary>
        /// Created on first use, so the early refusal paths in Main can log before the container
        /// exists.
        /// </summary>
        private static ILog Logger
        {
            get
            {
                if(_logger == null)
                    _logger = new LogProvider().Logger;

                return _logger;
            }
        }
        
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, which is why these calls come first.
            Application.SetCompatibleTextRenderingDefault(false);

            // ensure that only one instance can start
            ProcessManager pm = new ProcessManager();
            // Compares against other processes of the same name. A second copy logs and returns
            // without building the container.
            if (pm.IsMoreThanOneProcessRunning(Process.GetCurrentProcess().ProcessName))
            {
                Logger.InfoFormat("The user {0} tried to start a FileWatcher process, but a Filewatcher Process is already running.", Env.UserName);
                return;
            }
            
            IoCFW.Initialise(new ContainerBuilderFW().Build());

            _config = IoCFW.Resolve<IMivolinConfigurationProvider>();

            // If any of the three settings is empty, start-up stops before the presenter or
            // watcher is made.
            if (string.IsNullOrEmpty(_config.MerchantID) || string.IsNullOrEmpty(_config.TerminalID) || string.IsNullOrEmpty(_config.TerminalKey))
            {
                Logger.InfoFormat("The user {0} tried to start a FileWatcher, but the terminal configuration is not setup for this user. Please check the MerchantID, TerminalID, and Terminal Key in the TTA Config.", Env.UserName);
                return;
            }

            _presenter = IoCFW.Resolve<FolderWatcherPresenter>();

            // The registry default is used when no folder path is stored; FolderWatcher creates
            // the folder if it is missing.
            _folderPath = new RegistryEditor().GetRegistryValueOrDefault(RegistryKeys.FileWatcher.FOLDER_PATH, RegistryDefaults.FOLDER_PATH);

            // The handler is attached before StartWatching, so a watch that ends at once still
            // ends the program; Application.Run keeps the message loop alive with no form until
            // this fires.
            _presenter.ShutDown += () => Application.Exit();

            _presenter.StartWatching(_folderPath);

            DisplaySystemTrayIcon();

            // Runs with no form and returns only after Application.Exit, which the ShutDown
            // handler calls.
            Application.Run();
        }

        private static void DisplaySystemTrayIcon()
        {
            _notifyIcon = new NotifyIcon();
            _notifyIcon.Text = "Mivolin Terminal Adapter - File Watcher Interface";
            _notifyIcon.Icon = Resources.mivolin;

            ContextMenu notifyMenu = new ContextMenu();
            // Exit does not end the process itself; see StopWatching.
            notifyMenu.MenuItems.Add("Exit", StopWatching);

            _notifyIcon.ContextMenu = notifyMenu;
            _notifyIcon.Visible = true;
        }

        private static void StopWatching(object sender, EventArgs e)
        {
            // Writes the shutdown file into the watched folder, which the FolderWatcher loop
            // checks on each pass. The loop then ends and reports to the presenter.
            _fileManager.CreateFile(Dir.AddSeparatorAtEnd(_folderPath) + FileNames.SHUTDOWN_FILENAME, FileNames.SHUTDOWN_FILENAME);
        }
    }
}
