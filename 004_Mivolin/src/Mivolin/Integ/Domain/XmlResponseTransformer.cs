/*
 * Turns an XML response document into a Transaction by running one XPath query per field. Each
 * query uses "//" and so reads the first match anywhere in the document. A missing single value
 * becomes an empty string, a missing list becomes an empty list, and a missing or unparsable tip
 * amount becomes 0. Claim items and extra data keep their inner markup, while other values keep
 * only text.
 */
using System.Collections.Generic;
using System.Xml;
using System;

namespace Mivolin.Integ.Domain
{
    public class XmlResponseTransformer
    {
        public static Transaction TransformXmlToTransaction(XmlDocument doc)
        {
            // Initializer assignments run in the listed order. Question always gets an object,
            // even with empty text, and TerminalMessagesStrings appends to the new transaction's
            // empty list.
            var transaction = new Transaction
                                  {
                                      Status = AttributeOrNodeValue(doc, "//transaction/@status"),
                                      ID = AttributeOrNodeValue(doc, "//transaction/@id"),
                                      Question = new Question(AttributeOrNodeValue(doc, "//question/@text"), NodeValues(doc, "//question/option/@value")),
                                      TerminalMessagesStrings = NodeValues(doc, "//message/@text"),
                                      Receipts = GetReceipts(doc),
                                      CardType = AttributeOrNodeValue(doc, "//card/type"),
                                      AuthorisationCode = AttributeOrNodeValue(doc, "//authorisation-code"),
                                      ReferenceNumber = AttributeOrNodeValue(doc, "//transaction-reference"),
                                      Result = AttributeOrNodeValue(doc, "//result"),
                                      TipAmount = AttributeOrNodeValueAsInteger(doc, "//tip-amount"),
                                      TipCompletionReference = AttributeOrNodeValue(doc, "//tip-completion-reference"),
                                      CompletionReference = AttributeOrNodeValue(doc, "//completion-reference"),
                                      ExtraData = GetInnerXML(doc, "//extra-data"),
                                      EasyclaimTransactionID = AttributeOrNodeValue(doc, "//easyclaim-transaction-id"),
                                      EasyclaimStatusCode = AttributeOrNodeValue(doc, "//easyclaim/@status-code"),
                                      HealthpointTotalAmount = AttributeOrNodeValue(doc, "//healthpoint-total-benefit-amount"),
                                      HealthpointTransactionID = AttributeOrNodeValue(doc, "//healthpoint-ref-tag"),
                                      HealthpointSettlementDateTime = AttributeOrNodeValue(doc, "//healthpoint-settlement-date-time"),
                                      HealthpointTransactionDateTime = AttributeOrNodeValue(doc, "//healthpoint-transaction-date-time"),
                                      HealthpointMemberNumber = AttributeOrNodeValue(doc, "//healthpoint-member-number"),
                                      HealthpointProviderId = AttributeOrNodeValue(doc, "//healthpoint-provider-id"),
                                      HealthpointServiceType = AttributeOrNodeValue(doc, "//healthpoint-service-type"),
                                      HealthpointClaimItems = GetHealthpointClaimItems(doc),
                                      HealthpointVoidResponseCode = AttributeOrNodeValue(doc, "//healthpoint-void-response-code"),
                                      HealthpointFreeText = AttributeOrNodeValue(doc, "//healthpoint-free-text"),
                                      HealthpointMessages = GetHealthpointMessages(doc),
                                      HealthpointGapAmount = AttributeOrNodeValue(doc, "//healthpoint-gap-amount"),
                                      HealthpointPhfResponseCode = AttributeOrNodeValue(doc, "//healthpoint-phf-response-code"),
                                      HealthpointPhfResponseCodeDescription = AttributeOrNodeValue(doc, "//healthpoint-phf-response-code-description"),
                                      HealthpointErrorCode = AttributeOrNodeValue(doc, "//healthpoint-error-code"),
                                      HealthpointErrorDescription = AttributeOrNodeValue(doc, "//healthpoint-error-description"),
                                      HealthpointHealthFundName = AttributeOrNodeValue(doc, "//healthpoint-healthfund-name"),
                                      HealthpointHealthFundIdentifyingDigits = AttributeOrNodeValue(doc, "//healthpoint-healthfund-identifying-digits"),
                                      CardToken = AttributeOrNodeValue(doc, "//card-token"),
                                      CardTokenExpiryDateDate = AttributeOrNodeValue(doc, "//card-token-expiry-date"),
                                      CardTokenStatusCode = AttributeOrNodeValue(doc, "//card-token-status-code"),
                                      CardTokenErrorMessage = AttributeOrNodeValue(doc, "//card-token-error-message")
                                  };

            return transaction;
        }

