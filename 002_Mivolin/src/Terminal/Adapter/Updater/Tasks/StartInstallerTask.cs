using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Install.Framework;
using Mivolin.Terminal.Adapter.Install.Framework.Tasks;
using Mivolin.Terminal.Adapter.Updater.Utilities;

namespace Mivolin.Terminal.Adapter.Updater.Tasks
{
    /// <summary>
    /// Installs the downloaded package quietly with msiexec, which logs beside the package, and
    /// waits for it.
    /// </summary>
    public class StartInstallerTask : RunProgramWaitTask
    {
        public StartInstallerTask(IProcessStarter processStarter) : base(processStarter)
        {
        }

        public override TaskResult Execute()
        {
            var installerPath = Values[ValueNames.INSTALLER_PATH];
            FileToRun = "msiexec";
            Arguments = string.Format("/i \"{0}\" /qn /l*v \"{0}.log\"", installerPath);
            return base.Execute();
        }
    }
}
