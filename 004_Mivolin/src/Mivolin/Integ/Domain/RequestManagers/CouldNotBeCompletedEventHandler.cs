/*
 * Event handler delegate that receives the affected Request and returns nothing.
 */
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public delegate void CouldNotBeCompletedEventHandler(Request request);
}
