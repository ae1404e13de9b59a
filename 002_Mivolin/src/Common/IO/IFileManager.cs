using System.IO;

namespace Mivolin.Common.IO {
    /// <summary>
    /// File operations abstracted behind an interface so they can be substituted.
    /// </summary>
    public interface IFileManager {
        void DeleteFolder(string folderToDelete, bool recusive);
        void CreateFolder(string folderPath);
        void DeleteFile(string filename);
        void CreateFile(string filename, string text);
        void MoveFile(string filename, string newFileName);
        FileStream LockFile(string filePath);
        void UnLockFile(FileStream stream);
        void DeleteFileRetryEnabled(string filename, int numberOfSecondsToRetryFor);
        FileInfo[] GetFiles(string directory, string searchPattern);
        DirectoryInfo CreateTemporaryDirectory();
    }
}
