/*
 * Delegate signature for handlers notified when a background worker's run has completed.
 */
namespace Mivolin.Common.Utility.BackgroundWorker
{
    [CoverageEx]
    public delegate void RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);
}
