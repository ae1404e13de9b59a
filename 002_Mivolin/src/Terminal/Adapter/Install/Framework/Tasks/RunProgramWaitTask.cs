/*
 * Starts FileToRun with Arguments as a new process through IProcessStarter, waits for it and
 * treats any exit code other than 0 as an Error. Set both properties before Execute runs. A
 * failure to start becomes a HandleTaskException result, and only a zero exit code is logged as
 * success.
 */
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Install.Framework;
using System;


namespace Mivolin.Terminal.Adapter.Install.Framework.Tasks
{

    public class RunProgramWaitTask : Task
    {
        private string _arguments;
        private string _fileToRun;

        private readonly IProcessStarter _processStarter = new ProcessStarter();

        public RunProgramWaitTask(IProcessStarter processStarter)
        {
            // Calling this constructors implies that you want an IProcessStarter that actually does something so
            // never default to null.
            if (processStarter != null)
                _processStarter = processStarter;
        }

        /// <summary>
        /// Keeps the default ProcessStarter, and because it is protected only subclasses can use
        /// it.
        /// </summary>
        protected RunProgramWaitTask()
        {
        }

        public string FileToRun
        {
            get { return _fileToRun; }
            set { _fileToRun = value; }
        }

        public string Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        public override TaskResult Execute()
        {
            // Success is the starting value; the branches below replace it only on a nonzero code
            // or an exception.
            TaskResult result = Success();

            try
            {
                int returnCode = _processStarter.StartProcessWait(_fileToRun, _arguments);

                if (returnCode != 0)
                    result = Error(ErrorMessageBadReturnCode(returnCode));
                else
                    LogSuccess();
            }
            catch(Exception e)
            {
                result = HandleTaskException(ErrorMessage(), e);
            }

            return result;
        }

        private string ErrorMessageBadReturnCode(int exitCode)
        {
            // For example, exit code 2 gives "...The exit code was 2 instead of 0." followed by
            // the pointer to the msiexec install log.
            return String.Format("The program '{0}' did not run correctly. The exit code was {1} instead of 0. Please see the msiexec install log for details.",
                                     _fileToRun, exitCode);
        }

        private string ErrorMessage()
        {
            return String.Format("An error occurred while trying to start the program '{0}' in a new process.", _fileToRun);
        }

        private void LogSuccess()
        {
            Log(String.Format("The file '{0}' was successfully started in a new process.", _fileToRun));
        }
    }


}
