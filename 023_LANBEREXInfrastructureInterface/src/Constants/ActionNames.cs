/*
 * Action identifiers built by prefixing, so the category values are "urn:c1:action:System" and
 * "urn:c1:action:User".
 */
namespace LANBEREX.Infrastructure.Interface.Constants
{
    public class ActionNames
    {
        // Wildcard
        public const string AllActions = "urn:c1:action:";

        // Categories
        public const string AllSystemActions = AllActions + "System";
        public const string AllUserActions = AllActions + "User";
    }
}
