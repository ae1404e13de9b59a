/*
 * Runs request files through the watcher's presenter inside the test process. Each instance builds
 * the container, starts watching a fresh temp folder, and in Dispose waits for a SHUTDOWN file to
 * stop it. Run drops a request in and waits for its .complete or .error marker, and Event reads
 * the numbered event files a request leaves behind.
 */
using System;
using System.IO;
using System.Threading;
using Interface.FW.Presenter;
using Interface.FW.SystemTray;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.FileWatcher
{
    /// <summary>
    /// Request files through the folder-watcher's presenter, joined as its Main joins it, against
    /// the stand-in integration server.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class FolderWatcherTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mivolin-folder-" + Guid.NewGuid().ToString("N"));
        private readonly FolderWatcherPresenter _presenter;
        /// <summary>
        /// Set by the presenter's ShutDown handler, so that Dispose can wait up to ten seconds for
        /// the watcher to stop.
        /// </summary>
        private readonly ManualResetEventSlim _shutDown = new ManualResetEventSlim();

        public FolderWatcherTests()
        {
            StandIn.Configure();
            new RegistryEditor().SetRegistryValue(RegistryKeys.FileWatcher.FOLDER_PATH, _folder);
            IoCFW.Initialise(new ContainerBuilderFW().Build());
            _presenter = IoCFW.Resolve<FolderWatcherPresenter>();
            _presenter.StartWatching(_folder);
            _presenter.ShutDown += () => _shutDown.Set();
        }

        public void Dispose()
        {
            File.WriteAllText(Path.Combine(_folder, "SHUTDOWN"), "SHUTDOWN");
            Assert.True(_shutDown.Wait(10000), "The watcher did not stop.");
        }

        private string Run(string name, params string[] lines)
        {
            var file = Path.Combine(_folder, name);
            // Writing under .tmp and then renaming to .request means the request name appears only
            // once every line is on disk.
            File.WriteAllLines(file + ".tmp", lines);
            File.Move(file + ".tmp", file + ".request");
            Ui.WaitFor(() => File.Exists(file + ".complete") || File.Exists(file + ".error"), "The request " + name + " did not finish.");
            // The markers are checked again after the wait; if both exist, complete wins.
            return File.Exists(file + ".complete") ? "complete" : "error";
        }

        private string Event(string name, int number)
        {
            // Event numbers take four digits, so request sale1 and number 2 give sale1.0002.event.
            var file = Path.Combine(_folder, string.Format("{0}.{1:0000}.event", name, number));
            // An error's event file is written beside the renaming of its request, not before it.
            Ui.WaitFor(() => File.Exists(file), "No event file " + file);
            return File.ReadAllText(file);
        }

        [Fact]
        public void PurchaseRequestsGiveReceiptAndCompletionEvents()
        {
            // A purchase of 1000 plus a cashout of 500 gives a receipt total of $15.00 in event 1,
            // and the completion comes as event 2.
            Assert.Equal("complete", Run("sale1", "[Request]", "RequestType=Purchase", "AmountPurchase=1000", "AmountCashout=500"));
            Assert.Contains("EventType=Receipt", Event("sale1", 1));
            Assert.Contains("Line-7=TOTAL $15.00", Event("sale1", 1));
            Assert.Contains("EventType=TransactionCompleted", Event("sale1", 2));
            Assert.Contains("Result=APPROVED", Event("sale1", 2));

            // Mid and Tid in the request choose the terminal, and the test expects the receipt to
            // name terminal 101.
            Run("sale2", "[Request]", "RequestType=Purchase", "AmountPurchase=1000", "Mid=" + StandIn.Mid, "Tid=101");
            Assert.Contains("STAND-IN TERMINAL 101", Event("sale2", 1));

            Run("sale3", "[Request]", "RequestType=Purchase", "AmountPurchase=2000", "AdditionalData={'enableSurcharge':true}",
                "PosProductVendor=ACME", "PosProductName=ACME POS", "PosProductVersion=1.0", "ReturnTipAmount=true");
            // The test expects a surcharge of 20 on 2000, and ReturnTipAmount puts the tip line
            // into the completion event.
            Assert.Contains("ExtraData=<surcharge-amount>20</surcharge-amount>", Event("sale3", 2));
            Assert.Contains("TipAmount=0", Event("sale3", 2));
        }

        [Fact]
        public void RequestWhoseResponseCannotBeWrittenEndsAsErrorAndTheNextIsServed()
        {
            // A folder stands where the completion's event file would go.
            Directory.CreateDirectory(Path.Combine(_folder, "sale1.0002.event"));
            // The folder standing at sale1.0002.event makes the completion event unwritable, so
            // the request ends as error. sale2 then completing shows that the watcher keeps
            // serving requests.
            Assert.Equal("error", Run("sale1", "[Request]", "RequestType=Purchase", "AmountPurchase=1000"));
            Assert.Equal("complete", Run("sale2", "[Request]", "RequestType=Purchase", "AmountPurchase=1000"));
        }

        [Fact]
        public void RefundRequestGivesReceiptAndCompletionEvents()
        {
            Assert.Equal("complete", Run("refund1", "[Request]", "RequestType=Refund", "AmountRefund=700"));

            Assert.Contains("Line-4=REFUND", Event("refund1", 1));
            Assert.Contains("Result=APPROVED", Event("refund1", 2));
        }

        [Fact]
        public void ContinueLastTransactionNamesThePreviousRequest()
        {
            Run("sale1", "[Request]", "RequestType=Purchase", "AmountPurchase=1000");
            Assert.Equal("complete", Run("resume1", "[Request]", "RequestType=ContinueLastTransaction"));

            Assert.Contains("EventType=ContinueLastTransaction", Event("resume1", 1));
            // The continue event names the previous request by its file name, sale1.
            Assert.Contains("TransactionIdToContinue=sale1", Event("resume1", 1));
        }

        [Fact]
        public void InvalidRequestsGiveTheValidatorsMessage()
        {
            // bad3 runs first, so no transaction has been started yet when it asks to continue.
            Run("bad3", "[Request]", "RequestType=ContinueLastTransaction");
            Run("bad1", "[Request]", "RequestType=Purchase", "AmountCashout=500");
            Run("bad2", "[Request]", "RequestType=Refund", "AmountRefund=ten");

            Assert.Contains("ErrorMessage=Invalid Request: No AmountPurchase key in [Request] section", Event("bad1", 1));
            Assert.Contains("ErrorMessage=Invalid Request: Invalid AmountRefund amount", Event("bad2", 1));
            Assert.Contains("ErrorMessage=Invalid Request: No previous transaction has been started.", Event("bad3", 1));
            // A request that fails validation also reports that no transaction was started.
            Assert.Contains("IsTransactionStarted=false", Event("bad1", 1));
        }
    }
}
