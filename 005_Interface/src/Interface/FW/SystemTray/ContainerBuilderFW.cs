/*
 * Wires up the Castle Windsor container that FileWatcher.Main hands to IoCFW. Each service
 * interface is mapped to one concrete class. Windsor fills constructor parameters from these
 * registrations, as when TTAManager receives the registered ITerminalAdapter.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Interface.FW.Domain;
using Interface.FW.Presenter;
using Interface.FW.View;
using Mivolin.Common.IO;
using Mivolin.Common.Utility;
using Mivolin.Integ;
using Mivolin.Integ.Domain.Utilities;
using FolderWatcher = Interface.FW.View.FolderWatcher;

namespace Interface.FW.SystemTray
{
    [CoverageEx]
    public class ContainerBuilderFW
    {
        /// <summary>
        /// Every component, FolderWatcherPresenter included, is a singleton: one instance for
        /// every Resolve.
        /// </summary>
        public IWindsorContainer Build()
        {
            var container = new WindsorContainer();

            container.AddFacility("Logging", new LoggingFacility());

            // A singleton, so FolderWatcher.Presenter gets the presenter that Main resolved, whose
            // handlers are hooked to the terminal adapter's events.
            container.AddComponentLifeStyle("FolderWatcherPresenter",
                                        typeof(FolderWatcherPresenter),
                                        Castle.Core.LifestyleType.Singleton);

            container.Register(Component.For(typeof(ITTAManager)).
                ImplementedBy(typeof(TTAManager)));

            container.Register(Component.For(typeof(ITerminalAdapter)).
                ImplementedBy(typeof(TerminalAdapter)));

            // The using alias at the top makes FolderWatcher here mean the View class, not the
            // SystemTray FileWatcher.
            container.Register(Component.For(typeof(IFolderWatcher)).
                ImplementedBy(typeof(FolderWatcher)));

            container.Register(Component.For(typeof(IRequestFileParser)).
                ImplementedBy(typeof(RequestFileParser)));

            container.Register(Component.For(typeof(IRequestTransformer)).
                ImplementedBy(typeof(RequestTransformer)));

            container.Register(Component.For(typeof(IRequestValidator)).
                ImplementedBy(typeof(RequestValidator)));

            container.Register(Component.For(typeof(IFileWriter)).
                ImplementedBy(typeof(FileWriter)));

            container.Register(Component.For(typeof(IFileManager)).
                ImplementedBy(typeof(FileManager)));

            // Main resolves this provider to read MerchantID, TerminalID and TerminalKey before
            // anything else starts.
            container.Register(Component.For(typeof (IMivolinConfigurationProvider)).
                             ImplementedBy(typeof (ConfigProviderImpl)));

            // Returned with nothing resolved; components are created on the first Resolve that
            // needs them.
            return container;
        }
    }
}
