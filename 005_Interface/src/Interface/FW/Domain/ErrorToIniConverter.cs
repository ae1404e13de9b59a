/*
 * Turns an Error into INI text in two forms. One is a numbered event file; the other is a
 * stand-alone error file with no event index. Both forms end with the same Error section built by
 * ErrorMessageSection.
 */
using System;
using System.Text;
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public static class ErrorToIniConverter
    {
        /// <summary>
        /// Used by FileWriter.ErrorOccurred for the normal numbered event file; the type written is
        /// ErrorOccurred.
        /// </summary>
        public static String ConvertToEventIni(Error error, int eventNumber)
        {
            var iniString = new StringBuilder();

            iniString.AppendLine(string.Format("[{0}]", IniKeys.EVENT_SECTION_NAME));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_INDEX, eventNumber));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_TYPE, EventType.ErrorOccurred));
            iniString.AppendLine();

            iniString.Append(ErrorMessageSection(error));

            return iniString.ToString();
        }

        /// <summary>
        /// Fallback form used when the numbered event file cannot be written. It has no EventIndex
        /// line, and its EventType is Error rather than ErrorOccurred.
        /// </summary>
        public static String ConvertToErrorIni(Error error)
        {
            var iniString = new StringBuilder();

            iniString.AppendLine(string.Format("[{0}]", IniKeys.EVENT_SECTION_NAME));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.EVENT_TYPE, EventType.Error));
            iniString.AppendLine();

            iniString.Append(ErrorMessageSection(error));

            return iniString.ToString();
        }

        /// <summary>
        /// Uses Append for the last line, so the section and the whole result end without a
        /// trailing newline.
        /// </summary>
        private static string ErrorMessageSection(Error error)
        {
            var iniString = new StringBuilder();
            iniString.AppendLine(string.Format("[{0}]", IniKeys.ERROR_EVENT_SECTION_NAME));
            iniString.AppendLine(string.Format("{0}={1}", IniKeys.ERROR_MESSAGE, error.ErrorMessage));
            // bool.ToString gives "True" or "False", lowercased here to "true" or "false".
            iniString.Append(string.Format("{0}={1}", IniKeys.IS_TRANSACTION_STARTED, error.TransactionStarted.ToString().ToLower()));

            return iniString.ToString();
        }
    }
}
