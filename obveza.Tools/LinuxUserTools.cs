/*
 * Maps application roles to Unix group names and checks the current user's groups through
 * Mono.Unix native calls. It also lists login names whose home directory starts with /home.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.Unix;
using Mono.Unix.Native;

namespace obveza.Tools
{
    public static class LinuxUserTools
    {
        public const string KBRADM_DEFAULT_NAME = "kbradm";
        public const string KBRAIB_DEFAULT_NAME = "kbraib";

        public const string KBRADM_GROUP_NAME = "kbradm";
        public const string KBRAIB_GROUP_NAME = "kbraib";
        public const string KBROPER_GROUP_NAME = "kbroper";

        private const string HOME_DIR_PATH = "/home";

        /// <summary>
        /// The group set counted by IsUserMemberOfOnlyOneGroup.
        /// </summary>
        private static readonly string[] ObvezaGroups = {KBRADM_GROUP_NAME, KBRAIB_GROUP_NAME, KBROPER_GROUP_NAME};


        internal static Passwd GetCurrentUser()
        {
            // Looks up the passwd entry for the real user id of the process.
            return Syscall.getpwuid(Syscall.getuid());
        }

        public static string GetRoleGroup(UserRole role)
        {
            switch (role)
            {
                case UserRole.Admin: return KBRADM_GROUP_NAME;
                case UserRole.MELNEMEX: return KBRAIB_GROUP_NAME;
                case UserRole.Operator: return KBROPER_GROUP_NAME;
                // An unmapped role gives an empty name, which IsUserMemberOf answers with false.
                default: return string.Empty;
            }
        }

        public static bool IsUserMemberOf(string groupName)
        {
            if(string.IsNullOrEmpty(groupName))
                return false;

            var currentUserGroups = Syscall.getgrouplist(GetCurrentUser());
            // The group-name comparison is exact and case-sensitive.
            return currentUserGroups.Any(group => group.gr_name.Equals(groupName));
        }

        public static bool IsUserMemberOfOnlyOneGroup()
        {
            // True only for membership in exactly one of the three groups. None, or two or more,
            // gives false.
            return Syscall.getgrouplist(GetCurrentUser())
                    .Count(group => ObvezaGroups.Contains(group.gr_name))
                   == 1;
        }

        /// <summary>
        /// Lazy enumeration: endpwent runs when the enumeration ends or is disposed.
        /// </summary>
        internal static IEnumerable<string> GetUsers()
        {
            Passwd record;
            // Rewinds the passwd enumeration so iteration starts from the first entry.
            Syscall.setpwent();
            try
            {
                while ((record = Syscall.getpwent()) != null)
                {
                    if (record.pw_dir.StartsWith(HOME_DIR_PATH))
                        yield return record.pw_name;
                }
            }
            finally
            {
                Syscall.endpwent();
            }
        }
    }
}
