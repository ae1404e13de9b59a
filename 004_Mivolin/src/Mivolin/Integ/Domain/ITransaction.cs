/*
 * COM-visible view of a finished transaction: receipts, status, references, authorisation code,
 * card type and ID, tip, extra data, Healthpoint claim fields and card-token fields. Almost every
 * value is returned as a string, including the Healthpoint amounts and date-times, so callers must
 * parse them themselves; the tip amount is the only int.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("5EF75814-CAD8-4216-8E01-5DFD67C2DA1B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransaction
    {
        /// <summary>
        /// Receipts come back as an array of strings rather than as one text.
        /// </summary>
        string[] GetReceipts();

        string GetStatus();

        string GetTransactionReference();

        string GetAuthorisationCode();

        string GetResult();

        string GetCardType();

        string GetID();

        // Tipping
        int GetTipAmount();

        string GetTipCompletionReference();

        // Extra Data
        string GetExtraData();

        string GetCompletionReference();

        //Healthpoint Data
        string GetEasyclaimTransactionID();
        /// <summary>
        /// Easyclaim and Healthpoint values sit side by side here and are read separately; none is
        /// derived from another in this interface.
        /// </summary>
        string GetEasyclaimStatusCode();
        string GetHealthpointTransactionID();
        string GetHealthpointTotalAmount();
        string GetHealthpointSettlementDateTime();
        string GetHealthpointTransactionDateTime();
        string GetHealthpointMemberNumber();
        string GetHealthpointProviderID();
        string GetHealthpointServiceType();
        string GetHealthpointClaimItems();
        string GetHealthpointFreeText();
        string GetHealthpointVoidResponseCode();
        /// <summary>
        /// Messages are the only Healthpoint value returned as an array; the others are single
        /// strings.
        /// </summary>
        string[] GetHealthpointMessages();
        string GetHealthpointGapAmount();
        string GetHealthpointPhfResponseCode();
        string GetHealthpointPhfResponseCodeDescription();
        string GetHealthpointErrorCode();
        string GetHealthpointErrorDescription();
        string GetHealthpointHealthFundName();
        string GetHealthpointHealthFundIdentifyingDigits();

        // Card Tokenisation
        string GetCardToken();
        /// <summary>
        /// Token expiry, status code and error message are strings, separate from the token itself.
        /// </summary>
        string GetCardTokenExpiryDate();
        string GetCardTokenStatusCode();
        string GetCardTokenErrorMessage();
    }
}
