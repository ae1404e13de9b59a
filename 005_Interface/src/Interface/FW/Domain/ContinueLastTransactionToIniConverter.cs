/*
 * Builds the INI text for an event that hands the POS the reference of a transaction to continue.
 * It writes an Event section with the index and type, a blank line, then a Result section.
 */
using System;
using System.Text;
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public static class ContinueLastTransactionToIniConverter
    {
        public static String ConvertToEventIni(string transactionId, int eventNumber)
        {
            var iniString = new StringBuilder();

            iniString.AppendLine(string.Format("[{0}]", IniKeys.EVENT_SECTION_NAME));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_INDEX, eventNumber));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_TYPE, EventType.ContinueLastTransaction));
            iniString.AppendLine();

            iniString.AppendLine(string.Format("[{0}]", IniKeys.COMPLETED_RESULT_SECTION_NAME));
            // Takes the key name from CONTINUE_LAST_TRANSACTION_ID; the Result section name
            // matches the COMPLETED_RESULT key name.
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.CONTINUE_LAST_TRANSACTION_ID, transactionId));

            return iniString.ToString();
        }
    }
}
