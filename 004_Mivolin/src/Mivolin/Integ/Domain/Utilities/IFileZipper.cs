using System.IO;

namespace Mivolin.Integ.Domain.Utilities
{
    /// <summary>
    /// Zips the files in a directory that match a search pattern into one zip path and returns that
    /// zip file's FileInfo.
    /// </summary>
    public interface IFileZipper
    {
        FileInfo ZipFiles(DirectoryInfo directory, string searchPattern, string zipFilePath);
    }
}
