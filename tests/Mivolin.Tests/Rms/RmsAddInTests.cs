/*
 * Tests the add-in the retail host calls for a sale's tenders. Each test builds a host session
 * whose transaction holds numbered tenders, then runs the add-in's Process on its own STA thread
 * while the test thread answers the add-in's dialogs. It then checks three things: the tenders'
 * amounts, the receipt text the add-in leaves in session variable 1, and the per-tender totals it
 * records in the registry. The constructor writes the add-in's registry settings, and both it and
 * Dispose run the clearing add-in so that no totals carry from one test to the next.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.RMS.Interface;
using Mivolin.Tests.Support;
using RmsHost;
using Xunit;

namespace Mivolin.Tests.Rms
{
    /// <summary>
    /// The retail POS add-in as its host calls it, with the stand-in host objects and the stand-in
    /// integration server. The add-in's own dialogs are answered as a cashier would.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class RmsAddInTests : IDisposable
    {
        /// <summary>
        /// Root of the add-in's settings; the trailing backslash lets a value name be appended
        /// directly.
        /// </summary>
        private const string Rms = @"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\RMS.Interface\";
        private readonly RegistryEditor _registry = new RegistryEditor();

        public RmsAddInTests()
        {
            StandIn.Configure();
            // The paid tenders in the tests use these type names, while the Cash tenders, which
            // take the change, use a name not listed here.
            _registry.SetRegistryValue(Rms + "TenderTypes", "Mivolin, Visa");
            // Only Visa is listed, so only the Visa tender in the cashout test gets a dialog,
            // which is answered with "20".
            _registry.SetRegistryValue(Rms + "TendersWithCashout", "Visa");
            // The receipt lands in session variable 1, which is the variable every test reads
            // back.
            _registry.SetRegistryValue(RegistryKeysVB.RMS_RECEIPT_VARIABLE, "1");
            // Clearing also removes processed totals that an earlier run left behind, so that
            // Processed(1) starts out null.
            Clear(new Session(new Transaction()));
        }

        public void Dispose()
        {
            Clear(new Session(new Transaction()));
        }

        /// <summary>
        /// Keeps the order in which the tenders were built, so a test can index them by position.
        /// </summary>
        private static Tender[] Tenders(Session session)
        {
            return session.Transaction.Tenders.Cast<Tender>().ToArray();
        }

        private static void Clear(Session session)
        {
            // The host API passes the session by ref as object, so the session needs an object
            // variable.
            object hostSession = session;
            Assert.True(new MivolinTerminalRMSClear().Process(ref hostSession));
        }

        /// <summary>
        /// Runs the add-in on a thread of its own, as the host's UI thread would, and answers each
        /// of its dialogs in turn: the text typed, if any, then OK.
        /// </summary>
        private static bool Process(Session session, params string[] answers)
        {
            // Session is a reference type, so changes the add-in makes to tenders through
            // hostSession stay visible through session.
            object hostSession = session;
            var result = false;
            // result is written on the worker thread and read only after Join, which makes the
            // write visible.
            var thread = new Thread(() => result = new MivolinTerminalRMSInterface().Process(ref hostSession));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Each answer uses up one dialog. If the add-in opens more dialogs than there are
            // answers, it blocks and the Join below fails.
            foreach (var answer in answers)
            {
                Form dialog = null;
                // Ui.WaitFor retries 300 times at 100 ms intervals. The lambda stores the form it
                // found in dialog as a side effect.
                Ui.WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(HasOkButton)) != null, "No dialog asked for '" + answer + "'.");
                Ui.On(dialog, () =>
                {
                    // Takes the first text box found depth-first. An empty answer, as in the
                    // refund test, clears that box.
                    var box = All(dialog).OfType<TextBox>().FirstOrDefault();
                    if (box != null) box.Text = answer;
                    return true;
                });
                // Ui.Click posts the click without waiting, because OK closes a modal dialog and
                // the next one may open straight after.
                Ui.Click(dialog, "OK");
            }
            Assert.True(thread.Join(60000), "The add-in did not return.");
            return result;
        }

        private static bool HasOkButton(Form form)
        {
            // The adapter's transaction window may also be open with an OK button, so it is
            // excluded so that only the add-in's dialogs get answered.
            return !(form is Mivolin.Integ.UI.TerminalAdapterMainForm) && All(form).OfType<Button>().Any(b => b.Text == "OK");
        }

        private static Control[] All(Control parent)
        {
            // Flattens the control tree recursively, listing each parent before its children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        private string Processed(int key)
        {
            // Totals are stored under the tender's number as the value name. The result is null
            // when nothing was recorded, which the declined test relies on.
            return _registry.GetRegistryValue(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION, key.ToString());
        }

        [Fact]
        public void OneCardTenderIsPaidWithItsReceiptInTheSession()
        {
            // Tender arguments read as number, type, amount in and amount out, going by the
            // AmountIn and AmountOut checks in these tests.
            var session = new Session(new Transaction(new Tender(1, "Mivolin", 12.34m, 0), new Tender(2, "Cash", 0, 0)));

            Assert.True(Process(session));

            Assert.Contains("AMOUNT $12.34", (string)session.Variable(1));
            Assert.Equal("12.34", Processed(1));
        }

        [Fact]
        public void CashoutIsFoldedIntoTheTendersWhenAllArePaid()
        {
            var session = new Session(new Transaction(new Tender(1, "Mivolin", 10, 0), new Tender(2, "Visa", 20, 0), new Tender(3, "Cash", 5, 0)));

            Assert.True(Process(session, "20"));

            var tenders = Tenders(session);
            Assert.Equal(10m, tenders[0].AmountIn);
            // The Visa tender's 20 plus the 20 typed as cashout gives 40 in, and the Cash tender
            // gives the 20 back out.
            Assert.Equal(40m, tenders[1].AmountIn);
            Assert.Equal(20m, tenders[2].AmountOut);
            Assert.Contains("CASH OUT $20.00", (string)session.Variable(1));
        }

        [Fact]
        public void PaidOutTenderIsRefundedAndResetWhenChangedAfterwards()
        {
            var session = new Session(new Transaction(new Tender(1, "Mivolin", 0, 5), new Tender(2, "Cash", 0, 0)));
            Assert.True(Process(session));
            Assert.Contains("REFUND", (string)session.Variable(1));
            // A refund is recorded as a negative total: 5 out becomes "-5".
            Assert.Equal("-5", Processed(1));

            Tenders(session)[0].AmountOut = 6;

            // The changed tender raises one dialog, which is answered with empty text. The run
            // then fails and puts the tender back to 0 in and the original 5 out.
            Assert.False(Process(session, ""));
            Assert.Equal(0m, Tenders(session)[0].AmountIn);
            Assert.Equal(5m, Tenders(session)[0].AmountOut);
        }

        [Fact]
        public void DeclinedTenderLeavesTheTendersAsTheyWere()
        {
            var session = new Session(new Transaction(new Tender(1, "Mivolin", 12.51m, 0), new Tender(2, "Cash", 5, 0)));

            // The declined run needs no dialog, leaves both tenders as built and records no total.
            Assert.False(Process(session));

            Assert.Equal(12.51m, Tenders(session)[0].AmountIn);
            Assert.Equal(0m, Tenders(session)[1].AmountOut);
            Assert.Null(Processed(1));
        }

        [Fact]
        public void ClearForgetsTheTotalsAndTheReceipt()
        {
            var session = new Session(new Transaction(new Tender(1, "Mivolin", 7, 0), new Tender(2, "Cash", 0, 0)));
            // The result is not checked; this run only has to leave a total behind for Clear to
            // remove.
            Process(session);
            Assert.NotEmpty(_registry.GetRegistryValues(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION));

            Clear(session);

            Assert.Empty(_registry.GetRegistryValues(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION));
            // After Clear, the receipt variable holds an empty string rather than null.
            Assert.Equal("", session.Variable(1));
        }
    }
}
