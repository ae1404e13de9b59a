namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Completes a tip, closes a tab or voids a tab.
    /// </summary>
    public interface ICompletionRequestManager : IRequestManager
    {
    }
}
