/*
 * When Windsor initialises this facility, it registers the LogProvider's logger under the key
 * logger as the ILog service.
 */
using Castle.Core;
using Castle.MicroKernel.Facilities;
using log4net;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class LoggingFacility : AbstractFacility
    {
        protected override void Init()
        {
            var provider = new LogProvider();
            Kernel.AddComponentInstance("logger", typeof(ILog), provider.Logger);
        }
    }
}
