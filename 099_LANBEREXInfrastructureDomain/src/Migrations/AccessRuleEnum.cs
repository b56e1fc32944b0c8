/*
 * Access rule choices. BlockAccess and RenameLabel carry LocalDescription keys, and Off carries
 * none.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum AccessRuleEnum : int
    {
        Off = 0,

        [LocalDescription("RoleRuleBlockAccess")]
        BlockAccess = 1,

        [LocalDescription("RoleRuleRenameLabel")]
        RenameLabel = 2,
    }
}
