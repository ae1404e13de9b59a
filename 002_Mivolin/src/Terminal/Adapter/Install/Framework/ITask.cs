/*
 * Defines a task that carries a string-keyed value map, runs through Execute to give a TaskResult,
 * and has a CleanUp step, plus the four result kinds.
 */
using System.Collections.Generic;

namespace Mivolin.Terminal.Adapter.Install.Framework {
    public interface ITask {
        IDictionary<string, string> Values { get; set; }

        TaskResult Execute();

        void CleanUp();
    }

    public enum TaskResultType {
        Success,
        Error,
        Warning,
        Stop
    }
}
