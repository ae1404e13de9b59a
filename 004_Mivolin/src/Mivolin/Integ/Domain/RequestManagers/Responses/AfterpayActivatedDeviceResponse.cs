/*
 * Reply to the device activation check: whether Afterpay is enabled, and the time in epoch seconds
 * after which to ask again.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class AfterpayActivatedDeviceResponse : Response
    {
        private bool _enabled = false;
        /// <summary>
        /// Stays -1 for error replies and for any JSON without the field, so the checker asks again
        /// straight away.
        /// </summary>
        private long _retryTime = -1;

        public AfterpayActivatedDeviceResponse()
        {
            
        }

        public AfterpayActivatedDeviceResponse(Error error)
        {
            Error = error;
        }

        public AfterpayActivatedDeviceResponse(bool enabled, long retryTime)
        {
            _enabled = enabled;
            _retryTime = retryTime;
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public long RetryTime
        {
            get { return _retryTime; }
            set { _retryTime = value; }
        }
    }
}
