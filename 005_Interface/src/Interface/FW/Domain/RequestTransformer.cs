/*
 * Turns a parsed INI request document into a Request object for the terminal adapter.
 * TransformIniRequest finds the request section and reads each key through helpers that match key
 * names ignoring case. It fills amounts only for the request type that uses them. Missing keys
 * fall back to defaults: an empty string for text, and the given default for numbers and flags. It
 * does no checking of its own; RequestValidator holds those rules.
 */
using System;
using Nini.Config;
using Nini.Ini;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public class RequestTransformer : IRequestTransformer
    {
        public Request TransformIniRequest(IniDocument iniDocument)
        {
            IConfigSource iniConfigSource = new IniConfigSource(iniDocument);
            Request request = new Request();
            
            IConfig requestSection = GetConfigSection(iniConfigSource.Configs, IniKeys.REQUEST_SECTION_NAME);
            
            // Any type text other than purchase or refund, compared ignoring case, becomes
            // ContinueLastTransaction; e.g. "REFUND" gives Refund, and "" from a missing key gives
            // ContinueLastTransaction.
            request.RequestType = GetRequestType(GetStringValue(requestSection, IniKeys.REQUEST_TYPE));

            if(request.RequestType == RequestType.Purchase)
            {
                // Only purchases carry purchase and cashout amounts. A missing or blank amount key
                // leaves 0, so a purchase with no cashout line sends cashout 0.
                request.PurchaseAmount = GetIntValue(requestSection, IniKeys.AMOUNT_PURCHASE, 0);
                request.CashoutAmount = GetIntValue(requestSection, IniKeys.AMOUNT_CASHOUT, 0);
            }
            else if(request.RequestType == RequestType.Refund)
            {
                // Refunds read only the refund amount; for ContinueLastTransaction no amount is
                // set at all.
                request.RefundAmount = GetIntValue(requestSection, IniKeys.AMOUNT_REFUND, 0);
            }

            // Missing merchant or terminal IDs come back as empty strings, not null.
            request.MerchantID = GetStringValue(requestSection, IniKeys.MERCHANT_ID);
            request.TerminalID = GetStringValue(requestSection, IniKeys.TERMINAL_ID);

            // A missing key yields an empty string here, so Trim has a string to act on.
            string posVendor = GetStringValue(requestSection, IniKeys.POS_PRODUCT_VENDOR).Trim();
            string posName = GetStringValue(requestSection, IniKeys.POS_PRODUCT_NAME).Trim();
            string posVersion = GetStringValue(requestSection, IniKeys.POS_PRODUCT_VERSION).Trim();

            // POS information is attached only when vendor, name and version are all non-blank
            // after trimming. The site reference is optional and passed untrimmed, empty if
            // absent.
            if (posVendor != "" && posName != "" && posVersion != "")
            {
                request.POSInformation = new POSInformation(posVendor, posName, posVersion, GetStringValue(requestSection, IniKeys.POS_SITE_REFERENCE));
            }

            // The tip flag key is a literal rather than an IniKeys constant; when it is absent or
            // blank the flag is false.
            request.ReturnTipAmount = GetBoolValue(requestSection, "ReturnTipAmount", false);

            request.AdditionalData = GetStringValue(requestSection, IniKeys.ADDITIONAL_DATA);

            return request;
        }

        /// <summary>
        /// Returns the value for a key matched ignoring case, or an empty string when no key
        /// matches.
        /// </summary>
        private string GetStringValue(IConfig config, string key)
        {
            string value = string.Empty;            
            string realKey = GetCaseSensitiveKey(config, key);
            if (!string.IsNullOrEmpty(realKey))
                value = config.GetString(realKey);
            return value;
        }

        /// <summary>
        /// A missing key or a blank value leaves defaultValue; otherwise the parse is left to
        /// GetInt with the same default.
        /// </summary>
        private int GetIntValue(IConfig config, string key, int defaultValue)
        {
            // initialise default value
            int value = defaultValue;
            string realKey = GetCaseSensitiveKey(config, key);
            if(realKey != null)
                if(!string.IsNullOrEmpty(GetStringValue(config,key)))
                    value = config.GetInt(realKey, defaultValue);
            return value;
        }

        /// <summary>
        /// Same pattern as GetIntValue, for flags: an absent key or a blank value gives
        /// defaultValue.
        /// </summary>
        private bool GetBoolValue(IConfig config, string key, bool defaultValue)
        {
            // initialise default value
            bool value = defaultValue;
            string realKey = GetCaseSensitiveKey(config, key);
            if (realKey != null)
                if (!string.IsNullOrEmpty(GetStringValue(config, key)))
                    value = config.GetBoolean(realKey, defaultValue);
            return value;
        }

        /// <summary>
        /// Maps a key name to the exact spelling used in the file, so a lookup for "Amount" finds a
        /// key written "AMOUNT". The first match wins, and null means absent.
        /// </summary>
        private string GetCaseSensitiveKey(IConfig config, string key)
        {
            string[] keys = config.GetKeys();

            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].ToLower() == key.ToLower())
                    return keys[i];
            }
            return null;
        }
        
        /// <summary>
        /// Finds a section by name ignoring case; the first match wins, and null means no such
        /// section.
        /// </summary>
        private IConfig GetConfigSection(ConfigCollection configs, string configName)
        {
            for (int i = 0; i < configs.Count; i++)
            {
                if (configs[i].Name.ToLower() == configName.ToLower())
                    return configs[i];
            }
            return null;
        }

        private RequestType GetRequestType(string requestType)
        {
            RequestType returnValue;
            if (requestType.ToLower() == Request.PURCHASE.ToLower())
                returnValue = RequestType.Purchase;
            else if (requestType.ToLower() == Request.REFUND.ToLower())
                returnValue = RequestType.Refund;
            else returnValue = RequestType.ContinueLastTransaction;
            return returnValue;
        }
    }
}
