/*
 * Implements the COM hook that settles a sale's tenders with the payment terminal and reports the
 * outcome to the host. Process loads the configured tender name lists from the registry, resolves
 * its collaborators, then reads the session's Transaction.Tenders, hands them to the multiple
 * tender processor and writes them back. Only when that processing succeeds is the recorded
 * cashout added to each non-cash tender's AmountIn, with the total added to the cash tender's
 * AmountOut. All host objects are accessed by late binding, and the tenders are logged before and
 * after processing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.RMS.Interface.Utility;
using Microsoft.VisualBasic.CompilerServices;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    [ComVisible(true)]
    [Guid("f4ad8e77-ecc7-4679-a1ad-f943ced6dc52")]
    [ClassInterface(ClassInterfaceType.None)]
    [Microsoft.VisualBasic.ComClass("f4ad8e77-ecc7-4679-a1ad-f943ced6dc52", "f9360fd4-9d9f-4571-85ea-13a94426f2ca", "923f879c-c95a-486b-8c87-fab6eb7daa00")]
    public class MivolinTerminalRMSInterface : MivolinTerminalRMSInterface._MivolinTerminalRMSInterface
    {
        #region Interfaces

        [ComVisible(true)]
        [Guid("f9360fd4-9d9f-4571-85ea-13a94426f2ca")]
        public interface _MivolinTerminalRMSInterface
        {
            [DispId(1)]
            bool Process(ref object Session);
        }

        #endregion

        #region Fields

        public const string ClassId = "f4ad8e77-ecc7-4679-a1ad-f943ced6dc52";
        public const string InterfaceId = "f9360fd4-9d9f-4571-85ea-13a94426f2ca";
        public const string EventsId = "923f879c-c95a-486b-8c87-fab6eb7daa00";
        public IMessageBoxProvider MessageBoxProvider;
        public IRegistryHelper RegistryHelper;
        /// <summary>
        /// Left null by the constructor; SetupValues resolves it from the container only when
        /// nothing has been assigned, so an instance set beforehand is kept.
        /// </summary>
        public IMultipleTenderProcessor MultipleTenderProcessor;

        /// <summary>
        /// Lowercased tender name lists reloaded from the registry on each Process call and passed
        /// to the multiple tender processor.
        /// </summary>
        private IList<string> _validTenderNames;
        private IList<string> _cashoutTurnedOn;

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

        private IReceiptHandler ReceiptHandler;

        #endregion fields

        #region Public Methods

        /// <summary>
        /// Builds a new container and initialises the static IoCVB with it before resolving the
        /// logger, registry helper and message box provider, so each new instance reinitialises
        /// that container.
        /// </summary>
        public MivolinTerminalRMSInterface()
        {
            ContainerBuilder builder = new ContainerBuilder();
            IoCVB.Initialise(builder.Build());
            Logger = IoCVB.Resolve<log4net.ILog>();
            RegistryHelper = IoCVB.Resolve<IRegistryHelper>();
            MessageBoxProvider = IoCVB.Resolve<IMessageBoxProvider>();
        }

        public bool Process(ref object Session)
        {
            // SetupValues must run first, because it fills the name lists that LogHookCalled
            // prints and ProcessAllTenders receives.
            SetupValues(ref Session);

            LogHookCalled(RuntimeHelpers.GetObjectValue(Session));

            bool result = false;
            object transaction = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(Session, null, "Transaction", new object[0], null, null, null));

            // Tenders is read twice: once for the before-processing log and again for the object
            // passed by reference to the processor.
            LogAllTenders(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(transaction, null, "Tenders", new object[0], null, null, null)));
            object tenders = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(transaction, null, "Tenders", new object[0], null, null, null));

            result = MultipleTenderProcessor.ProcessAllTenders(ref tenders, _validTenderNames, _cashoutTurnedOn);

            // Writing back through LateSetComplex lets any change made through the ref parameter,
            // including a replaced collection, reach the transaction.
            NewLateBinding.LateSetComplex(transaction, null, "Tenders", new object[] { RuntimeHelpers.GetObjectValue(tenders) }, null, null, true, false);

            if (result)
            {
                // Re-reads the collection from the transaction, so the cashout step works on what
                // the transaction now holds.
                tenders = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(transaction, null, "Tenders", new object[0], null, null, null));
                this.PutCashoutInTenders(ref tenders);
                NewLateBinding.LateSetComplex(transaction, null, "Tenders", new object[] { RuntimeHelpers.GetObjectValue(tenders) }, null, null, true, false);
            }

            LogAllTenders(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(transaction, null, "Tenders", new object[0], null, null, null)));

            LogResult(result);
            return result;
        }

        #endregion Public Methods

        #region Private Methods

        private void SetTenderValidTenderNames()
        {
            // With no value configured, only a tender named mivolin is processed. Names are
            // compared in lower case because the helper lowercases the whole list.
            _validTenderNames = RegistryHelper.ConvertStringHiveToList(RegistryKeysVB.MIVOLIN_TENDERS_REGISTRY_LOCATION, "mivolin");
        }

        /// <summary>
        /// With nothing configured, the empty default splits into a list holding a single empty
        /// name.
        /// </summary>
        private void SetCashoutTurnedOn()
        {
            _cashoutTurnedOn = RegistryHelper.ConvertStringHiveToList(RegistryKeysVB.CASHOUT_TENDERS_REGISTRY_LOCATION, string.Empty);
        }

        /// <summary>
        /// For each tender not described as cash, the whole-number amount stored under its Key in
        /// the cashout totals key (0 if absent) is added to its AmountIn and to a running total.
        /// That total is then added to the cash tender's AmountOut. Example: a tender with Key 5,
        /// AmountIn 50 and a stored 20 ends at AmountIn 70, and a cash tender with AmountOut 0 ends
        /// at 20.
        /// </summary>
        private void PutCashoutInTenders(ref object tenders)
        {       
            int totalCashout = 0;
            // The cash tender is found before the loop by a case-insensitive description match.
            object cashTender = RuntimeHelpers.GetObjectValue(GetTenderByDescription("CASH", ref tenders));

            foreach (object tender in ((IEnumerable)tenders))
            {
                // The description is lowercased by a late-bound ToLower call and compared in
                // binary mode, so tenders described as Cash or CASH are both skipped.
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(tender, null, "Descriptor", new object[0], null, null, null), null, "Description", new object[0], null, null, null), null, "ToLower", new object[0], null, null, null), "cash", false))
                    continue;

                int amount = Convert.ToInt32(Math.Round(RegistryHelper.GetIntegerAmount(RegistryKeysVB.CASHOUT_TOTALS_REGISTRY_LOCATION, Conversions.ToString(NewLateBinding.LateGet(tender, null, "Key", new object[0], null, null, null)), 0)));
                Logger.InfoFormat("RMS: Putting Cashout amount of ${0} in {1} Tender to go back to RMS", amount, RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(tender, null, "Descriptor", new object[0], null, null, null), null, "Description", new object[0], null, null, null)));

                NewLateBinding.LateSet(tender, null, "AmountIn", new object[] { Operators.AddObject(NewLateBinding.LateGet(tender, null, "AmountIn", new object[0], null, null, null), amount) }, null, null);
                totalCashout += amount;
            }

            Logger.InfoFormat("RMS: Putting Cashout amount of ${0} in Cash Tender to go back to RMS", totalCashout);

            NewLateBinding.LateSet(cashTender, null, "AmountOut", new object[] { Operators.AddObject(NewLateBinding.LateGet(cashTender, null, "AmountOut", new object[0], null, null, null), totalCashout) }, null, null);

            Logger.InfoFormat("RMS: Cash Tender AmountOut is now ${0}", RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(cashTender, null, "AmountOut", new object[0], null, null, null)));
        }

        /// <summary>
        /// Returns the first tender whose description equals tenderName ignoring case, or null when
        /// none matches.
        /// </summary>
        private object GetTenderByDescription(string tenderName, ref object tenders)
        {
            object tender = null;

            foreach (object item in ((IEnumerable)tenders))
            {
                if (Operators.ConditionalCompareObjectEqual(tenderName.ToLower(), NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(item, null, "Descriptor", new object[0], null, null, null), null, "Description", new object[0], null, null, null), null, "ToLower", new object[0], null, null, null), false))
                {
                    tender = RuntimeHelpers.GetObjectValue(item);
                    break;
                }
            }

            return tender;
        }

        /// <summary>
        /// Reloads both tender lists on every call, so registry changes apply to the next sale
        /// without recreating the COM object.
        /// </summary>
        [CoverageExAttribute]
        private void SetupValues(ref object session)
        {
            SetTenderValidTenderNames();
            SetCashoutTurnedOn();

            if (MultipleTenderProcessor == null)
            {
                MultipleTenderProcessor = IoCVB.Resolve<IMultipleTenderProcessor>();
            }

            // Hands the session to the receipt handler resolved from the container.
            IReceiptHandler receiptHandler = IoCVB.Resolve<IReceiptHandler>();
            receiptHandler.Session = RuntimeHelpers.GetObjectValue(session);
        }

        private void LogHookCalled(object Session)
        {
            Logger.InfoFormat("RMS: Hook Received Call - Transaction TotalDue: {0}", RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(Session, null, "Transaction", new object[0], null, null, null), null, "TotalDue", new object[0], null, null, null)));
            Logger.InfoFormat("RMS: Tenders To Process: {0}", ListToCommaString(_validTenderNames));
            Logger.InfoFormat("RMS: Tenders To Ask For Cashout On: {0}", ListToCommaString(_cashoutTurnedOn));
        }

        /// <summary>
        /// Logs each tender's description, key and both amounts; Process calls it before and after
        /// processing, so the log shows what changed.
        /// </summary>
        private void LogAllTenders(object tenders)
        {
            Logger.InfoFormat("RMS: All Tenders listed Below:");
            foreach (object item in ((IEnumerable)tenders))
            {
                Logger.InfoFormat("RMS: Tender Info Desc: {0}, Key: {1}, AmountIn: {2}, AmountOut: {3}", RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(item, null, "Descriptor", new object[0], null, null, null), null, "Description", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(item, null, "Key", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(item, null, "AmountIn", new object[0], null, null, null)), RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(item, null, "AmountOut", new object[0], null, null, null)));
            }
            Logger.InfoFormat("RMS: All Tenders list finished");
        }

        /// <summary>
        /// Quotes each name and joins them with commas. For mivolin and visa the loop builds
        /// 'mivolin', 'visa', followed by a space; Trim drops the trailing space and Trim(',')
        /// drops the trailing comma, giving 'mivolin', 'visa'. An empty list returns an empty
        /// string.
        /// </summary>
        public static string ListToCommaString(IList<string> tenderNames)
        {
            string temp = string.Empty;

            foreach (string name in tenderNames)
            {
                temp += "'" + name + "', ";
            }

            return temp.Trim().Trim(',');
        }

        private void LogResult(bool result)
        {
            Logger.InfoFormat("RMS: Hook returning {0} back to RMS", result);
        }

        #endregion Private Methods
    }
}
