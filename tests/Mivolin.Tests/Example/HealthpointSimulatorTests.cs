/*
 * Drives the example's claim window on its UI thread through Ui. It adds a non-whole amount,
 * clicks OK, then adds a whole amount, and checks the item count and total the window shows.
 */
using System.Windows.Forms;
using CSharpExample;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Example
{
    /// <summary>
    /// The example's Healthpoint window: its claim items give the count, total and payload, and
    /// these the request's preview.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class HealthpointSimulatorTests
    {
        [Fact]
        public void AmountsThatAreNotWholeAndBoxesBeingRetypedLeaveTheClaimUsable()
        {
            StandIn.Configure();
            var window = Ui.Show(() => new HealthpointSimulator());
            Ui.On(window, () => Box(window, "_txtAmount").Text = "12.50");
            Ui.Click(window, "Add Item");
            Ui.Click(window, "OK");
            Ui.On(window, () => Box(window, "_txtAmount").Text = "500");
            Ui.Click(window, "Add Item");
            Ui.WaitFor(() => Ui.Text(window, "_txtItemCount") == "2", "The whole amount was not added alone.");
            Assert.Equal("10508", Ui.Text(window, "_txtTotalAmount"));

            var preview = Ui.Text(window, "_txtUri");
            // The test expects the preview to stay as it was after the count and total boxes are
            // emptied by hand.
            Ui.On(window, () => Box(window, "_txtItemCount").Text = Box(window, "_txtTotalAmount").Text = "");
            Assert.Equal(preview, Ui.Text(window, "_txtUri"));
            Ui.Close(window);
        }

        private static Control Box(Form window, string name)
        {
            // Find searches child controls recursively, and taking the first match throws if no
            // control has that name.
            return window.Controls.Find(name, true)[0];
        }
    }
}
