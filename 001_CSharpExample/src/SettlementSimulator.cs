/*
 * Runs one manual settlement and reports the outcome in message boxes. Two notices about terminal
 * ID setup come first. Then a new TerminalAdapterSettlement is asked to settle, and either its
 * error text or its message, result and current terminal business day is shown.
 */
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class SettlementSimulator
    {
        public void RunManualSettlement()
        {
            MessageBox.Show(
                "For this to work with the integration server. Please set the Terminal ID in the Config to 200, and run the pairing process for the new Terminal ID.");
            MessageBox.Show(
                "Test Terminal ID Values include: 200 - OK (SUCCESS), 333 - OK (ALREADY_SETTLED), 202 - Integration server is not ready, 400 - Bad request, 500 - Internal server error.");

            // A fresh settlement service is created on each call, so no state carries over between
            // runs.
            var ttaSettlementService = new TerminalAdapterSettlement();
            ISettlementResult result = ttaSettlementService.ManuallySettle();
            // Only one branch reads the result's data, so a failed settlement never shows message,
            // result or business day.
            if (result.ErrorOccurred())
                MessageBox.Show(string.Format("Error occurred during Manual Settlement: {0}",
                    result.GetError().GetErrorMessage()));
            else
                MessageBox.Show(string.Format("{0}. Result: {1}. Current terminal business day: '{2}'",
                    result.GetMessage(), result.GetResult(), result.GetCurrentTerminalBusinessDay()));
        }
    }
}
