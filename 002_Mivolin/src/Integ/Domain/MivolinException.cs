using System;

namespace Mivolin.Integ.Domain {

    /// <summary>
    /// Carries an Error; the base Exception message is not set.
    /// </summary>
    public class MivolinException : Exception {

        protected string _message;
        readonly Error _error;

        public MivolinException(Error error) {
            _error = error;
        }

        public Error Error {
            get { return _error; }
        }
    }

    /// <summary>
    /// Thrown when the MID, TID and terminal key have not been configured.
    /// </summary>
    public class MivolinConfigurationNotSetException : MivolinException {
        public MivolinConfigurationNotSetException()
            : base(new Error("The MID, TID and Terminal Key are not configured. Please run the Configuration process.")) {
        }
    }
}
