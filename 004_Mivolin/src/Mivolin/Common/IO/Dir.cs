/*
 * Exposes the platform's directory separator and appends it to a path that does not already end
 * with it.
 */
using System;
using System.IO;

namespace Mivolin.Common.IO
{
    /// <summary>
    /// Directory helper class for OS agnostic strings
    /// </summary>
    [CoverageEx]
    public class Dir
    {
        public static char Sep
        {
            get
            {
                return Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// This method can be used to check for the directory seperator and append seperator if needed
        /// </summary>
        /// <param name="path">The path</param>
        /// <returns>Path string with seperator in the end</returns>
        public static string AddSeparatorAtEnd(string path)
        {
            // Only the last character is compared with the primary separator, so C:\Logs becomes
            // C:\Logs\ while C:\Logs\ is unchanged; an empty string throws because index -1 is
            // read.
            return path[path.Length - 1].Equals(Sep) ? path : (path + Sep);
        }
    }
}
