using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Domain.RequestManagers
{
    /// <summary>
    /// Event handler delegate that receives the Request on which a server error occurred.
    /// </summary>
    public delegate void ServerErrorEventHandler(Request requestWithError);
}
