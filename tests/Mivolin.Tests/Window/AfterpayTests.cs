/*
 * Drives the transaction window's gateway option through a TerminalAdapter and the events it
 * raises. The constructor turns the option off, then runs a $10.00 purchase so that the device
 * check stores the gateway's answer. It then polls for up to 10 seconds until the option reads as
 * on. Tests click the gateway button, type codes by clicking one on-screen key per character, and
 * check the results and receipts. Receipts collect across the constructor's purchase and the test,
 * so a test's first receipt is Receipts[1].
 */
using System;
using System.Threading;
using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Window
{
    /// <summary>
    /// Afterpay from the transaction window, against the stand-in payment gateway. A stand-in
    /// transaction of 56 cents waits, so the card transaction runs beside the offer.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class AfterpayTests : IDisposable
    {
        private readonly TerminalAdapter _adapter;
        private readonly AdapterEvents _events;

        public AfterpayTests()
        {
            StandIn.Configure();
            _adapter = new TerminalAdapter();
            _events = new AdapterEvents(_adapter);
            // The instance itself is dropped; the setters store the values, as the later reads
            // through new instances show.
            new ConfigProviderImpl { AfterpayEnabled = false, AfterpayEnabledRetryTime = -1 };
            // The device check runs before each purchase or refund and stores the gateway's answer.
            _adapter.Purchase(1000, 0);
            _events.Wait();
            for (var i = 0; i < 100 && !new ConfigProviderImpl().AfterpayEnabled; i++) Thread.Sleep(100);
            Assert.True(new ConfigProviderImpl().AfterpayEnabled);
        }

        public void Dispose()
        {
            // Turns the option off again so that tests outside this class start with it off.
            new ConfigProviderImpl { AfterpayEnabled = false };
        }

        private void Type(string text)
        {
            // Each character is a separate button with that text, so "12345" takes five clicks.
            foreach (var key in text) _events.Click(key.ToString());
        }

        [Fact]
        public void PurchaseAndRefundArePaidWithAfterpay()
        {
            _adapter.Purchase(2056, 0);
            _events.Click("Afterpay");
            Type("1234567890qwerty");
            _events.Click("Complete Purchase");
            var purchase = _events.Wait().Completed;

            Assert.Equal("AFTERPAY", purchase.GetCardType());
            Assert.Equal(Transaction.APPROVED, purchase.GetResult());
            // Index 0 is the constructor's purchase receipt and index 1 is this purchase's, which
            // puts the refund receipt at index 2.
            Assert.Contains("AFTERPAY PURCHASE", _events.Receipts[1].Text);
            Assert.Contains("AMOUNT $20.56", _events.Receipts[1].Text);

            _adapter.Refund(1056);
            _events.Click("Afterpay");
            // The purchase's reference is typed in lower case, one key per character.
            Type(purchase.GetTransactionReference().ToLower());
            _events.Click("Complete Refund");

            Assert.Contains("AFTERPAY REFUND", _events.Wait().Receipts[2].Text);
            Assert.Equal("AFTERPAY", _events.Completed.GetCardType());
        }

        [Fact]
        public void ShortCodeKeepsTheFormOpenAndCancelReturnsToTheCardTransaction()
        {
            _adapter.Purchase(2056, 0);
            _events.Click("Afterpay");
            Type("12345");
            // Five characters leave Complete disabled, whereas the 16 typed in the first test
            // enable it.
            Assert.False(Ui.Enabled(_events.Window, "Complete Purchase"));
            _events.Click("Cancel Transaction");

            // Cancelling the gateway form returns to the card transaction, whose window still
            // offers the gateway button.
            Assert.True(_events.Shows("Afterpay"));
            _events.Click("Cancel");
            Assert.Equal(Transaction.CANCELLED, _events.Wait().Completed.GetResult());
        }

        [Fact]
        public void GatewayErrorReachesThePosAndNotCertifiedTurnsAfterpayOff()
        {
            _adapter.Purchase(2056, 0);
            _events.Click("Afterpay");
            Type("4031234567890123");
            _events.Click("Complete Purchase");

            // The gateway's error reaches the POS through ErrorOccured instead of
            // TransactionCompleted, and it also switches the stored setting off.
            Assert.Equal("Not certified (403).", _events.Wait().Error.ErrorMessage);
            Assert.False(new ConfigProviderImpl().AfterpayEnabled);
        }
    }
}
