/*
 * Pairing reply holding the key. Key starts empty, but the constructor always overwrites it, with
 * null if null is passed.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class PairingResponse : Response
    {
        private readonly string _key = string.Empty;

        public PairingResponse(string key)
        {
            _key = key;
        }

        public string Key
        {
            get { return _key; }
        }
    }
}
