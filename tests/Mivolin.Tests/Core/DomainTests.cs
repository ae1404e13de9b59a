/*
 * Tests the domain types without the network: the parsing of a transaction XML reply, the query
 * strings and messages that each request builder makes, and how Error formats its message. The
 * constructor resets StandIn settings and builds a sync adapter before each test.
 */
using System.Collections.Generic;
using System.Net;
using System.Xml;
using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Core
{
    [Collection(SavedSettings.Collection)]
    public class DomainTests
    {
        public DomainTests()
        {
            StandIn.Configure();
            // The requests take their transaction ids from the container that every adapter builds.
            new TerminalAdapterSync();
        }

        [Fact]
        public void TransactionXmlIsRead()
        {
            // Two messages, a question with two options and two receipts let the test check that
            // the last message and the last receipt win. They also show that a receipt without the
            // signature-required attribute reads as false.
            var xml = new XmlDocument();
            xml.LoadXml("<transaction id=\"T1\" status=\"COMPLETE\"><messages><message text=\"PRESENT CARD\"/><message text=\"APPROVED\"/></messages>" +
                        "<question text=\"SIGNATURE OK?\"><option value=\"YES\"/><option value=\"NO\"/></question>" +
                        "<receipts><receipt signature-required=\"true\">CUSTOMER COPY</receipt><receipt>MERCHANT COPY</receipt></receipts>" +
                        "<result>APPROVED</result><card><type>VISA</type></card></transaction>");

            var transaction = XmlResponseTransformer.TransformXmlToTransaction(xml);

            Assert.Equal("T1", transaction.ID);
            Assert.True(transaction.Completed);
            Assert.Equal("APPROVED", transaction.Result);
            Assert.Equal("VISA", transaction.CardType);
            Assert.Equal("APPROVED", transaction.CurrentMessage);
            Assert.Equal("SIGNATURE OK?", transaction.Question.Text);
            Assert.Equal(new[] { "YES", "NO" }, transaction.Question.GetAnswers());
            Assert.Equal(2, transaction.Receipts.Count);
            Assert.True(transaction.Receipts[0].SignatureRequired);
            Assert.False(transaction.Receipts[1].SignatureRequired);
            Assert.Equal("MERCHANT COPY", transaction.NewestReceipt.Text);
        }

        [Fact]
        public void PollingGoesOnUntilComplete()
        {
            var xml = new XmlDocument();
            // A PROCESSING status with no question element leaves Completed false and HasQuestion
            // false.
            xml.LoadXml("<transaction id=\"T1\" status=\"PROCESSING\"><messages><message text=\"PRESENT CARD\"/></messages></transaction>");

            var transaction = XmlResponseTransformer.TransformXmlToTransaction(xml);

            Assert.False(transaction.Completed);
            Assert.False(transaction.HasQuestion);
        }

        [Fact]
        public void PurchaseSendsAmountsAndAdditionalData()
        {
            // Amounts are in cents: 1500 shows as $15.00 and 2000 as $20.00 in the message. The
            // query string keeps the raw integers, after the fixed flags and before the additional
            // data.
            var request = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(1500).SetCashoutAmount(2000)
                .SetAdditionalData(new Dictionary<string, string> { { "enableSurcharge", "true" } }).Build();

            Assert.Equal("type=purchase&integratedReceipt=true&returnTipDataOnCompletion=true&returnExtraDataOnCompletion=true&purchaseAmount=1500&cashoutAmount=2000&enableSurcharge=true",
                         request.RequestParameters);
            Assert.Equal("Purchase started - Amount: $15.00, Cashout: $20.00", request.CustomMessage);
            Assert.Equal(32, request.Transaction.ID.Length);
        }

        [Fact]
        public void RefundAndCardTokenPurchaseSendTheirTypes()
        {
            // The id given to the refund builder becomes the transaction's id, and the refund
            // amount comes last in the query string.
            var refund = new StandardTransactionRequest.RefundBuilder().SetTransactionAmount(700).SetTransactionId("42").Build();
            var tokenPurchase = new StandardTransactionRequest.PurchaseBuilder().SetTransactionAmount(100)
                .SetStartRequestType(StartRequestType.PurchaseWithCardToken).Build();

            Assert.EndsWith("&refundAmount=700", refund.RequestParameters);
            Assert.StartsWith("type=refund&", refund.RequestParameters);
            Assert.Equal("42", refund.Transaction.ID);
            Assert.StartsWith("type=purchaseWithCardToken&", tokenPurchase.RequestParameters);
        }

        [Fact]
        public void OpenTabSendsItsLimit()
        {
            // Built with two leading strings, the tab request reports merchant information as
            // supplied, and the limit 5000 shows as $50.00.
            var request = new OpenTabTransactionRequest("111", "222", 5000, null);

            Assert.Equal("type=openTab&tabLimit=5000&integratedReceipt=true&returnExtraDataOnCompletion=true", request.RequestParameters);
            Assert.Equal("Open tab started - Tab limit: $50.00", request.CustomMessage);
            Assert.True(request.MerchantInformationSupplied);
        }

        [Fact]
        public void HealthpointClaimAndCancelSendTheirDetails()
        {
            // The XML payload is percent-encoded, with spaces as %20, so <item a="1"/> becomes
            // %3Citem%20a%3D%221%22%2F%3E.
            var claim = new HealthpointTransactionRequest.ClaimBuilder().SetServiceProviderInformation(new ServiceProviderInformation("A", "P1"))
                .SetClaimDetails(new ClaimDetails(2, 9000)).SetPayload("<item a=\"1\"/>").Build();
            var cancel = new HealthpointTransactionRequest.CancelBuilder().SetServiceProviderInformation(new ServiceProviderInformation("A", "P1"))
                .SetClaimDetails(new ClaimDetails(2, 9000)).SetPayload("").SetRefTag("HP1").Build();

            Assert.Equal("providerId=P1&serviceType=A&claimItemsCount=2&totalClaimAmount=9000&xmlClaimItems=%3Citem%20a%3D%221%22%2F%3E", claim.RequestParameters);
            Assert.EndsWith("&refTag=HP1", cancel.RequestParameters);
            // A cancel builder with nothing set refuses to build with ArgumentException, while the
            // empty payload above is accepted.
            Assert.Throws<System.ArgumentException>(() => new HealthpointTransactionRequest.CancelBuilder().Build());
        }

        [Fact]
        public void EasyclaimSendsClaimTypeRightsAndEscapedPayload()
        {
            // The PART_PAID constant gives both the query type partpaid and the PartPaid start
            // type, and the false flag goes out as rightsAssigned=false.
            var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.PART_PAID, "<claim/>", false, null);

            Assert.Equal("type=partpaid&rightsAssigned=false&payload=%3Cclaim%2F%3E", request.RequestParameters);
            Assert.Equal(StartRequestType.PartPaid, request.TransactionType);
        }

        [Fact]
        public void ErrorMessageCarriesItsStatusCode()
        {
            // An HTTP status is appended as its number, 504 here, and a WebExceptionStatus as its
            // name; with no status the text stays as given.
            Assert.Equal("Timeout (504).", new Error("Timeout", HttpStatusCode.GatewayTimeout).ErrorMessage);
            Assert.Equal("Network error occurred. (ConnectFailure).", new Error("Network error occurred.", WebExceptionStatus.ConnectFailure).ErrorMessage);
            Assert.Equal("Plain", new Error("Plain").ErrorMessage);
        }
    }
}
