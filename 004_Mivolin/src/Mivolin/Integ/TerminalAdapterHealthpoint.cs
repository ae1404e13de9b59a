using System;
using System.Runtime.InteropServices;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ
{
	/// <summary>
	/// Terminal adapter healthpoint.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Guid("4928035E-910B-435E-AA26-07A0D07D8AD6")]
	public class TerminalAdapterHealthpoint : ITerminalAdapterHealthpoint
	{
		/// <summary>
		/// Null unless set through the constructor or SetPOSInformation; the claim builders do not
		/// receive it.
		/// </summary>
		private POSInformation _posInformation;
		private IAPILog _logger;

		/// <summary>
		/// Gets the logger.
		/// </summary>
		/// <value>The logger.</value>
		protected IAPILog Logger {
			// Created on first use, so constructing the adapter does not create a logger.
			get { return _logger ?? (_logger = new APILogger()); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalAdapterHealthpoint"/> class.
		/// </summary>
		public TerminalAdapterHealthpoint()
		{
			// Rebuilds the shared IoC container, replacing registrations made by any earlier
			// adapter.
			InitialiseContainer();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalAdapterHealthpoint"/> class.
		/// </summary>
		/// <param name="posInformation">Pos information.</param>
		public TerminalAdapterHealthpoint(POSInformation posInformation)
			:this()
		{
			_posInformation = posInformation;
		}

		/// <summary>
		/// Submits the Claim transaction.
		/// </summary>
		/// <returns>The transaction result.</returns>
		/// <param name="providerID">Healthpoint provider I.</param>
		/// <param name="serviceType">Healthpoint service type.</param>
		/// <param name="claimItemsCount">Healthpoint claim items count.</param>
		/// <param name="totalClaimAmount">Healthpoint total claim amount.</param>
		/// <param name="payload">Healthpoint payload.</param>
		public ITransactionResult Claim(string providerID, string serviceType, int claimItemsCount, int totalClaimAmount,
			string payload)
		{
			// Without SetMidTid the builder decides the merchant and terminal.
			var request = new HealthpointTransactionRequest.ClaimBuilder()
				.SetServiceProviderInformation(new ServiceProviderInformation(serviceType, providerID))
				.SetClaimDetails(new ClaimDetails(claimItemsCount, totalClaimAmount))
				.SetPayload(payload)
				.Build();
			return ProcessClaim(request);
		}

		/// <summary>
		/// Submits the Claim  transaction with MidTid.
		/// </summary>
		/// <returns>The transaction result.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="providerID">Healthpoint provider I.</param>
		/// <param name="serviceType">Healthpoint service type.</param>
		/// <param name="claimItemsCount">Healthpoint claim items count.</param>
		/// <param name="totalClaimAmount">Healthpoint total claim amount.</param>
		/// <param name="payload">Healthpoint payload.</param>
		public ITransactionResult ClaimMidTid(string merchantID, string terminalID, string providerID, string serviceType,
			int claimItemsCount, int totalClaimAmount, string payload)
		{
			// Same as Claim, plus an explicit merchant and terminal.
			var request = new HealthpointTransactionRequest.ClaimBuilder()
				.SetMidTid(new MidTid(merchantID, terminalID))
				.SetServiceProviderInformation(new ServiceProviderInformation(serviceType, providerID))
				.SetClaimDetails(new ClaimDetails(claimItemsCount, totalClaimAmount))
				.SetPayload(payload)
				.Build();
			return ProcessClaim(request);
		}

		/// <summary>
		/// Submits the Cancel transaction.
		/// </summary>
		/// <returns>The transaction result.</returns>
		/// <param name="providerID">Healthpoint provider By.</param>
		/// <param name="serviceType">Healthpoint service type.</param>
		/// <param name="claimItemsCount">Healthpoint claim items count.</param>
		/// <param name="totalClaimAmount">Healthpoint total claim amount.</param>
		/// <param name="refTag">Healthpoint reference tag.</param>
		/// <param name="payload">Healthpoint payload.</param>
		public ITransactionResult Cancel(string providerID, string serviceType, int claimItemsCount, int totalClaimAmount,
			string refTag, string payload)
		{
			// The refTag identifies the claim being cancelled and is passed through unchecked.
			var request = new HealthpointTransactionRequest.CancelBuilder()
				.SetServiceProviderInformation(new ServiceProviderInformation(serviceType, providerID))
				.SetClaimDetails(new ClaimDetails(claimItemsCount, totalClaimAmount))
				.SetRefTag(refTag)
				.SetPayload(payload)
				.Build();
			return ProcessClaim(request);
		}

		/// <summary>
		/// Submits the Cancel transaction with MidTid.
		/// </summary>
		/// <returns>The transaction result.</returns>
		/// <param name="merchantID">Merchant ID.</param>
		/// <param name="terminalID">Terminal ID.</param>
		/// <param name="providerID">Healthpoin provider By.</param>
		/// <param name="serviceType">Healthpoint service type.</param>
		/// <param name="claimItemsCount">Healthpoint claim items count.</param>
		/// <param name="totalClaimAmount">Healthpoint total claim amount.</param>
		/// <param name="refTag">Healthpoint reference tag.</param>
		/// <param name="payload">Healthpoint payload.</param>
		public ITransactionResult CancelMidTid(string merchantID, string terminalID, string providerID, string serviceType,
			int claimItemsCount, int totalClaimAmount, string refTag, string payload)
		{
			// Same as Cancel, plus an explicit merchant and terminal.
			var request = new HealthpointTransactionRequest.CancelBuilder()
				.SetMidTid(new MidTid(merchantID, terminalID))
				.SetServiceProviderInformation(new ServiceProviderInformation(serviceType, providerID))
				.SetClaimDetails(new ClaimDetails(claimItemsCount, totalClaimAmount))
				.SetRefTag(refTag)
				.SetPayload(payload)
				.Build();
			return ProcessClaim(request);
		}

		/// <summary>
		/// Processes the claim.
		/// </summary>
		/// <returns>The <see cref="ITransactionResult"/>.</returns>
		/// <param name="request">Healthpoint request.</param>
		private ITransactionResult ProcessClaim(TransactionRequest request)
		{
			// Logged under the "Healthpoint" tag before the dialog opens.
			Logger.LogRequest(request, "Healthpoint");
			// Blocks until the modal form closes.
			var transaction = TerminalAdapterFormCreator.ProcessTransactionWithMainForm(request);
			Logger.LogHealthpointComplete(transaction);
			return new TransactionResult(transaction);
		}

		private ITerminalAdapterFormCreator TerminalAdapterFormCreator
		{
			// Resolved again on every call, never cached.
			get { return IoC.Resolve<ITerminalAdapterFormCreator>(); }
		}

		/// <summary>
		/// Sets the POS information.
		/// </summary>
		/// <param name="posInformation">Pos information.</param>
		public void SetPOSInformation(object posInformation)
		{
			// Any object that is not POSInformation stores null.
			_posInformation = posInformation as POSInformation;
		}

		private static void InitialiseContainer()
		{
			IoC.Initialise(new ContainerBuilder().Build());
		}
	}
}
