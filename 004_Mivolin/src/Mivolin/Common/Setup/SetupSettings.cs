/*
 * Holds the installer's download location; UPDATE_TTA_CURRENT_DOWNLOAD joins the base folder,
 * Current, a slash and the installer file name into one string each time it is read.
 */
using System.IO;
using Mivolin.Common.IO;

namespace Mivolin.Common.Setup
{
    [CoverageEx]
    public static class SetupSettings
    {
        public const string UPDATE_TTA_BASE_FOLDER = "https://integrationdownloads.mivolin.com/MivolinTerminalAdapter/";

        public const string UPDATE_TTA_FILENAME = "Installer(MivolinTerminalAdapter).msi";
        public static string UPDATE_TTA_CURRENT_DOWNLOAD
        {
            get
            {
                return string.Format("{0}Current/{1}", UPDATE_TTA_BASE_FOLDER, UPDATE_TTA_FILENAME);
            }
        }
    }
}
