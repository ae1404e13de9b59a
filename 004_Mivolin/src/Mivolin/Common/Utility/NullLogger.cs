/*
 * A log4net logger that writes nothing: its repository's threshold is Off and it has no appenders.
 */
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class NullLogger : LogImpl
    {
        public static readonly NullLogger Instance = new NullLogger();

        public NullLogger() : base(new Hierarchy { Threshold = Level.Off }.GetLogger("NullLogger"))
        {
        }
    }
}
