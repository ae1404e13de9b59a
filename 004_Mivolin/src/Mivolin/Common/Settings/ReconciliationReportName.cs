/*
 * Lists the four reconciliation report kinds, numbered from zero in declaration order.
 */
namespace Mivolin.Common.Settings
{
    public enum ReconciliationReportName
    {
        Summary,
        Detail,
        Claims,
        Payments
    }
}
