namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Start and stop controls for a file watcher, taking no arguments and returning nothing.
    /// </summary>
    public interface IFileWatcherManager
    {
        void StartFileWatcher();
        void StopFileWatcher();
    }
}