        /// <summary>
        /// Concatenates the inner XML of every matching element inside one wrapper element. Even
        /// with no matches it returns the empty wrapper pair, never an empty string. Example: two
        /// matches holding &lt;item/&gt; each give the wrapper around both items.
        /// </summary>
        private static string GetHealthpointClaimItems(XmlDocument doc)
        {
            var items = doc.SelectNodes("//healthpoint-claim-items");
            var result = "<healthpoint-claim-items>";
            foreach (XmlNode item in items)
            {
                result += item.InnerXml;
            }
            return result + "</healthpoint-claim-items>";
        }

        private static List<string> GetHealthpointMessages(XmlDocument doc)
        {
            var results = new List<string>();
            // Collects the text of each healthpoint-message child of healthpoint-messages in
            // document order; none gives an empty list.
            var points = doc.SelectNodes("//healthpoint-messages/healthpoint-message");
            foreach (XmlNode point in points)
            {
                results.Add(point.InnerText);
            }
            return results;
        }

        private static List<Receipt> GetReceipts(XmlDocument doc)
        {
            var results = new List<Receipt>();
            var points = doc.SelectNodes("//receipts/receipt");
            foreach (XmlNode point in points)
            {
                var receipt = new Receipt();
                receipt.Text = point.InnerText;

                if (point.Attributes["signature-required"] != null)
                {
                    // Sets SignatureRequired to true only when the attribute is exactly "true" in
                    // lower case, which is what true.ToString().ToLower() yields. "True" or "1"
                    // set false; an absent attribute leaves the Receipt default.
                    receipt.SignatureRequired = point.Attributes["signature-required"].Value == true.ToString().ToLower();
                }
                results.Add(receipt);
            }
            return results;
        }

        private static List<string> NodeValues(XmlDocument doc, string xpath)
        {
            var results = new List<string>();
            var points = doc.SelectNodes(xpath);
            if (points != null)
            {
                foreach (XmlNode point in points)
                    results.Add(point.Value);
            }
            return results;
        }

        /// <summary>
        /// Returns the InnerText of the first match, which works for both element and attribute
        /// paths; empty string when nothing matches.
        /// </summary>
        public static string AttributeOrNodeValue(XmlDocument doc, string xpath)
        {
            var result = string.Empty;
            var point = doc.SelectSingleNode(xpath);
            if (point != null)
                result = point.InnerText;
            return result;
        }

        /// <summary>
        /// A missing or empty value becomes "0". Text that Convert.ToInt32 rejects is caught and
        /// also yields 0. Example: "12" gives 12, while "abc" or "3000000000" gives 0.
        /// </summary>
        public static int AttributeOrNodeValueAsInteger(XmlDocument doc, string xpath)
        {
            var value = 0;
            var result = AttributeOrNodeValue(doc, xpath);

            try
            {
                if (string.IsNullOrEmpty(result))
                    result = "0";
                value = Convert.ToInt32(result);
            }
            catch{}
            return value;
        }

        /// <summary>
        /// Returns the markup inside the first match, not the element's own tags; empty string when
        /// nothing matches.
        /// </summary>
        public static string GetInnerXML(XmlDocument doc, string xpath)
        {
            var result = string.Empty;
            var point = doc.SelectSingleNode(xpath);
            if (point != null)
                result = point.InnerXml;
            return result;
        }
    }
}
