/*
 * Holds one process-wide Windsor container and forwards resolution calls to it. Initialise must
 * run first; until then Container is null, and every Resolve or GetFacility call throws
 * NullReferenceException.
 */
using System.Collections;
using Castle.Windsor;
using Mivolin.Common.IO;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class IoC
    {
        private static IWindsorContainer _container;

        public static IWindsorContainer Container
        {
            get
            {
                return _container;
            }
        }

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        public static T Resolve<T>(IDictionary args)
        {
            return Container.Resolve<T>(args);
        }

        /// <summary>
        /// To be used if you want to create a screen. See PreauthScreenView.
        /// </summary>
        public static T ResolvePresenter<T>(object view) //to be used by presenters. Sets up the View.
        {
            // Passes the view as a constructor argument named view, so the resolved presenter's
            // view parameter receives this exact object.
            return Resolve<T>(new Hashtable { { "view", view } });
        }

        public static void Initialise(IWindsorContainer container)
        {
            _container = container;
        }

        public static T GetFacility<T>(string facilityName)
        {
            return (T) Container[facilityName];
        }
    }
}
