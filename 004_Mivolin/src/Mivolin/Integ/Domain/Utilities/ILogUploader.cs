using System.ComponentModel;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Log upload entry point shaped as a BackgroundWorker DoWork handler, so it can be attached to
    /// that event.
    /// </summary>
    public interface ILogUploader
    {
        void UploadLogs(object sender, DoWorkEventArgs e);
    }
}
