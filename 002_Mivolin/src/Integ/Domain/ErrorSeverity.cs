namespace Mivolin.Integ.Domain {

    /// <summary>
    /// Severity of an Error. Fatal is the first member and so the default.
    /// </summary>
    public enum ErrorSeverity {
        Fatal,
        Warning,
        AskRetry,
        Retry
    }
}
