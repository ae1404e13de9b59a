using System.Collections.Generic;
using Newtonsoft.Json;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Turns the POS's additional data, a flat JSON object such as {"enableSurcharge":true}, into
    /// the name and value pairs that a purchase request sends.
    /// </summary>
    public class AdditionalDataFactory
    {
        public Dictionary<string, string> GetAdditionalData(string additionalData)
        {
            if (string.IsNullOrEmpty(additionalData))
                return new Dictionary<string, string>();
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(additionalData) ?? new Dictionary<string, string>();
        }
    }
}
