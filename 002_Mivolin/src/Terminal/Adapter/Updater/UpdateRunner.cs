/*
 * Drives one update run: it resolves the five update tasks through IoC in a fixed order, hands
 * them to the task runner and then records the run time in the registry. The order matters because
 * TaskRunner stops at the first Stop or Error, so the admin check and the version check guard the
 * download and the installer start. The registry write and the final log happen whatever result
 * the tasks returned.
 */
using System.Collections.Generic;
using log4net;
using Mivolin.Common.Settings;

using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Install.Framework;
using Mivolin.Terminal.Adapter.Install.Framework.Tasks;
using Mivolin.Terminal.Adapter.Updater.Tasks;

namespace Mivolin.Terminal.Adapter.Updater
{
    public class UpdateRunner
    {
        private ITaskRunner _taskRunner;

        private ILog _logger = NullLogger.Instance;

        private IRegistryEditor _registryEditor = new RegistryEditor();

        public UpdateRunner()
        {
            // Popups are off, so outcomes reach only the event log.
            TaskRunner = new TaskRunner(false, "Mivolin Terminal Adapter - Updater");
        }

        public ILog Logger
        {
            get
            {
                // Swapped for the LogProvider logger on first access, and later calls reuse it.
                if (_logger.GetType() == typeof(NullLogger))
                    _logger = new LogProvider().Logger;
                return _logger;
            }
        }

        public ITaskRunner TaskRunner
        {
            set
            {
                _taskRunner = value;
            }
        }

        public IRegistryEditor RegistryEditor
        {
            set
            {
                _registryEditor = value;
            }
        }

        public void RunUpdate()
        {
            Logger.InfoFormat("Updater: Starting update");

            IList<ITask> taskList = new List<ITask>();

            taskList.Add(IoC.Resolve<ConfirmRunningAsAdminTask>());
            taskList.Add(IoC.Resolve<ConfirmUpdateNeededTask>());
            taskList.Add(IoC.Resolve<ConfirmUpdateAllowedTask>());
            taskList.Add(IoC.Resolve<DownloadInstallerTask>());
            taskList.Add(IoC.Resolve<StartInstallerTask>());

            _taskRunner.RunTasks(taskList);
            UpdateRunTime();

            Logger.InfoFormat("Updater: Updater Finished, ExitCode: {0}", System.Environment.ExitCode);
        }

        private void UpdateRunTime()
        {
            try
            {
            // Stored with DateTime.ToString, which uses the current culture's format. Only
            // UnauthorizedAccessException is caught, so any other exception from the write
            // propagates out of RunUpdate.
            _registryEditor.SetRegistryValue(RegistryKeys.UPDATE_LAST_RUN_TIME, System.DateTime.Now.ToString());
            }
            catch(System.UnauthorizedAccessException ex)
            {
            Logger.InfoFormat("Unable to update key: {0}", ex.Message);
            }
        }
    }
}
