/*
 * Holds a provider ID and service type as settable strings, with no validation. The constructor
 * takes the service type first and the provider ID second.
 */
namespace Mivolin.Integ.Domain
{
    public class ServiceProviderInformation
    {
        private string _providerId;
        private string _serviceType;

        public string ProviderId
        {
            get { return _providerId; }
            set { _providerId = value; }
        }

        public string ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        public ServiceProviderInformation(string serviceType, string providerID)
        {
            ProviderId = providerID;
            ServiceType = serviceType;
        }
    }
}
