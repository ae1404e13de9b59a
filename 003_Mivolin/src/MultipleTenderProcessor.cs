/*
 * Pays each eligible tender of a sale through ITenderProcessor and stores each paid amount in the
 * registry under the tender's key. If any already-paid tender now shows a different amount, the
 * paid tenders are reset to their stored values and nothing is paid. Otherwise the unpaid, nonzero
 * tenders are sent one at a time, stopping at the first failure. Each success is stored at once,
 * so a later run skips tenders that are already paid.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.RMS.Interface.Utility;
using log4net;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class MultipleTenderProcessor : IMultipleTenderProcessor
    {
        /// <summary>
        /// Settable for injection. Until it is set, Logger is the NullLogger assigned in the
        /// constructor, so logging works before injection.
        /// </summary>
        public ILog LoggerProperty{[CoverageExAttribute]
    set{Logger = value;}
    }

        private ITenderProcessor _tenderProcessor;
        public IMessageBoxProvider MessageBoxProvider;
        private readonly IRegistryHelper _registryHelper; 
        private int AmountProcessedInCurrentRun = 0;

        ILog Logger;
        public MultipleTenderProcessor(IMessageBoxProvider messageProvider, IRegistryHelper registryHelper, ITenderProcessor tenderProcessor)
        {
            Logger = new NullLogger();
            MessageBoxProvider = messageProvider;
            _registryHelper = registryHelper;
            _tenderProcessor = tenderProcessor;
        }

        /// <summary>
        /// Returns true when every remaining tender was paid or none remained. Returns false after a
        /// reset for changed amounts or when a payment fails. Tenders are late-bound objects read
        /// through Descriptor.Description, Key, AmountIn and AmountOut.
        /// </summary>
        public bool ProcessAllTenders(ref object tenders, IList<string> validTenderNames, IList<string> cashoutOnTenderNames)
        {
            var validTenders = GetTendersWithValidNames(ref tenders, validTenderNames);

            if (TendersHaveBeenChangedSincePaid(validTenders))
            {
                ChangeTendersBackToPaidValues(validTenders);
                MessageBoxProvider.ShowMessageBox("You cannot change Tender amounts on tenders that have already been paid for. Tender amounts will be reset to the value already paid.");
                return false;
            }

            validTenders = GetTendersLeftToPay(validTenders);
            Logger.InfoFormat("RMS: Tenders that need to be paid are: {0}", TenderDetailsToCommaString(validTenders));

            for (int i = 0; i < validTenders.Count; i++)
            {
                var currentTender = validTenders[i];
                // ProcessTender takes the tender by reference, so the amount recorded afterwards comes
                // from whatever object it leaves in currentTender.
                if (_tenderProcessor.ProcessTender(ref currentTender, IsCashoutTurnedOnForTender(((dynamic)currentTender).Descriptor.Description, cashoutOnTenderNames)))
                    RecordTransactionSuccessfulInRegistry(currentTender);
                else
                {
                    // Tenders paid before this one stay recorded, so a retry treats them as paid and
                    // starts with this one.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only the tender name is lowered, so list entries must already be lowercase. For example,
        /// "Card" matches "card" but not "Card".
        /// </summary>
        private bool TenderNameValid(string tenderName, IList<string> tenderNames)
        {
            return !(tenderNames.IndexOf(tenderName.ToLower()) == -1);
        }

        private void RecordTransactionSuccessfulInRegistry(dynamic tender)
        {
            string currentAmount = Convert.ToString(GetTenderAmount(tender));
            // Outgoing tenders are stored as negative text, for example "-20".
            _registryHelper.SetRegistryValue(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION, Convert.ToString(tender.Key), currentAmount);
        }

        private List<object> GetTendersWithValidNames(ref object tenders, IList<string> validTenderNames)
        {
            List<object> validTenders = new List<object>();
            foreach (dynamic tender in (System.Collections.IEnumerable)tenders)
            {
                if (TenderNameValid(tender.Descriptor.Description, validTenderNames))
                    validTenders.Add(tender);
            }

            return validTenders;
        }

        private bool TendersHaveBeenChangedSincePaid(List<object> validTenders)
        {
            decimal PreviouslyPaidAmount;
            foreach (dynamic tender in validTenders)
            {
                // A missing registry value reads as "0", so zero means the tender has never been paid.
                PreviouslyPaidAmount = Convert.ToDecimal(Convert.ToDouble(_registryHelper.GetRegistryValue(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION, Convert.ToString(tender.Key), "0")));
                if (PreviouslyPaidAmount == 0)
                    Logger.InfoFormat("RMS: Tender has not been changed. TenderName: {0}, PreviousValue: {1}, CurrentValue: {2}", tender.Descriptor.Description, PreviouslyPaidAmount, GetTenderAmount(tender));
                else
                {
                    // For example, a stored 50 against a current AmountIn of 45 counts as changed.
                    if (GetTenderAmount(tender) != Convert.ToDouble(PreviouslyPaidAmount))
                    {
                        Logger.InfoFormat("RMS: A paid tender was changed. TenderName: {0}, PreviousValue: {1}, CurrentValue: {2}", tender.Descriptor.Description, PreviouslyPaidAmount, GetTenderAmount(tender));
                        return true;
                    }
                }
            }

            return false;
        }

        private List<object> GetTendersLeftToPay(List<object> tenders)
        {
            decimal PreviouslyPaidAmount;
            List<object> nonPaidTenders = new List<object>();
            foreach (dynamic tender in tenders)
            {
                PreviouslyPaidAmount = Convert.ToDecimal(Convert.ToDouble(_registryHelper.GetRegistryValue(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION, Convert.ToString(tender.Key), "0")));
                // A tender with nothing stored and a zero amount is skipped.
                if (PreviouslyPaidAmount == 0 && GetTenderAmount(tender) != 0)
                    nonPaidTenders.Add(tender);
            }

            return nonPaidTenders;
        }

        /// <summary>
        /// Incoming money is positive and outgoing money is negative. AmountIn 0 with AmountOut 20
        /// gives -20, and both zero gives 0. AmountIn is checked first, so it wins when both are
        /// positive.
        /// </summary>
        private double GetTenderAmount(dynamic tender)
        {
            if (tender.AmountIn > 0)
                return Convert.ToDouble(tender.AmountIn);
            else if (tender.AmountOut > 0)
                return Convert.ToDouble(tender.AmountOut * -1);

            return 0d;
        }

        private void ChangeTendersBackToPaidValues(List<object> tenders)
        {
            foreach (dynamic tender in tenders)
            {
                decimal PreviouslyPaidAmount = Convert.ToDecimal(Convert.ToDouble(_registryHelper.GetRegistryValue(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION, Convert.ToString(tender.Key), "0")));
                if (PreviouslyPaidAmount == 0)
                {
                    continue;
                }
                // Every valid tender with a stored amount gets that value back, whether it changed or
                // not: a payment in AmountIn, a refund (stored negative) in AmountOut.
                tender.AmountOut = PreviouslyPaidAmount < 0 ? -PreviouslyPaidAmount : 0;
                tender.AmountIn = PreviouslyPaidAmount > 0 ? PreviouslyPaidAmount : 0;
            }
        }

        /// <summary>
        /// Uses the same lowercase rule as TenderNameValid to decide whether cash-out is on.
        /// </summary>
        private bool IsCashoutTurnedOnForTender(string tenderName, IList<string> cashoutOnTenderNames)
        {
            return !(cashoutOnTenderNames.IndexOf(tenderName.ToLower()) == -1);
        }

        private string TenderDetailsToCommaString(List<object> tenders)
        {
            string tendersStringVersion = string.Empty;
            foreach (dynamic tender in tenders)
                tendersStringVersion += "'" + tender.Descriptor.Description + "' (" + tender.Key + "), ";

            // Trim drops the trailing space and Trim(',') the comma left by the last entry, so "'Card'
            // (3), " becomes "'Card' (3)". No tenders gives an empty string.
            return tendersStringVersion.Trim().Trim(',');
        }
    }
}
