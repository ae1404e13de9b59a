/*
 * Builds the Castle Windsor container that the rest of the integration resolves its services from.
 * Build either returns the container IoC already holds, when that container has a parent, or
 * creates a new one. A new container gets the logging facility, one implementation for each
 * service interface, and the presenters under string keys as transient components.
 * TerminalAdapterBase.InitialiseContainer passes the result to IoC.Initialise, so every
 * IoC.Resolve call elsewhere depends on the mappings made here.
 */
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Mivolin.Common.IO;
using Mivolin.Common.Network;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.Printing;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.Domain.Utilities.LogUpload;
using Mivolin.Integ.Presenters;
using Mivolin.Integ.Presenters.SubPresenters;

namespace Mivolin.Integ
{
    /// <summary>
    /// Keeps no state of its own; each Build call that does not reuse the existing container
    /// creates and fills a separate container.
    /// </summary>
    [CoverageEx]
    internal class ContainerBuilder
    {
        public IWindsorContainer Build()
        {
            // Reuse happens only when IoC holds a container and that container has a parent. With
            // no container, or a top-level one, execution falls through and a new container is
            // built, so callers that run Build on every transaction get a fresh container each
            // time in that case.
            if (IoC.Container != null && IoC.Container.Parent != null) return IoC.Container;

            var windsorContainer = new WindsorContainer();

            // Added before the registrations, because Windsor expects a facility to be in place
            // before the components it serves are registered.
            windsorContainer.AddFacility<LoggingFacility>();
            // None of these registrations names a lifestyle, so Windsor's default singleton
            // lifestyle applies: every resolve of one of these interfaces from this container
            // returns the same instance. A second registration for an interface already listed
            // here would not replace the first, because Windsor resolves the first registered
            // component by default.
            windsorContainer.Register(Component.For(typeof (IMivolinConfigurationProvider)).ImplementedBy(typeof (ConfigProviderImpl)));
            windsorContainer.Register(Component.For(typeof (IStartTransactionRequestManager)).ImplementedBy(typeof (StartTransactionRequestManager)));
            windsorContainer.Register(Component.For(typeof (IUpdateRequestManager)).ImplementedBy(typeof (UpdateRequestManager)));
            windsorContainer.Register(Component.For(typeof (ICancelRequestManager)).ImplementedBy(typeof (CancelRequestManager)));
            windsorContainer.Register(Component.For(typeof (ISendInputRequestManager)).ImplementedBy(typeof (SendInputRequestManager)));
            windsorContainer.Register(Component.For(typeof (IReconciliationReportingRequestManager)).ImplementedBy(typeof (ReconciliationReportRequestManager)));
            windsorContainer.Register(Component.For(typeof (IManualSettlementRequestManager)).ImplementedBy(typeof (ManualSettlementRequestManager)));
            windsorContainer.Register(Component.For(typeof (ICompletionRequestManager)).ImplementedBy(typeof (CompletionRequestManager)));
            windsorContainer.Register(Component.For(typeof (ITransactionPrinter)).ImplementedBy(typeof (TransactionPrinter)));
            windsorContainer.Register(Component.For(typeof (IWebRequestHelper)).ImplementedBy(typeof (WebRequestHelper)));
            windsorContainer.Register(Component.For(typeof (IRequestFactory)).ImplementedBy(typeof (RequestFactory)));
            windsorContainer.Register(Component.For(typeof (ILogUploadRequestFactory)).ImplementedBy(typeof (LogUploadRequestFactory)));
            windsorContainer.Register(Component.For(typeof (ICOMPrinter)).ImplementedBy(typeof (COMPrinter)));
            windsorContainer.Register(Component.For(typeof (IQuestionPresenter)).ImplementedBy(typeof (QuestionPresenter)));
            windsorContainer.Register(Component.For(typeof (IAPILog)).ImplementedBy(typeof (APILogger)));
            windsorContainer.Register(Component.For(typeof (ITransactionIdProvider)).ImplementedBy(typeof (TransactionIdProvider)));
            windsorContainer.Register(Component.For(typeof (IAfterpayPurchaseRequestManager)).ImplementedBy(typeof (AfterpayPurchaseRequestManager)));
            windsorContainer.Register(Component.For(typeof (IAfterpayRefundRequestManager)).ImplementedBy(typeof (AfterpayRefundRequestManager)));
            windsorContainer.Register(Component.For(typeof (IAfterpayActivatedDeviceRequestManager)).ImplementedBy(typeof (AfterpayActivatedDeviceRequestManager)));
            windsorContainer.Register(Component.For(typeof (IAfterpayActivatedDeviceChecker)).ImplementedBy(typeof (AfterpayActivatedDeviceChecker)));
            windsorContainer.Register(Component.For(typeof (IStartTransactionPresenter)).ImplementedBy(typeof (StartTransactionPresenter)));
            windsorContainer.Register(Component.For(typeof (ITerminalAdapterFormCreator)).ImplementedBy(typeof (TerminalAdapterFormCreator)));
            windsorContainer.Register(Component.For(typeof (ICOMCaller)).ImplementedBy(typeof (COMCaller)));
            windsorContainer.Register(Component.For(typeof (IPairingRequestManager)).ImplementedBy(typeof (PairingRequestManager)));
            windsorContainer.Register(Component.For(typeof (ITerminalInfomationRequestManager)).ImplementedBy(typeof (TerminalInformationRequestManager)));
            windsorContainer.Register(Component.For(typeof (IFileWatcherManager)).ImplementedBy(typeof (FileWatcherManager)));
            windsorContainer.Register(Component.For(typeof (IProcessManager)).ImplementedBy(typeof (ProcessManager)));
            windsorContainer.Register(Component.For(typeof (IFileManager)).ImplementedBy(typeof (FileManager)));
            windsorContainer.Register(Component.For(typeof (ILogUploader)).ImplementedBy(typeof (LogUploader)));
            windsorContainer.Register(Component.For(typeof (ILogProvider)).ImplementedBy(typeof (LogProvider)));
            windsorContainer.Register(Component.For(typeof (IFileZipper)).ImplementedBy(typeof (FileZipper)));
            windsorContainer.Register(Component.For(typeof (IUserPermissions)).ImplementedBy(typeof (UserPermissions)));

            // Unlike the services above, the presenters are transient and keyed by name. Each
            // resolve creates a new presenter, while the singleton services it depends on are
            // shared.
            windsorContainer.AddComponentLifeStyle<MainPresenter>("MainPresenter", LifestyleType.Transient);
            windsorContainer.AddComponentLifeStyle<ReportingPresenter>("ReportingPresenter", LifestyleType.Transient);
            windsorContainer.AddComponentLifeStyle<SettlementPresenter>("SettlementPresenter", LifestyleType.Transient);
            windsorContainer.AddComponentLifeStyle<CompletionPresenter>("CompletionPresenter", LifestyleType.Transient);
            windsorContainer.AddComponentLifeStyle<PreferencesPresenter>("PreferencesPresenter", LifestyleType.Transient);
            windsorContainer.AddComponentLifeStyle<PairingPresenter>("PairingPresenter", LifestyleType.Transient);

            // The container is returned without being stored here; storing it is left to the
            // caller.
            return windsorContainer;    
        }
    }
}
