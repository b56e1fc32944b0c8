/*
 * Change-tracking state of an entity: unmodified, added, modified or deleted.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public enum EntityState
    {
        Unmodified,
        Added,
        Modified,
        Deleted
    }
}
