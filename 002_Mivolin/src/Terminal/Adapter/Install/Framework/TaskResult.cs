/*
 * Carries a task's outcome back to TaskRunner: a TaskResultType, an optional message and a
 * dictionary of values that the runner merges into its shared set. Failed, HasWarning and Stopped
 * are each true for exactly one result type, and Success matches none of them.
 */
using System;
using System.Collections.Generic;

namespace Mivolin.Terminal.Adapter.Install.Framework
{
    public class TaskResult
    {
        private readonly string _message;
        private readonly TaskResultType _result;
        private readonly IDictionary<string, string> _values = new Dictionary<string, string>();

        public TaskResult(TaskResultType result, string message)
        {
            _result = result;
            _message = message;
        }

        /// <summary>
        /// Only Success may omit a message, and any other type throws TaskResultException, so every
        /// warning, stop or error carries text for the runner to show. Message stays null when this
        /// constructor is used.
        /// </summary>
        public TaskResult(TaskResultType result)
        {
            if (result != TaskResultType.Success)
                throw new TaskResultException("You must specify a message unless task was completed successfully.");

            _result = result;
        }

        public string Message
        {
            get { return _message; }
        }

        public TaskResultType Result
        {
            get { return _result; }
        }

        public bool Failed
        {
            get { return _result == TaskResultType.Error; }
        }

        public bool HasWarning
        {
            get { return _result == TaskResultType.Warning; }
        }

        public IDictionary<string, string> Values
        {
            get { return _values; }
        }

        public bool Stopped
        {
            get { return _result == TaskResultType.Stop; }
        }
    }

    public class TaskResultException : Exception
    {
        public TaskResultException(string message) : base(message)
        {
        }
    }
}
