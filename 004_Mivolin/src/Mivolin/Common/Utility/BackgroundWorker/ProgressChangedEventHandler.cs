/*
 * Delegate signature for handlers that receive a background worker's progress updates.
 */
using System.ComponentModel;

namespace Mivolin.Common.Utility.BackgroundWorker
{
    [CoverageEx]
    public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);
}
