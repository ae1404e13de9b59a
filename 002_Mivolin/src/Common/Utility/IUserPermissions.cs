using System.Security.Principal;

namespace Mivolin.Common.Utility {
    /// <summary>
    /// Reports whether the current user is an administrator.
    /// </summary>
    public interface IUserPermissions {
        bool IsAdministrator { get; }
    }
}
