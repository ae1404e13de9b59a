/*
 * Request handler contract: ProcessRequest maps a Request to a Response, and InitiateRequest
 * matches the BackgroundWorker DoWork signature. The log4net logger is supplied through a
 * write-only property.
 */
using System.ComponentModel;
using log4net;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Domain.RequestManagers
{
    public interface IRequestManager
    {
        Response ProcessRequest(Request request);
        void InitiateRequest(object sender, DoWorkEventArgs e);
        ILog Logger { set; }
    }
}
