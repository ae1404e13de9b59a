using System;
using System.Runtime.InteropServices;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ
{
	/// <summary>
	/// Terminal Adapter Easyclaim.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Guid("2B637782-E679-4AFB-B9AE-7ACB10FDC220")]
	public class TerminalAdapterEasyclaim : ITerminalAdapterEasyclaim
	{
		/// <summary>
		/// Stays null when nothing was supplied or when SetPOSInformation got an object of another
		/// type; requests are still built with the null value.
		/// </summary>
		private POSInformation _posInformation;
		private APILogger _logger;

		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalAdapterEasyclaim"/> class.
		/// </summary>
		public TerminalAdapterEasyclaim()
		{
			// Every construction rebuilds the IoC container, so the last adapter created decides
			// which registrations later Resolve calls see.
			InitialiseContainer();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalAdapterEasyclaim"/> class.
		/// </summary>
		/// <param name="posInformation">Pos information.</param>
		public TerminalAdapterEasyclaim(POSInformation posInformation)
			: this()
		{
			_posInformation = posInformation;
		}

		/// <summary>
		/// Gets the logger.
		/// </summary>
		/// <value>The logger.</value>
		protected IAPILog Logger { get { return _logger ?? (_logger = new APILogger()); } }

		/// <summary>
		/// Sets the POS information.
		/// </summary>
		/// <param name="posInformation">Pos information.</param>
		public void SetPOSInformation(object posInformation)
		{
			// The parameter is typed object for COM callers; the "as" cast stores null for any
			// other type instead of throwing.
			_posInformation = posInformation as POSInformation;
		}

		private ITerminalAdapterFormCreator TerminalAdapterFormCreator
		{
			// Resolved on every access rather than cached, so each claim gets whatever the current
			// container registration provides.
			get { return IoC.Resolve<ITerminalAdapterFormCreator>(); }
		}

		/// <summary>
		/// Sends a bulk bill claim.
		/// </summary>
		/// <returns>The claim's result.</returns>
		/// <param name="payload">Payload.</param>
		/// <param name="rightsAssigned">If set to <c>true</c> rights assigned.</param>
		public ITransactionResult BulkBillClaim(string payload, bool rightsAssigned)
		{
			// The overload without merchant and terminal IDs leaves their choice to
			// EasyclaimTransactionRequest.
			var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.BULK_BILL, payload, rightsAssigned, _posInformation);
			return ProcessEasyClaim(request);
		}

		/// <summary>
		/// Sends a bulk bill claim for the given merchant and terminal.
		/// </summary>
		/// <returns>The claim's result.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="payload">Payload.</param>
		/// <param name="rightsAssigned">If set to <c>true</c> rights assigned (if true do not
		/// use the payload for MBS because this data would be unused).</param>
		public ITransactionResult BulkBillClaimMidTid(string merchantID, string terminalID, string payload,
			bool rightsAssigned)
		{
			// The same "bulkbill" kind as BulkBillClaim, addressed to an explicit merchant and
			// terminal.
			var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.BULK_BILL, merchantID, terminalID, payload, rightsAssigned, _posInformation);
			return ProcessEasyClaim(request);
		}

		/// <summary>
		/// Sends a fully paid claim.
		/// </summary>
		/// <returns>The claim's result.</returns>
		/// <param name="payload">Payload.</param>
		public ITransactionResult FullyPaidClaim(string payload)
		{
			// Fully paid claims always pass rightsAssigned as false.
			var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.FULLY_PAID, payload, false, _posInformation);
			return ProcessEasyClaim(request);
		}

		/// <summary>
		/// Sends a fully paid claim for the given merchant and terminal.
		/// </summary>
		/// <returns>The claim's result.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="payload">Payload.</param>
		public ITransactionResult FullyPaidClaimMidTid(string merchantID, string terminalID, string payload)
		{
			var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.FULLY_PAID, merchantID, terminalID, payload, false, _posInformation);
			return ProcessEasyClaim(request);
		}

		/// <summary>
		/// Sends a part paid claim.
		/// </summary>
		/// <returns>The claim's result.</returns>
		/// <param name="payload">Payload.</param>
		public ITransactionResult PartPaidClaim(string payload)
		{
			// Part paid claims also always pass rightsAssigned as false.
			var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.PART_PAID, payload, false, _posInformation);
			return ProcessEasyClaim(request);
		}

		/// <summary>
		/// Sends a part paid claim for the given merchant and terminal.
		/// </summary>
		/// <returns>The claim's result.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="payload">Payload.</param>
		[CoverageEx]
		public ITransactionResult PartPaidClaimMidTid(string merchantID, string terminalID, string payload)
		{
			var request = new EasyclaimTransactionRequest(EasyclaimTransactionRequest.PART_PAID, merchantID, terminalID, payload, false, _posInformation);
			return ProcessEasyClaim(request);
		}

		/// <summary>
		/// Processes the easy claim transaction.
		/// </summary>
		/// <returns>The <see cref="ITransactionResult"/>.</returns>
		/// <param name="request">Request.</param>
		private ITransactionResult ProcessEasyClaim(TransactionRequest request)
		{
			// The request is logged before the dialog opens, so it is recorded even if processing
			// throws.
			Logger.LogRequest(request, "EasyClaim");
			// Blocks until the modal form closes; the result is whatever Transaction the form
			// holds at that point.
			var transaction = TerminalAdapterFormCreator.ProcessTransactionWithMainForm(request);
			Logger.LogEasyClaimComplete(transaction);
			return new TransactionResult(transaction);
		}

		/// <summary>
		/// Shared by both constructors through the this() chain.
		/// </summary>
		private static void InitialiseContainer()
		{
			IoC.Initialise(new ContainerBuilder().Build());
		}
	}
}
