/*
 * Builds the Windsor container that the updater resolves its tasks from, or returns the one
 * already held by IoC. Services are registered under string keys, each interface mapped to one
 * implementation. The five update tasks are registered by concrete type, so Windsor supplies their
 * constructor dependencies from these services, such as ITextDownloader for
 * ConfirmUpdateNeededTask.
 */
using Castle.Windsor;
using Mivolin.Common.Network;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Install.Framework;
using Mivolin.Terminal.Adapter.Install.Framework.Tasks;
using Mivolin.Terminal.Adapter.Updater.Tasks;
using Mivolin.Terminal.Adapter.Updater.Utilities;
using Mivolin.Integ.Domain.Utilities;

namespace Mivolin.Terminal.Adapter.Updater
{
    [CoverageEx]
    public static class ContainerBuilder
    {
        public static IWindsorContainer Build()
        {
            // Build does not store the new container itself; UpdaterStart passes the result to
            // IoC.Initialise.
            if (IoC.Container != null)
            {
                return IoC.Container;
            }

            var windsorContainer = new WindsorContainer();
            windsorContainer.AddFacility<LoggingFacility>();
            windsorContainer.AddComponent("registry.editor", typeof(IRegistryEditor), typeof(RegistryEditor));
            windsorContainer.AddComponent("selective.update", typeof(ISelectiveUpdate), typeof(SelectiveUpdate));
            windsorContainer.AddComponent("file.downloader", typeof(IFileDownloader), typeof(FileDownloader));
            windsorContainer.AddComponent("process.starter", typeof(IProcessStarter), typeof(ProcessStarter));
            windsorContainer.AddComponent("user.permissions", typeof(IUserPermissions), typeof(UserPermissions));
            windsorContainer.AddComponent("text.downloader", typeof(ITextDownloader), typeof(TextDownloader));

            windsorContainer.AddComponent("config.provider", typeof(IMivolinConfigurationProvider), typeof(ConfigProviderImpl));

            // Registered without an interface, so they are resolved by class, as UpdateRunner does
            // with IoC.Resolve.
            windsorContainer.AddComponent("confirm.running.as.admin.task", typeof(ConfirmRunningAsAdminTask));
            windsorContainer.AddComponent("confirm.update.needed.task", typeof(ConfirmUpdateNeededTask));
            windsorContainer.AddComponent("confirm.update.allowed.task", typeof(ConfirmUpdateAllowedTask));
            windsorContainer.AddComponent("download.installer.task", typeof(DownloadInstallerTask));
            windsorContainer.AddComponent("start.installer.task", typeof(StartInstallerTask));
            return windsorContainer;
        }
    }
}
