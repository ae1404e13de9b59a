/*
 * Key names for the task Values dictionary shared through TaskRunner.
 */
namespace Mivolin.Terminal.Adapter.Updater.Utilities
{
    public class ValueNames
    {
        public const string INSTALLER_PATH = "InstallerPath";
        public const string VERSION_NUMBER = "VersionNumber";
    }
}
