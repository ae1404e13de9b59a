namespace Mivolin.Common.Utility.BackgroundWorker {
    /// <summary>
    /// Delegates used by the background worker types in this namespace.
    /// </summary>
    [CoverageEx]
    public delegate void DoWorkEventHandler(object sender, DoWorkEventArgs e);

    [CoverageEx]
    public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);

    [CoverageEx]
    public delegate void RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);
}
