/*
 * Runs a list of tasks in order, passing each one the shared values and reporting outcomes through
 * optional message boxes and the Windows event log under the program name. A Stop or Error result
 * ends the loop, and within RunTasks only an Error sets the exit code to 1. A Warning is reported
 * and the run continues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Mivolin.Terminal.Adapter.Install.Framework
{
    public class TaskRunner : ITaskRunner
    {
        private readonly bool _displayPopups;
        private readonly string _programName;
        private IDictionary<string, string> _values = new Dictionary<string, string>();

        public TaskRunner(bool displayPopups, string programName)
        {
            _displayPopups = displayPopups;
            _programName = programName;
        }

        public IDictionary<string, string> Values
        {
            get { return _values; }
        }

        public void RunTasks(IList<ITask> tasks)
        {
            // Reset first so the exit code reflects only this run: it stays 0 unless NotifyError
            // runs.
            Environment.ExitCode = 0;

            foreach (ITask task in tasks)
            {
                task.Values = _values;

                TaskResult result = RunTask(task);
                // Clean-up runs before any notification or break, so a task that stops or fails is
                // still cleaned up.
                RunTaskCleanUp(task);

                if (result.Stopped)
                    NotifyStop(result.Message);

                if (result.Failed)
                    NotifyError(result.Message);

                // The break comes before the merge, so values from a stopped or failed result
                // never reach later tasks.
                if (result.Failed || result.Stopped)
                    break;

                if (result.HasWarning)
                    NotifyWarning(result.Message);

                // MergeValues returns a new dictionary, so each later task receives a fresh object
                // holding everything merged so far.
                if (result.Values != null)
                    _values = MergeValues(Values, result.Values);
            }
        }

        public void NotifyStop(string message)
        {
            if(_displayPopups)
                MessageBox.Show(message, _programName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            System.Diagnostics.EventLog.WriteEntry(_programName, message, EventLogEntryType.Information);
        }

        private TaskResult RunTask(ITask task)
        {
            // Execute is called without a try block, so an exception escaping it leaves RunTasks
            // before CleanUp runs. ConfirmRunningAsAdminTask, ConfirmUpdateNeededTask and
            // RunProgramWaitTask turn their own exceptions into results.
            return task.Execute();
        }

        public void NotifyWarning(string message)
        {
            if(_displayPopups)
                MessageBox.Show(message, _programName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            EventLog.WriteEntry(_programName, message, EventLogEntryType.Warning);
        }

        public void NotifyError(string message)
        {
            if (_displayPopups)
                MessageBox.Show(message, _programName, MessageBoxButtons.OK, MessageBoxIcon.Error);


            EventLog.WriteEntry(_programName, message, EventLogEntryType.Error);

            Environment.ExitCode = 1;
        }

        private void RunTaskCleanUp(ITask task)
        {
            try
            {
                // Any exception from CleanUp is swallowed, so it cannot change the result or stop
                // the loop.
                task.CleanUp();
            }
            catch
            {}
        }

        /// <summary>
        /// Later dictionaries win on duplicate keys: merging {A:1} and then {A:2, B:3} gives {A:2,
        /// B:3}, and the inputs are left unchanged.
        /// </summary>
        public static IDictionary<TKey, TValue> MergeValues<TKey, TValue>(params IDictionary<TKey, TValue>[] dictionaries)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (IDictionary<TKey, TValue> dictionary in dictionaries)
            {
                foreach (KeyValuePair<TKey, TValue> pair in dictionary)
                {
                    result[pair.Key] = pair.Value;
                }
            }

            return result;

        }
    }
}
