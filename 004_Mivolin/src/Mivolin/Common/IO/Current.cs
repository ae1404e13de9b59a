/*
 * Returns the folder that holds the executing assembly, which is this library's own DLL, with a
 * separator added at the end; a DLL at C:\App\lib.dll gives C:\App\.
 */
using System.IO;
using System.Reflection;

namespace Mivolin.Common.IO
{
    /// <summary>
    /// Class for retrieving some system elements
    /// </summary>
    [CoverageEx]
    public class Current
    {
        /// <summary>
        /// Gets the current directory
        /// </summary>
        public static string Directory
        {
            get
            {
                return string.Format(@"{0}{1}",
                            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                            Path.DirectorySeparatorChar);
            }
        }

    }
}
