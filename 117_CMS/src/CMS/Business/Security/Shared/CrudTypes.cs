/*
 * Names the four CRUD permission strings, in upper case, that AccessControlEntry matches against.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CMS.Business.Security.Shared
{
    public static class CrudTypes
    {
        public const string CREATE = "CREATE";
        public const string READ = "READ";
        public const string UPDATE = "UPDATE";
        public const string DELETE = "DELETE";

        public static ReadOnlyCollection<string> Types
        {
            // Builds a new read-only list on every read, in the order create, read, update,
            // delete.
            get
            {
                return new ReadOnlyCollection<string>(new List<string> { CREATE, READ, UPDATE, DELETE });
            }
        }
    }
}
