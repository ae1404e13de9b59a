/*
 * Gathers file-system work behind one interface so a substitute can be supplied: creating,
 * deleting and moving folders and files, listing files by pattern, retried deletion and temporary
 * directories.
 */
using System.IO;

namespace Mivolin.Common.IO
{
    public interface IFileManager
    {
        void DeleteFolder(string folderToDelete, bool recursive);
        void CreateFolder(string folderPath);
        void DeleteFile(string filename);
        void CreateFile(string filename, string text);
        void MoveFile(string filename, string newFileName);

        /// <summary>
        /// The FileStream returned here is what UnLockFile takes back, so the caller must hold it
        /// between the two calls.
        /// </summary>
        FileStream LockFile(string filePath);
        void UnLockFile(FileStream stream);

        void DeleteFileRetryEnabled(string filename, int numberOfSecondsToRetryFor);
        FileInfo[] GetFiles(string directory, string searchPattern);

        DirectoryInfo CreateTemporaryDirectory();
    }
}
