/*
 * Base locations for each release channel: a remote download location and a matching local deploy
 * folder. Every value ends in a slash, so a file name can be appended directly without adding a
 * separator.
 */
namespace Interface.FW.Common
{
    public class FilePaths
    {
        public const string PRODUCTION_DOWNLOAD_PATH = "https://updates.example:444/FW/Production/Release/";
        public const string PRODUCTION_FILE_DEPLOY_PATH = "C:/Mivolin/FW/Production/Release/";

        public const string RC_DOWNLOAD_PATH = "https://updates.example:444/FW/RC/Release/";
        public const string RC_FILE_DEPLOY_PATH = "C:/Mivolin/FW/RC/Release/";

        public const string DEVELOPMENT_DOWNLOAD_PATH = "https://updates.example:444/FW/Development/Release/";
        public const string DEVELOPMENT_FILE_DEPLOY_PATH = "C:/Mivolin/FW/Development/Release/";
    }
}
