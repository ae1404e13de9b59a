/*
 * Contract for watching a folder path, plus a delegate for shutdown notifications.
 */
namespace Interface.FW.Presenter
{
    public delegate void ShutDownEventHandler();

    public interface IFolderWatcher
    {
        void StartWatching(string path);
    }
}
