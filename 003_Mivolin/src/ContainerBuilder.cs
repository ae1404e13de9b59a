/*
 * Builds the Castle Windsor container that wires the terminal adapter, or returns the one already
 * stored in IoCVB. A new container gets the logging facility, the registry helper and five named
 * singletons. Each tender, receipt and message service therefore exists once per container and
 * gets its constructor arguments from it.
 */
using Castle.Windsor;
using Mivolin.Common.Utility;
using Castle.MicroKernel.Registration;
using Castle.Core;
using Mivolin.Terminal.Adapter.RMS.Interface.Utility;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class ContainerBuilder
    {
        public WindsorContainer Build()
        {
            // Build does not store the container it creates. Later Build calls return the same
            // instance only after IoCVB.Initialise has been given it.
            if (IoCVB.Container == null)
            {
                var container = new WindsorContainer();
                container.AddFacility<LoggingFacility>();
                container.Register(Component.For<IRegistryHelper>().ImplementedBy<RegistryHelper>());
                container.AddComponentLifeStyle("MultiTender", typeof(IMultipleTenderProcessor), typeof(MultipleTenderProcessor), LifestyleType.Singleton);
                container.AddComponentLifeStyle("MessageBoxProvider", typeof(IMessageBoxProvider), typeof(MessageBoxProvider), LifestyleType.Singleton);
                container.AddComponentLifeStyle("ReceiptHandler", typeof(IReceiptHandler), typeof(ReceiptHandler), LifestyleType.Singleton);
                container.AddComponentLifeStyle("TTAManger", typeof(ITTAManager), typeof(TTAManager), LifestyleType.Singleton);
                container.AddComponentLifeStyle("TenderProcessor", typeof(ITenderProcessor), typeof(TenderProcessor), LifestyleType.Singleton);
                container.Register();
                return container;
            }
            else
                return (WindsorContainer)IoCVB.Container;
        }
    }
}
