using System;
using System.Collections.Generic;
using log4net;
using Mivolin.Common.Utility;

namespace Mivolin.Terminal.Adapter.Install.Framework
{
    /// <summary>
    /// One step of an install run. Values is shared by all the tasks of a run, so a task can hand
    /// what it found to the ones after it.
    /// </summary>
    public abstract class Task : ITask
    {
        private IDictionary<string, string> _values = new Dictionary<string, string>();
        private ILog _logger = NullLogger.Instance;

        public IDictionary<string, string> Values
        {
            get { return _values; }
            set { _values = value; }
        }

        public ILog Logger
        {
            set { _logger = value; }
        }

        public abstract TaskResult Execute();

        public virtual void CleanUp()
        {
        }

        protected TaskResult Success()
        {
            return new TaskResult(TaskResultType.Success);
        }

        protected TaskResult Error(string message)
        {
            Log(message);
            return new TaskResult(TaskResultType.Error, message);
        }

        protected TaskResult Stop(string message)
        {
            return new TaskResult(TaskResultType.Stop, message);
        }

        protected TaskResult Warning(string message)
        {
            Log(message);
            return new TaskResult(TaskResultType.Warning, message);
        }

        protected void Log(string format, params object[] args)
        {
            _logger.InfoFormat("{0}: {1}", GetType().Name, args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// The exception goes to the log; the run reports the message and its cause.
        /// </summary>
        protected TaskResult HandleTaskException(string message, Exception exception)
        {
            Log("{0}{1}{2}", message, Environment.NewLine, exception);
            return new TaskResult(TaskResultType.Error, string.Format("{0} ({1})", message, exception.Message));
        }
    }
}
