/*
 * Holds base addresses for the production, pre-production and test gateway servers; the fields are
 * static but not readonly, so code may reassign them.
 */
using Mivolin.Common.IO;

namespace Mivolin.Common.Settings
{
    //NB: The trailing "/" is required.
    [CoverageEx]
    public class AfterpayGatewayServers
    {
        public static string PRODUCTION = "https://afterpay-integration.mivolin.com/";  
        public static string PREPROD    = "https://afterpay-integration.test.mivolin.com/";
        public static string TEST       = "https://afterpaysimulator.test.mivolin.com/";
    }
}
