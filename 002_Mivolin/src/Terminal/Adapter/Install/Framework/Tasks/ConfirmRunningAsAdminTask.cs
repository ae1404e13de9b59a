/*
 * Checks through IUserPermissions whether the process runs with administrator rights. It returns
 * Success if so and Error otherwise, and an Error halts TaskRunner with exit code 1. An exception
 * during the check is turned into a result by HandleTaskException.
 */
using System;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Install.Framework;

namespace Mivolin.Terminal.Adapter.Install.Framework.Tasks
{
    public class ConfirmRunningAsAdminTask : Task
    {
        private readonly IUserPermissions _userPermissions = new UserPermissions();

        /// <summary>
        /// Unlike RunProgramWaitTask, a null argument here replaces the default UserPermissions.
        /// Execute then throws inside its try block and returns the HandleTaskException result.
        /// </summary>
        public ConfirmRunningAsAdminTask(IUserPermissions userPermissions)
        {
            _userPermissions = userPermissions;
        }

        public ConfirmRunningAsAdminTask() {}

        public override TaskResult Execute()
        {
            TaskResult result;

            try
            {
                if (_userPermissions.IsAdministrator)
                {
                    Log("Running as Administrator");
                    result = Success();
                }
                else
                {
                    const string message = "Not currently running as administrator, you need administrator rights to proceed.";
                    Log(message);
                    result = Error(message);
                }
            }
            catch (Exception e)
            {
                result = HandleTaskException(
                		"An error occured while checking if the user was an administrator. Please make sure you're running this as an Administrator.", e);
            }

            return result;
        }
    }
}
