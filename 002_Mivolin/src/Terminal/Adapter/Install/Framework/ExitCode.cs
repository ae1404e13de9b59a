/*
 * Process exit codes for the installer: zero for success, one for error.
 */
namespace Mivolin.Terminal.Adapter.Install.Framework {
    public enum ExitCode {
        Success = 0,
        Error = 1
    }
}
