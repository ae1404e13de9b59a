using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Event handler delegate that receives the completed Request.
    /// </summary>
    public delegate void RequestCompleteEventHandler(Request request);
}
