/*
 * Enumerates the two kinds of security entity: users and groups.
 */
namespace LANBEREX.Infrastructure.Security.Constants
{
    public enum SecurityEntityType
    {
        User,
        Group
    }
}
