/*
 * HTTP method names used by the completion requests.
 */
namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public static class HTTP
    {
        public const string POST = "POST";
        public const string DELETE = "DELETE";
    }
}
