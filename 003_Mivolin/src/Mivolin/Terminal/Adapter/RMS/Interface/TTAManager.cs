/*
 * Forwards purchase and refund amounts to a terminal adapter, hands the returned transaction to
 * the injected receipt handler, and reports whether the transaction succeeded. Amounts are rounded
 * to whole numbers before the terminal call. The terminal result is read by late binding through
 * its GetTransaction and ErrorOccurred members. Receipts are stored before success is judged, so
 * they reach the session even for declined or failed transactions.
 */
using System;
using log4net;
using Microsoft.VisualBasic.CompilerServices;
using Mivolin.Common.Utility;
using Mivolin.Integ;
using VisualBasic = Microsoft.VisualBasic;
namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    /// <summary>
    ///The Wrapper for Mivolin's Terminal Adapter</summary>
    public class TTAManager : ITTAManager
    {
        private ILog Logger;
        /// <summary>
        /// LoggerProperty
        /// </summary>
        public ILog LoggerProperty
        {
            [CoverageEx]
            set
            {
                Logger = value;
            }
        }
        /// <summary>
        /// MivolinTerminal
        /// </summary>
        public ITerminalAdapterSync MivolinTerminal;
        private IReceiptHandler _receiptHandler;
        /// <summary>
        /// TTAManager
        /// </summary>
        /// <param name="receiptHandler">Handles the Mivolin receipt. </param>
        public TTAManager(IReceiptHandler receiptHandler)
        {
            // Starts with a null logger so logging calls work until LoggerProperty supplies a real
            // one.
            Logger = new NullLogger();
            // Public field, so the concrete terminal created here can be replaced after
            // construction.
            MivolinTerminal = new TerminalAdapterSync();
            _receiptHandler = receiptHandler;
        }
        /// <summary>
        /// Purchase
        /// </summary>
        /// <param name="amount">Amount</param>
        /// <param name="cashoutAmount">Cashout Amount</param>
        /// <returns>Returns if the purchase was successful or not.</returns>
        public bool Purchase(double amount, double cashoutAmount)
        {

            Logger.InfoFormat("RMS: Calling TTA Purchase, Amount: {0}, Cashout: {1}", amount, cashoutAmount);
            // Math.Round uses banker's rounding by default (12.5 becomes 12, 13.5 becomes 14), and
            // the checked context makes the int casts throw OverflowException when a rounded
            // amount is outside the int range.
            object terminalResult = checked(MivolinTerminal.Purchase((int)(Math.Round(amount)), (int)(Math.Round(cashoutAmount))));
            _receiptHandler.PutReceiptsInSession((Mivolin.Integ.Domain.Transaction)NewLateBinding.LateGet(terminalResult, null, "GetTransaction", new object[0], null, null, null));

            Logger.InfoFormat("RMS: TTA Purchase result was: {0}", WasTransactionSuccessful(terminalResult));

            // Success is evaluated a second time here, repeating the late-bound lookups made for
            // the log line.
            return WasTransactionSuccessful(terminalResult);
        }

        /// <summary>
        /// Refund
        /// </summary>
        /// <param name="amount">Amount</param>
        /// <returns>Returns if the refund was successful or not.</returns>
        public bool Refund(double amount)
        {
            Logger.InfoFormat("RMS: Calling TTA Refund, Amount: {0}", amount);
            object terminalResult = MivolinTerminal.Refund(checked((int)(Math.Round(amount))));

            _receiptHandler.PutReceiptsInSession((Mivolin.Integ.Domain.Transaction)NewLateBinding.LateGet(terminalResult, null, "GetTransaction", new object[0], null, null, null));
            Logger.InfoFormat("RMS: TTA Refund result was: {0}", WasTransactionSuccessful(terminalResult));
            return WasTransactionSuccessful(terminalResult);
        }

        /// <summary>
        /// Returns false when ErrorOccurred converts to true or when the transaction's Result
        /// differs from Transaction.APPROVED; otherwise returns true.
        /// </summary>
        private bool WasTransactionSuccessful(object transactionResult)
        {
            if ((Conversions.ToBoolean(NewLateBinding.LateGet(transactionResult, null, "ErrorOccurred", new object[0], null, null, null))))
                return false;
            if (VisualBasic.CompilerServices.Operators.ConditionalCompareObjectNotEqual(
                    NewLateBinding.LateGet(NewLateBinding.LateGet(transactionResult, null, "GetTransaction", new object[0], null, null, null), null, "Result", new object[0], null, null, null), Mivolin.Integ.Domain.Transaction.APPROVED, false))
                return false;
            return true;
        }
    }

}
