using System;
using System.Collections.Generic;
using System.Threading;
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
        /// Clicks the transaction window's button with this text, or that of a window it opened,
        /// as soon as it shows and is enabled.
        /// </summary>
        public void Click(string text)
        {
            Assert.True(_started.Wait(30000), "The transaction window did not open.");
            Ui.Click(Window, text);
        }

        public bool Shows(string text)
        {
            return Ui.Shows(Window, text);
        }
    }
}
