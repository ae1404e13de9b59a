/*
 * Checks a parsed INI request before it is used and throws RequestException at the first rule
 * broken. ValidateDocument returns true only when nothing threw, so it never returns false. The
 * checks run in a fixed order, and each later step depends on the earlier ones. First the request
 * section must exist, then the type must be purchase, refund or continue-last-transaction. Then
 * the amount key for that type must be present, and finally the amounts must parse as integers and
 * not be negative. Section and key names are matched ignoring case throughout.
 */
using System;
using Nini.Ini;

namespace Interface.FW.Domain
{
    public class RequestValidator : IRequestValidator
    {
        public bool ValidateDocument(IniDocument iniDocument)
        {
            // Must come first: every later step looks the section up again and would use a null
            // section without this check.
            ValidateRequestSectionExists(iniDocument);

            // Runs before the amount checks, which call ToLower on the type value and so need it
            // to be present.
            ValidateRequestType(iniDocument);
            // Presence is checked on its own, so a missing amount reports "No ... key" rather than
            // an invalid amount.
            ValidateAmountsExist(iniDocument);
            ValidateAmounts(iniDocument);

            // If we get here then the Request is valid
            return true;
        }

        /// <summary>
        /// Continue-last-transaction requires no amount key.
        /// </summary>
        private void ValidateAmountsExist(IniDocument document)
        {
            IniSection requestSection = GetRequestSectionCaseInsensitively(document.Sections);

            string requestType = GetValue(requestSection, IniKeys.REQUEST_TYPE);
            if (requestType.ToLower().Equals(Request.PURCHASE.ToLower()))
            {
                CheckKeyExists(requestSection, IniKeys.AMOUNT_PURCHASE);
            }
            else if (requestType.ToLower().Equals(Request.REFUND.ToLower()))
            {
                CheckKeyExists(requestSection, IniKeys.AMOUNT_REFUND);
            }
        }

        /// <summary>
        /// Fails when the lookup returns null, as it does when no key matches.
        /// </summary>
        private void CheckKeyExists(IniSection requestSection, string key)
        {
            if (GetValue(requestSection, key) == null)
                throw new RequestException(string.Format("No {0} key in [Request] section", key));
        }

        private void ValidateAmounts(IniDocument document)
        {
            IniSection requestSection = GetRequestSectionCaseInsensitively(document.Sections);

            string requestType = GetValue(requestSection, IniKeys.REQUEST_TYPE);
            if (requestType.ToLower().Equals(Request.PURCHASE.ToLower()))
            {
                ValidateNumber(GetValue(requestSection, IniKeys.AMOUNT_PURCHASE), IniKeys.AMOUNT_PURCHASE);
                // Cashout is optional: absent or empty skips it; otherwise it must parse and be
                // non-negative, e.g. "-5" throws.
                if (!string.IsNullOrEmpty(GetValue(requestSection, IniKeys.AMOUNT_CASHOUT)))
                    ValidateNumber(GetValue(requestSection, IniKeys.AMOUNT_CASHOUT), IniKeys.AMOUNT_CASHOUT);
            }
            else if (requestType.ToLower().Equals(Request.REFUND.ToLower()))
            {
                ValidateNumber(GetValue(requestSection, IniKeys.AMOUNT_REFUND), IniKeys.AMOUNT_REFUND);
            }
        }

        /// <summary>
        /// Compares against the literal "request" rather than an IniKeys constant.
        /// </summary>
        private IniSection GetRequestSectionCaseInsensitively(IniSectionCollection sections)
        {
            for (int i = 0; i < sections.Count; i++)
            {
                if (sections[i].Name.ToLower() == "request")
                    return sections[i];
            }

            return null;
        }

        /// <summary>
        /// Parse first, then range; both failures give the same message, e.g. "12.50" fails to
        /// parse and "-1" fails the range check.
        /// </summary>
        private void ValidateNumber(string number, string numberName)
        {
            int numberInt = ValidateNumberParses(number, numberName);

            ValidateNumberAboveZero(numberInt, numberName);
        }

        private void ValidateNumberAboveZero(int number, string numberName)
        {
            // Zero is accepted; only negative values throw.
            if (number < 0)
                throw new RequestException(string.Format("Invalid {0} amount", numberName));            
        }

        private int ValidateNumberParses(string number, string numberName)
        {
            try
            {
                // Int32.Parse rejects decimals, blanks, null and values beyond the int range; each
                // such exception becomes the RequestException.
                return Int32.Parse(number);
            }
            catch(Exception)
            {
                throw new RequestException(string.Format("Invalid {0} amount", numberName));                            
            }            
        }

        private void ValidateRequestType(IniDocument document)
        {
            IniSection requestSection = GetRequestSectionCaseInsensitively(document.Sections);          
            string requestType = GetValue(requestSection, IniKeys.REQUEST_TYPE);
            if (requestType != null)
            {
                // Compared ignoring case, so "purchase" and "PURCHASE" both pass. A missing key
                // (null) falls through to the throw.
                if (requestType.ToLower().Equals(Request.PURCHASE.ToLower()) ||
                    requestType.ToLower().Equals(Request.REFUND.ToLower()) ||
                    requestType.ToLower().Equals(Request.CONTINUE_LAST_TRANSACTION.ToLower()))
                {
                return;
                }
            }

            throw new RequestException("RequestType not supported");            
        }

        /// <summary>
        /// Returns the value of the first key matching ignoring case, or null when none matches.
        /// </summary>
        private string GetValue(IniSection section, string key)
        {
            string[] keys = section.GetKeys();

            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].ToLower() == key.ToLower())
                    return section.GetValue(keys[i]);
            }

            return null;
        }

        private void ValidateRequestSectionExists(IniDocument iniDocument)
        {
            if (GetRequestSectionCaseInsensitively(iniDocument.Sections) == null)
                throw new RequestException("no [Request] scetion in request file");
        }
    }
}
