/*
 * Groups constant values for a scheduled task: a batch file name, a default time string and a task
 * name.
 */
namespace Mivolin.Integ.Common.Settings
{
    #region Scheduled Task
    public class ScheduledTaskValues
    {
        public const string BATCH_FILE_NAME = "ScheduledTask.bat";

        public const string DEFAULT_TIME = "0000";

        public const string NAME = "Mivolin Terminal Adapter AutoUpdate";
    }
    #endregion
}
