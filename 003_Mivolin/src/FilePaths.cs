/*
 * Holds constant download addresses and local deploy folders for three release channels:
 * development, release candidate and production. Each channel pairs one remote address with one
 * local folder of the same shape.
 */
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class FilePaths
    {
        public const string DEVELOPMENT_DOWNLOAD_PATH = "https://downloads.example:444/RMSInterface/Development/Release/";
        public const string DEVELOPMENT_FILE_DEPLOY_PATH = "C:/Mivolin/RMSInterface/Development/Release/";
        public const string RC_DOWNLOAD_PATH = "https://downloads.example:444/RMSInterface/RC/Release/";
        public const string RC_FILE_DEPLOY_PATH = "C:/Mivolin/RMSInterface/RC/Release/";
        public const string PRODUCTION_DOWNLOAD_PATH = "https://downloads.example:444/RMSInterface/Production/Release/";
        public const string PRODUCTION_FILE_DEPLOY_PATH = "C:/Mivolin/RMSInterface/Production/Release/";
    }
}
