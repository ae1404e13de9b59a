/*
 * Delegate signature for the handler that performs a background worker's work.
 */
using System.ComponentModel;

namespace Mivolin.Common.Utility.BackgroundWorker
{
    [CoverageEx]
    public delegate void DoWorkEventHandler(object sender, DoWorkEventArgs e);
}
