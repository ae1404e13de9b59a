/*
 * Tells whether the current user is an administrator (under Mono: root).
 */
using System.Security.Principal;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class UserPermissions : IUserPermissions
    {
        public bool IsAdministrator
        {
            get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); }
        }
    }
}
