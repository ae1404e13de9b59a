/*
 * Enumerations that name the transaction a start request begins and the category of every request
 * the integration sends.
 */
namespace Mivolin.Integ.Domain
{ 
    /// <summary>
    /// Members take implicit values from zero in declaration order, so inserting a member mid-list
    /// renumbers every member after it.
    /// </summary>
    public enum StartRequestType
    {
        Refund,
        Purchase,
        PurchaseWithCardToken,
        BulkBill,
        FullyPaid,
        PartPaid,
        OpenTab,
        HealthpointClaim,
        HealthpointCancel,
    };

    public enum MivolinRequestType
    {
        StartTransaction, // This is a purchase, refund, bulkbill etc
        Cancel,
        Update,
        Input,
        Pairing,
        TerminalInformation,
        ReconciliationReport,
        ManualSettlement,
        TipCompletion,
        CloseTab,
        VoidTab,
        AfterpayPurchase,
        AfterpayRefund,
        AfterpayActivatedDevice
    };
}
