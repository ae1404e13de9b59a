namespace Mivolin.Common.Utility {
    /// <summary>
    /// The waiting form returns an int result.
    /// </summary>
    public interface IProcessStarter {
        void StartProcess(string filePath);

        int StartProcessWait(string filePath, string arguments);
    }
}
