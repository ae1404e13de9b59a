/*
 * Declares a runner that takes a list of ITask instances to run.
 */
using System.Collections.Generic;

namespace Mivolin.Terminal.Adapter.Install.Framework {
    public interface ITaskRunner {
        void RunTasks(IList<ITask> tasks);
    }
}
