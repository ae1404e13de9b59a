using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.UI;

namespace Mivolin.Integ
{
	/// <summary>
	/// Terminal adapter form creator.
	/// </summary>
	public class TerminalAdapterFormCreator : ITerminalAdapterFormCreator
	{
		/// <summary>
		/// Processes the transaction with main form.
		/// </summary>
		/// <returns>The <see cref="Transaction"/>.</returns>
		/// <param name="transactionRequest">Transaction request.</param>
		public Transaction ProcessTransactionWithMainForm(TransactionRequest transactionRequest)
		{
			// A new form is created for each request, so no transaction state carries over between
			// calls.
			using (var form = CreateMainForm())
			{
				// Must be set before ShowDialog, because the form works from this request once it is
				// shown.
				form.TransactionRequest = transactionRequest;
				form.ShowDialog();
				return form.Transaction;
			}
		}

		private static TerminalAdapterMainForm CreateMainForm()
		{
			// TopMost keeps the dialog above the point-of-sale window that started the COM call.
			return new TerminalAdapterMainForm { TopMost = true, TopLevel = true };
		}
	}
}
