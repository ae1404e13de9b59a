namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Asks the terminal to settle now.
    /// </summary>
    public interface IManualSettlementRequestManager : IRequestManager
    {
    }
}
