/*
 * Contract that processes a request file path, or stops watching with a message.
 */
namespace Interface.FW.Presenter
{
    public interface IFolderWatcherPresenter
    {
        void ProcessRequest(string requestFilePath);
        void StopWatching(string message);
    }

}
