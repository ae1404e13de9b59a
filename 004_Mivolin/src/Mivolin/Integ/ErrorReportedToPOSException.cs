using System;

namespace Mivolin.Integ
{     
    /// <summary>
    /// Exception that holds just a message string and no other data.
    /// </summary>
    public class ErrorReportedToPOSException : Exception
    {
        public ErrorReportedToPOSException(String message)
            : base(message)
        {
        }
    }
}
