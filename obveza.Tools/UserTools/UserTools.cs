/*
 * Static account helpers: the current OS user name is read once, when the type is first used, and
 * kept for the process lifetime. An administrator check uses the current Windows identity, and
 * role values map to display names from resources.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using obveza.Tools.Properties;

namespace obveza.Tools.UserTools
{
    public static class UserTools
    {
        /// <summary>
        /// On Windows the name comes from Environment, elsewhere from LinuxUserTools; an exception
        /// here leaves the whole type unusable.
        /// </summary>
        static UserTools()
            => CurrentUserName = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
                ? Environment.UserName
                : LinuxUserTools.GetCurrentUser().pw_name;

        public static bool IsAdmin()
        {
            // Uses Windows identity APIs, so call this only on Windows.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            // Under UAC this is true only in an elevated process.
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static IEnumerable<string> GetUsers() => LinuxUserTools.GetUsers();

        public static string CurrentUserName { get; }

        public static string GetUserRoleName(UserRole userRole)
        {
            switch (userRole)
            {
                case UserRole.Admin: return Resource.userRoleAdmin;
                case UserRole.MELNEMEX: return Resource.userRoleMelnemex;
                case UserRole.Controler: return Resource.userRoleController;
                case UserRole.Operator: return Resource.userRoleOperator;
                // Unknown and any unlisted value show as undefined.
                default: return Resource.userRoleUndefined;
            }
        }
   }
}
