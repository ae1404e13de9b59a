/*
 * Base reply for every request: it holds an error, or none on success, and ErrorOccurred is true
 * exactly when Error is non-null.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class Response
    {
        private Error _error;

        public Response(Error error)
        {
            _error = error;
        }

        public Response()
        {
            
        }

        public Error Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public bool ErrorOccurred
        {
            get { return _error != null; }
        }
    }
}
