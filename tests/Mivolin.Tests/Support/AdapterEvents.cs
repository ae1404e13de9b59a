using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Integ.UI;
using Xunit;

namespace Mivolin.Tests.Support
{
    /// <summary>
    /// What a POS sees of one TerminalAdapter transaction: its events, and the transaction window,
    /// which a test drives as the cashier would.
    /// </summary>
    public class AdapterEvents
    {
        public readonly List<Receipt> Receipts = new List<Receipt>();
        public Transaction Completed;
        public Error Error;
        public TerminalAdapterMainForm Window;
        private readonly ManualResetEventSlim _finished = new ManualResetEventSlim();
        private readonly ManualResetEventSlim _started = new ManualResetEventSlim();

        public AdapterEvents(TerminalAdapter adapter)
        {
            adapter.ReceiptReturned += receipt => Receipts.Add(receipt);
            adapter.TransactionCompleted += transaction => { Completed = transaction; _finished.Set(); };
            adapter.ErrorOccured += error => { Error = error; _finished.Set(); };
            adapter.TransactionStarted += window => { Window = window; _started.Set(); };
        }

        public AdapterEvents Wait()
        {
            Assert.True(_finished.Wait(30000), "The transaction neither completed nor failed.");
            // The adapter is free again once its handlers have run.
            Thread.Sleep(100);
            _finished.Reset();
            _started.Reset();
            return this;
        }

        /// <summary>
        /// Clicks the window's button with this text as soon as it shows and is enabled.
        /// </summary>
        public void Click(string text)
        {
            Assert.True(_started.Wait(30000), "The transaction window did not open.");
            for (var attempt = 0; attempt < 300; attempt++)
            {
                Thread.Sleep(100);
                // Mono makes the window's handle anew while it first shows.
                if (!Window.IsHandleCreated) continue;
                var clicked = (bool)Window.Invoke(new Func<bool>(() =>
                {
                    // A form the window opened, such as Afterpay's, comes first.
                    Button button = null;
                    foreach (var form in OpenForms())
                        button = button ?? Find(form, text);
                    button = button ?? Find(Window, text);
                    if (button == null || !button.Enabled || !button.Visible) return false;
                    // Afterpay's form opens modally from a click, so the click must not hold up the test.
                    Window.BeginInvoke(new Action(button.PerformClick));
                    return true;
                }));
                if (clicked) return;
            }
            throw new TimeoutException("No button '" + text + "' on the transaction window.");
        }

        public bool Shows(string text)
        {
            return (bool)Window.Invoke(new Func<bool>(() =>
            {
                foreach (var form in OpenForms())
                    if (Find(form, text) != null) return true;
                var button = Find(Window, text);
                return button != null && button.Visible;
            }));
        }

        private Form[] OpenForms()
        {
            var forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                if (form != Window && !(form is TerminalAdapterMainForm)) forms.Add(form);
            return forms.ToArray();
        }

        private static Button Find(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                var button = control as Button;
                if (button != null && button.Text == text) return button;
                var found = Find(control, text);
                if (found != null) return found;
            }
            return null;
        }
    }
}
