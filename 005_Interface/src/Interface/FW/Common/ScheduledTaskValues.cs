/*
 * Name and default time value for the auto-update scheduled task.
 */
namespace Interface.FW.Common
{
    public class ScheduledTaskValues
    {
        public const string NAME = "Mivolin Terminal Adapter - FileWatcher Interface AutoUpdate";
        public const string DEFAULT_TIME = "0030";
    }
}
