/*
 * Shows Visual Basic input and message dialogs. The input dialog keeps asking until the text
 * converts to a whole number.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    [CoverageExAttribute]
    public class MessageBoxProvider : IMessageBoxProvider
    {
        public double ShowInputBox(string message, string title, string defaultAmount)
        {
            double amount = 0;
            try
            {
                string stringAmount = Interaction.InputBox(message, title, defaultAmount);
                // InputBox returns empty text both for Cancel and for a blank entry, so either one
                // falls back to the default amount.
                if (stringAmount == string.Empty)
                    stringAmount = defaultAmount;

                amount = Conversions.ToInteger(stringAmount);
            }
            catch (Exception e)
            {
                Interaction.MsgBox("Amount invalid, please try again");
                // Each failed entry recurses, so the method returns only after a valid number is
                // typed.
                amount = ShowInputBox(message, title, defaultAmount);
            }

            return amount;
        }

        public void ShowMessageBox(string message)
        {
            Interaction.MsgBox(message);
        }
    }
}
