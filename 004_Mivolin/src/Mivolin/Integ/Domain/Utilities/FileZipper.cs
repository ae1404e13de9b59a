using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Zips the matching files of one folder, without their paths.
    /// </summary>
    public class FileZipper : IFileZipper
    {
        public FileInfo ZipFiles(DirectoryInfo directory, string searchPattern, string zipFilePath)
        {
            using (var zip = new ZipOutputStream(File.Create(zipFilePath)))
            {
                foreach (var file in directory.GetFiles(searchPattern))
                {
                    zip.PutNextEntry(new ZipEntry(file.Name) { DateTime = file.LastWriteTime });
                    // The log may be open for writing by the logger of this or another process.
                    using (var content = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        content.CopyTo(zip);
                    zip.CloseEntry();
                }
            }
            return new FileInfo(zipFilePath);
        }
    }
}
