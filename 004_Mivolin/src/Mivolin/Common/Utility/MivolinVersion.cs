/*
 * A major.minor.patch version: the adapter's own (this library's assembly version) or one parsed
 * from text such as "1.4.2".
 */
using System;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class MivolinVersion
    {
        private readonly Version _version;

        public MivolinVersion(string version)
        {
            // System.Version needs at least major and minor, so "1.4.2" parses but "1" throws;
            // surrounding whitespace is trimmed first.
            _version = new Version(version.Trim());
        }

        private MivolinVersion(Version version)
        {
            _version = version;
        }

        public static MivolinVersion VersionNumber()
        {
            // Reads the version of the assembly that holds this class, so it reflects this
            // library's build, not the calling program's.
            return new MivolinVersion(typeof(MivolinVersion).Assembly.GetName().Version);
        }

        public int Major { get { return _version.Major; } }
        public int Minor { get { return _version.Minor; } }
        /// <summary>
        /// Version.Build is -1 when the text had only two parts, so "1.4" reports Patch 0 rather
        /// than -1.
        /// </summary>
        public int Patch { get { return Math.Max(_version.Build, 0); } }

        public static bool operator >(MivolinVersion left, MivolinVersion right)
        {
            return Compare(left, right) > 0;
        }

        public static bool operator <(MivolinVersion left, MivolinVersion right)
        {
            return Compare(left, right) < 0;
        }

        private static int Compare(MivolinVersion left, MivolinVersion right)
        {
            return new Version(left.Major, left.Minor, left.Patch).CompareTo(new Version(right.Major, right.Minor, right.Patch));
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Major, Minor, Patch);
        }
    }
}
