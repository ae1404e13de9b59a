/*
 * Fallback values used when the matching registry entry is missing. For example, the FileWriter
 * constructor passes FOLDER_PATH to GetRegistryValueOrDefault.
 */
namespace Interface.FW.Common
{
    public class RegistryDefaults
    {
        /// <summary>
        /// Must keep its trailing slash, because FileWriter joins this folder and a file name with
        /// no separator between them.
        /// </summary>
        public const string FOLDER_PATH = "C:/Mivolin/FileWatcher/";
        public const string AUTOUPDATE_XML_LOCATION = "https://downloads.example/MivolinTerminalAdapterFileWatcher/Release/UpdateFiles.xml";
        public const string AUTOUPDATE_ALLOWED_XML_LOCATION = "https://downloads.example/MivolinTerminalAdapterFileWatcher/Release/SelectiveUpdates.xml";
        public const string BOOTSTRAPPER_XML_LOCATION = "https://downloads.example/MivolinTerminalAdapterFileWatcher/Release/UpdateFilesBS.xml";
        public const string TTA_BOOTSTRAPPER_DOWNLOAD_LOCATION = "https://downloads.example/MivolinTerminalAdapter/Release/latest/MivolinTerminalAdapterAutoUpdater.exe";
    }
}
