using System;
using System.Runtime.InteropServices;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ
{
	/// <summary>
	/// Terminal adapter sync.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Guid("93CB8273-03E7-4c71-BC0C-A90AC479E136")]
	public class TerminalAdapterSync : ITerminalAdapterSync
	{
		/// <summary>
		/// Null unless set; it is passed to every request builder.
		/// </summary>
		private POSInformation _posInformation;
		private IAPILog _logger;

		/// <summary>
		/// Initialization the <see cref="TerminalAdapterSync"/> class.
		/// </summary>
		public TerminalAdapterSync()
		{
			// Rebuilds the shared IoC container on every construction.
			InitialiseContainer();
		}

		/// <summary>
		/// Gets the logger.
		/// </summary>
		/// <value>The logger.</value>
		protected IAPILog Logger { get { return _logger ?? (_logger = new APILogger()); } }

		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalAdapterSync"/> class.
		/// </summary>
		/// <param name="posInformation">Pos information.</param>
		public TerminalAdapterSync(POSInformation posInformation)
			:this()
		{
			_posInformation = posInformation;
		}

		/// <summary>
		/// Sets the POS information.
		/// </summary>
		/// <param name="posInformation">Pos information.</param>
		public void SetPOSInformation(object posInformation)
		{
			// The "as" cast stores null for objects of any other type.
			_posInformation = posInformation as POSInformation;
		}

		private ITerminalAdapterFormCreator TerminalAdapterFormCreator
		{
			get { return IoC.Resolve<ITerminalAdapterFormCreator>(); }
		}

		/// <summary>
		/// Purchase the specified amountInCents and cashOutInCents.
		/// </summary>
		/// <returns>The purchase.</returns>
		/// <param name="amountInCents">Amount in cents.</param>
		/// <param name="cashOutInCents">Cash out in cents.</param>
		public ITransactionResult Purchase(int amountInCents, int cashOutInCents)
		{
			// Both amounts are in cents, for example 1050 and 2000 for $10.50 with $20.00 cash
			// out.
			return ProcessRequest(StartRequestType.Purchase, amountInCents, cashOutInCents);
		}

		/// <summary>
		/// Purchases Mid Tid.
		/// </summary>
		/// <returns>The purchase.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="amountInCents">Amount in cents.</param>
		/// <param name="cashOutInCents">Cash out in cents.</param>
		public ITransactionResult PurchaseMidTid(string merchantID, string terminalID, int amountInCents, int cashOutInCents)
		{
			return ProcessRequest(StartRequestType.Purchase, merchantID, terminalID, amountInCents, cashOutInCents);
		}

		/// <summary>
		/// Refund the specified amountInCents.
		/// </summary>
		/// <returns>The refund.</returns>
		/// <param name="amountInCents">Amount in cents.</param>
		public ITransactionResult Refund(int amountInCents)
		{
			// Refunds never carry cash out, so zero is passed.
			return ProcessRequest(StartRequestType.Refund, amountInCents, 0);
		}

		/// <summary>
		/// Refunds Mid Tid.
		/// </summary>
		/// <returns>The refund.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="amountInCents">Amount in cents.</param>
		public ITransactionResult RefundMidTid(string merchantID, string terminalID, int amountInCents)
		{
			return ProcessRequest(StartRequestType.Refund, merchantID, terminalID, amountInCents, 0);
		}

		/// <summary>
		/// Opens the tab.
		/// </summary>
		/// <returns>The tab.</returns>
		/// <param name="tabLimitInCents">Tab limit in cents.</param>
		public ITransactionResult OpenTab(int tabLimitInCents)
		{
			// The tab limit goes in the amount slot, and cash out is zero.
			return ProcessRequest(StartRequestType.OpenTab, tabLimitInCents, 0);
		}

		/// <summary>
		/// Opens the tab mid tid.
		/// </summary>
		/// <returns>The tab.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="tabLimitInCents">Tab limit in cents.</param>
		public ITransactionResult OpenTabMidTid(string merchantID, string terminalID, int tabLimitInCents)
		{
			return ProcessRequest(StartRequestType.OpenTab, merchantID, terminalID, tabLimitInCents, 0);
		}

		/// <summary>
		/// Processes the request.
		/// </summary>
		/// <returns>The request.</returns>
		/// <param name="requestType">Request type.</param>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="amountInCents">Amount in cents.</param>
		/// <param name="cashOutInCents">Cash out in cents.</param>
		private ITransactionResult ProcessRequest(StartRequestType requestType, string merchantID, string terminalID, int amountInCents, int cashOutInCents)
		{
			// Stays null for any StartRequestType other than the three handled, and that null is
			// passed on to logging and the form.
			TransactionRequest request = null;
			//Create TransactionRequest based on operation type
			if (requestType == StartRequestType.OpenTab)
			{
				// Cash out is not used for tabs.
				request = new OpenTabTransactionRequest(merchantID, terminalID, amountInCents, _posInformation);
			} else if (requestType == StartRequestType.Purchase) {
				request = new StandardTransactionRequest.PurchaseBuilder()
					.SetMidTid(new MidTid(merchantID, terminalID))
					.SetTransactionAmount(amountInCents)
					.SetCashoutAmount(cashOutInCents)
					.SetPosInformation(_posInformation)
					.Build();
			} else if (requestType == StartRequestType.Refund) {
				// The refund builder is never given the cash out amount.
				request = new StandardTransactionRequest.RefundBuilder()
					.SetMidTid(new MidTid(merchantID, terminalID))
					.SetTransactionAmount(amountInCents)
					.SetPosInformation(_posInformation)
					.Build();
			}
			Logger.LogRequest(request, "UI Sync");
			// Blocks on the modal dialog until the user or terminal closes it.
			var transaction = TerminalAdapterFormCreator.ProcessTransactionWithMainForm(request);
			Logger.LogCompletedSync(transaction);
			return new TransactionResult(transaction);
		}

		private ITransactionResult ProcessRequest(StartRequestType requestType, int amountInCents, int cashOutInCents)
		{
			// Empty merchant and terminal IDs mean that none were supplied explicitly.
			return ProcessRequest(requestType, string.Empty, string.Empty, amountInCents, cashOutInCents);
		}

		private static void InitialiseContainer()
		{
			IoC.Initialise(new ContainerBuilder().Build());
		}
	}
}
