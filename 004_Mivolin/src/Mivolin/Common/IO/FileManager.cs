/*
 * Wraps file and folder operations, most of which quietly do nothing when the target is missing or
 * already present. CreateFile writes a side file and hands it to MoveFile, and a stream returned
 * by LockFile keeps its lock until the caller passes it to UnLockFile.
 */
using System;
using System.IO;
using System.Threading;

namespace Mivolin.Common.IO
{
    public class FileManager : IFileManager
    {
        public void DeleteFolder(string folderToDelete, bool recursive)
        {
            if (Directory.Exists(folderToDelete))
                Directory.Delete(folderToDelete, recursive);
        }

        public void CreateFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
        }

        public void DeleteFile(string filename)
        {
            if (File.Exists(filename))
                File.Delete(filename);
        }

        public void CreateFile(string filename, string text)
        {
            // The text goes first to the name with temp appended, so a.xml is written as
            // a.xmltemp, and the target only ever receives complete text.
            var temp = filename + "temp";
            var stream = File.CreateText(temp);
            stream.Write(text);
            stream.Close();
            MoveFile(temp, filename);
        }

        public FileStream LockFile(string filePath)
        {
            // While the returned stream is open, other handles may read the file but cannot write
            // or delete it; a missing file throws.
            return File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public void UnLockFile(FileStream stream)
        {
            if (stream != null)
                stream.Close();
        }

        public void MoveFile(string filename, string newFileName)
        {
            if (File.Exists(filename))
            {
                if (File.Exists(newFileName))
                {
                    // File.Move refuses to overwrite, so an existing target is deleted first; a
                    // missing source leaves both files as they were.
                    File.Delete(newFileName);
                }
                File.Move(filename, newFileName);
            }
        }
        public void DeleteFileRetryEnabled(string filename, int numberOfSecondsToRetryFor)
        {
            // Each failure sleeps one second before the next try, so 3 allows three attempts and
            // about three seconds of waiting; zero or less still tries once, and the last failure
            // is swallowed.
            var numberOfAttempts = 0;

            do
            {
                numberOfAttempts++;

                try
                {
                    if (File.Exists(filename))
                        File.Delete(filename);
                }
                catch (Exception)
                {
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            } while (numberOfAttempts < numberOfSecondsToRetryFor);

        }

        public FileInfo[] GetFiles(string directory, string searchPattern)
        {
            var files = new FileInfo[0];
            if (Directory.Exists(directory))
            {
                var directoryForUploadLogs = new DirectoryInfo(directory);
                files = directoryForUploadLogs.GetFiles(searchPattern);
            }
            return files;
        }

        public DirectoryInfo CreateTemporaryDirectory()
        {
            return Directory.CreateDirectory(string.Format("{0}{1}{2}", Path.GetTempPath(), Path.DirectorySeparatorChar, Guid.NewGuid()));
        }
    }
}
