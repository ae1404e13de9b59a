/*
 * Holds full registry paths, hive included: machine-wide tender lists and cashout state, plus
 * per-user receipt settings.
 */
namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class RegistryKeysVB
    {
        public const string MIVOLIN_TENDERS_REGISTRY_LOCATION = @"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\RMS.Interface\TenderTypes";
        public const string CASHOUT_TENDERS_REGISTRY_LOCATION = @"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\RMS.Interface\TendersWithCashout";
        /// <summary>
        /// Values here are named by tender key and hold each tender's last cashout amount; the
        /// clear hook deletes this key.
        /// </summary>
        public const string CASHOUT_TOTALS_REGISTRY_LOCATION = @"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\RMS.Interface\System\CashoutTotals";
        public const string TOTALS_PROCESSED_REGISTRY_LOCATION = @"HKEY_LOCAL_MACHINE\SOFTWARE\Mivolin\RMS.Interface\System\TotalsProcessed";
        public const string RMS_RECEIPT_VARIABLE = @"HKEY_CURRENT_USER\SOFTWARE\Mivolin\RMS.Interface\Receipt.Variable.Index";
        public const string RMS_RECEIPT_INCLUDE_ALL = @"HKEY_CURRENT_USER\SOFTWARE\Mivolin\RMS.Interface\Receipt.IncludeAllReceipts";
    }
}
