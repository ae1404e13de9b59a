/*
 * Base addresses for the production, pre-production and test integration servers, each ending in a
 * slash; the fields are writable statics.
 */
using Mivolin.Common.IO;

namespace Mivolin.Common.Settings
{
    //NB: The trailing "/" is required.
    [CoverageEx]
    public class IntegrationServers
    {
        public static string PRODUCTION = "https://integration.mivolin.com/";  
        public static string PREPROD    = "https://integration.test.mivolin.com/";
        public static string TEST       = "https://integrationsimulator.test.mivolin.com/";
    }
}
