/*
 * Converts a Receipt into event-file INI text. ConvertToEventIni writes the Event header and the
 * Receipt section name, then ToIni fills in the section body. The body holds the signature flag
 * followed by one numbered key per line of receipt text.
 */
using System;
using System.Text;
using Mivolin.Integ.Domain;
using Environment = System.Environment;

namespace Interface.FW.Domain
{
    public static class ReceiptToIniConverter
    {
        public static string ConvertToEventIni(Receipt receipt, int eventNumber)
        {
            var iniString = new StringBuilder();

            iniString.AppendLine(string.Format("[{0}]", IniKeys.EVENT_SECTION_NAME));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_INDEX, eventNumber));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_TYPE, EventType.Receipt));
            iniString.AppendLine();

            iniString.AppendLine(string.Format("[{0}]", IniKeys.RECEIPT_SECTION_NAME));
            iniString.Append(ToIni(receipt));

            return iniString.ToString();
        }

        /// <summary>
        /// The output never ends with a newline, because the last Line-N entry is appended without
        /// one.
        /// </summary>
        public static String ToIni(Receipt receipt)
        {
            var iniString = new StringBuilder();

            iniString.AppendLine(string.Format("{0}={1}", IniKeys.RECEIPT_SIGNATURE_REQUIRED, receipt.SignatureRequired.ToString().ToLower()));

            // StringSplitOptions.None keeps empty entries. Text "A\nB\n" gives Line-1=A, Line-2=B
            // and an empty Line-3; empty text gives the single entry "Line-1=".
            var splitLines = new string[] {Environment.NewLine, "\n"};
            String[] lines = receipt.Text.Split(splitLines, StringSplitOptions.None);
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                // Lines are numbered from 1, and the last number equals lines.Length.
                int printableLineNumber = lineIndex + 1;
                var keyValuePair = string.Format("Line-{0}={1}", printableLineNumber, lines[lineIndex]);
                if (printableLineNumber < lines.Length)
                {
                    iniString.AppendLine(keyValuePair);
                }
                else
                {
                    iniString.Append(keyValuePair);
                }
            }

            return iniString.ToString();
        }
    }
}
