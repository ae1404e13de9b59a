/*
 * Builds the text of an INI event file reporting a completed transaction. The output holds an
 * event section with the given index and the TransactionCompleted type, then a result section.
 * After that comes one numbered section per receipt, each body produced by ReceiptToIniConverter.
 */
using System.Text;
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public static class TransactionToIniConverter
    {
        public static string ConvertToEventIni(Transaction transaction, int eventNumber)
        {
            // The shorter overload never writes the tip amount.
            return ConvertToEventIni(transaction, false, eventNumber);
        }

        public static string ConvertToEventIni(Transaction transaction, bool returnTipAmount, int eventNumber)
        {
            var builder = new StringBuilder();

            builder.AppendLine(string.Format("[{0}]", IniKeys.EVENT_SECTION_NAME));
            builder.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_INDEX, eventNumber));
            builder.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_TYPE, EventType.TransactionCompleted));

            builder.AppendLine();

            builder.AppendLine(string.Format("[{0}]", IniKeys.COMPLETED_RESULT_SECTION_NAME));
            // Text fields are written only when non-empty, so a reader must treat a missing key as
            // no value.
            if (!string.IsNullOrEmpty(transaction.Result))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.COMPLETED_RESULT, transaction.Result));
            if (!string.IsNullOrEmpty(transaction.CardType))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.COMPLETED_CARD_TYPE, transaction.CardType));
            if (!string.IsNullOrEmpty(transaction.ReferenceNumber))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.COMPLETED_TRANSACTION_REFERENCE, transaction.ReferenceNumber));
            if (!string.IsNullOrEmpty(transaction.AuthorisationCode))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.COMPLETED_AUTHORISATION_CODE, transaction.AuthorisationCode));

            // The receipt count, and ExtraData further down, are always written; a null ExtraData
            // gives an empty value after the equals sign.
            builder.AppendLine(string.Format("{0}={1}", IniKeys.COMPLETED_NUMBER_OF_RECEIPTS, transaction.Receipts.Count));
            // The tip line appears only when the caller asks for it, whatever TipAmount holds.
            if(returnTipAmount)
                builder.AppendLine(string.Format("{0}={1}", IniKeys.TIP_AMOUNT, transaction.TipAmount));

            if (!string.IsNullOrEmpty(transaction.CardToken))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.CARD_TOKEN, transaction.CardToken));
            if (!string.IsNullOrEmpty(transaction.CardTokenExpiryDateDate))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.CARD_TOKEN_EXPIRY_DATE, transaction.CardTokenExpiryDateDate));
            if (!string.IsNullOrEmpty(transaction.CardTokenStatusCode))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.CARD_TOKEN_STATUS_CODE, transaction.CardTokenStatusCode));
            if (!string.IsNullOrEmpty(transaction.CardTokenErrorMessage))
                builder.AppendLine(string.Format("{0}={1}", IniKeys.CARD_TOKEN_ERROR_MESSAGE, transaction.CardTokenErrorMessage));

            builder.AppendLine(string.Format("{0}={1}", IniKeys.EXTRA_DATA, transaction.ExtraData));

            // With no receipts, the text ends with this blank line.
            builder.AppendLine();

            // Receipt sections are numbered from 1, matching the count above; e.g. two receipts
            // give [Receipt-1] then [Receipt-2].
            for (int i = 0; i < transaction.Receipts.Count; i++)
            {
                int receiptNumber = i + 1;
                builder.AppendLine(string.Format("[Receipt-{0}]", receiptNumber));
                builder.Append(ReceiptToIniConverter.ToIni(transaction.Receipts[i]));
                
                // Line breaks go only between receipts, so the text ends with the last receipt
                // body exactly as ReceiptToIniConverter wrote it.
                if (receiptNumber < transaction.Receipts.Count)
                {
                    builder.AppendLine();
                    builder.AppendLine();
                }
            }

            return builder.ToString();
        }
    }
}
