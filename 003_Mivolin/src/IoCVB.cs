/*
 * Keeps one process-wide Windsor container that Initialise sets and Resolve reads. Until
 * Initialise runs, Container is null and Resolve throws a NullReferenceException.
 */
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class IoCVB
    {
        private static IWindsorContainer _container;
        public static IWindsorContainer Container
        {
            get { return _container; }
        }

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        public static void Initialise(IWindsorContainer container)
        {
            _container = container;
        }
    }
}
