/*
 * Holds one process-wide Windsor container, set by Initialise, and resolves components from it, so
 * Initialise must run before Resolve.
 */
using Castle.Windsor;

namespace Mivolin.Common.Utility
{
    public class IoCFW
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
