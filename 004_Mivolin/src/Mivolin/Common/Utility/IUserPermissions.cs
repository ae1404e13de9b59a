/*
 * Exposes one flag telling whether the user is an administrator.
 */
namespace Mivolin.Common.Utility
{
    public interface IUserPermissions
    {
        bool IsAdministrator { get; }
    }
}
