/*
 * Enumeration of error severities, with implicit values zero to three in declaration order.
 */
namespace Mivolin.Integ.Domain
{
    public enum ErrorSeverity
    {
        Fatal,
        Warning,
        AskRetry,
        Retry,
    }

}
