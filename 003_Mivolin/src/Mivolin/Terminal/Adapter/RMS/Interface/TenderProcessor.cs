/*
 * Settles one tender with the terminal manager, working in cents. ProcessTender reads the tender's
 * AmountIn and AmountOut by late binding. It accepts a tender with both at zero without contacting
 * the terminal and rejects one with both above zero. Otherwise it sends a purchase when AmountIn
 * is positive, or a refund of AmountOut. A purchase can prompt for a cashout amount, and a
 * successful purchase with cashout records that amount in the registry under the tender's key,
 * where the interface hook later folds it back into the tenders.
 */
using System;
using System.Runtime.CompilerServices;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.RMS.Interface.Utility;
using Microsoft.VisualBasic.CompilerServices;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class TenderProcessor : ITenderProcessor
    {
        #region global variables
        public IRegistryHelper _registryHelper;
        public IMessageBoxProvider MessageBoxProvider;
        public ITTAManager TTAManager;
        private log4net.ILog _loggerField = new NullLogger();

        private log4net.ILog Logger
        {
            get
            {
                return _loggerField;
            }
            set
            {
                _loggerField = value;
            }
        }

        /// <summary>
        /// Write-only way to replace the logger from outside, since the Logger property itself is
        /// private.
        /// </summary>
        public log4net.ILog LoggerProperty
        {
            [CoverageExAttribute]
            set
            {
                Logger = value;
            }
        }

        private int _amountFromPreviousTries = 0;
        #endregion global variables

        #region constructors
        public TenderProcessor(IMessageBoxProvider messageBoxProvider, ITTAManager mivolinManager, IRegistryHelper registryHelper)
        {
            MessageBoxProvider = messageBoxProvider;
            TTAManager = mivolinManager;
            _registryHelper = registryHelper;
        }

        #endregion constructors

        #region public methods

        public bool ProcessTender(ref object tender, bool cashoutTurnedOn)
        {
            double amountIn;
            double amountOut;
            bool tenderProcessed = false;

            // Amounts are converted to cents, e.g. 12.34 becomes 1234, which is what the purchase
            // and refund calls receive.
            amountIn = Conversions.ToDouble(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null)) * 100;
            amountOut = Conversions.ToDouble(NewLateBinding.LateGet(tender, null, "AmountOut", new object[0], null, null, null)) * 100;

            // Checked on the raw values: a tender with nothing in or out counts as handled and
            // returns true.
            if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null), 0, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(tender, null, "AmountOut", new object[0], null, null, null), 0, false))))
            {
                return true;
            }
            // Both amounts positive at once is logged and reported as a failure.
            if (Conversions.ToBoolean(TenderAmountsInValid(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tender, null, "AmountOut", new object[0], null, null, null)))))
            {
                Logger.InfoFormat("RMS: Tender Invalid Desc: {0}, Key: {1} AmountIn: {2}, AmountOut: {3}", RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(tender, null, "Descriptor", new object[0], null, null, null), null, "Description", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tender, null, "Key", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tender, null, "AmountOut", new object[0], null, null, null)));
                return false;
            }
            // Conversions.ToInteger rounds the cent value; any positive AmountIn is a purchase,
            // otherwise the refund of AmountOut is sent.
            if (TenderIsPurchase(Conversions.ToInteger(amountIn)))
            {
                tenderProcessed = PerformPurchase(ref tender, cashoutTurnedOn);
            }
            else
            {
                tenderProcessed = TTAManager.Refund(amountOut);
            }
            return tenderProcessed;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Example: AmountIn 50 with 20 entered as cashout calls Purchase(5000, 2000) and, on
        /// success, stores 20 under the tender's key, so the registry keeps the dollar figure, not
        /// cents.
        /// </summary>
        private bool PerformPurchase(ref object tender, bool cashoutTurnedOn)
        {
            double totalAmount;
            double cashoutAmount;
            double cashoutTotal;
            bool tenderProcessed = false;

            totalAmount = Conversions.ToDouble(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null)) * 100;
            cashoutTotal = 0;
            cashoutAmount = 0;

            // Without cashout enabled for this tender, the operator is not prompted and 0 is sent
            // as cashout.
            if (cashoutTurnedOn)
            {
                cashoutAmount = GetCashoutAmount(RuntimeHelpers.GetObjectValue(tender));
                cashoutTotal = (cashoutAmount) * 100;
            }

            // purchase the total amount plus the cashout amount
            tenderProcessed = TTAManager.Purchase(totalAmount, cashoutTotal);

            if (tenderProcessed && cashoutTotal > 0)
            {
                AddCashoutToRegistry(Conversions.ToString(NewLateBinding.LateGet(tender, null, "Key", new object[0], null, null, null)), cashoutAmount);
            }

            return tenderProcessed;
        }

        /// <summary>
        /// Prompts with the tender description and its AmountIn, offering 0 as the default, and
        /// returns the value the provider gives back.
        /// </summary>
        private double GetCashoutAmount(object tender)
        {
            double cashoutAmount = 0;
            string message = string.Format("Processing tender: {0}{1}Amount: ${2}{1}Please enter cashout amount", RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(tender, null, "Descriptor", new object[0], null, null, null), null, "Description", new object[0], null, null, null)), Environment.NewLine, RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null)));

            cashoutAmount = MessageBoxProvider.ShowInputBox(message, "Mivolin Terminal Adapter", "0");

            return cashoutAmount;
        }

        /// <summary>
        /// Returns a late-bound boolean that is true only when both amounts are greater than zero.
        /// </summary>
        private object TenderAmountsInValid(object amountIn, object amountOut)
        {
            return Operators.AndObject(Operators.CompareObjectGreater(amountIn, 0, false), Operators.CompareObjectGreater(amountOut, 0, false));
        }

        private bool TenderIsPurchase(int amountIn)
        {
            return (amountIn > 0);
        }

        /// <summary>
        /// Overwrites any earlier value for the same tender key. The interface hook later adds it
        /// to the tender and to the cash AmountOut.
        /// </summary>
        private void AddCashoutToRegistry(string tenderKey, double cashoutAmount)
        {
            _registryHelper.SetIntegerAmount(RegistryKeysVB.CASHOUT_TOTALS_REGISTRY_LOCATION, tenderKey, cashoutAmount);
        }
        #endregion private methods
    }
}
