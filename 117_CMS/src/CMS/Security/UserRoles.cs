/*
 * Name constants for users and roles, so code can refer to them by name. ReadOnlyUsers holds only
 * the Admin user name. ReadOnlyRoles and NonDeleteableRoles hold the same four roles:
 * Administrator, Transcriber, Dictator and Template Administrator. They are separate List
 * instances, so adding to one does not change the other. The readonly fields fix which list is
 * referenced, not what it contains.
 */
using System.Collections.Generic;

namespace CMS.Security
{
    public static class UserNames
    {
        public const string ADMIN = "Admin";

        public static readonly List<string> ReadOnlyUsers = new List<string> { ADMIN };
    }

    public static class UserRoles
    {
        public const string EVOLVE_USERS = "Evolve Users";
        public const string EVOLVE_MANAGERS = "Evolve Managers";
        public const string SUPER_USERS = "Super Users";
        public const string CREATE = "Create";
        public const string MODIFY = "Modify";
        public const string DELETE = "Delete";
        public const string ADMINISTRATOR = "Administrator";
        public const string TEMPLATE_ADMINISTRATOR = "Template Administrator";
        public const string REPORT_ADMINISTRATOR = "Report Administrator";
        public const string DICTATOR = "Dictator";
        public const string TRANSCRIBER = "Transcriber";

        public static readonly List<string> ReadOnlyRoles = new List<string> {
            ADMINISTRATOR,
            TRANSCRIBER,
            DICTATOR,
            TEMPLATE_ADMINISTRATOR,
        };

        public static readonly List<string> NonDeleteableRoles = new List<string> {
            ADMINISTRATOR,
            TRANSCRIBER,
            DICTATOR,
            TEMPLATE_ADMINISTRATOR,
        };
    }
}
