/*
 * User levels numbered 1 to 3. No member is zero.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum MetadataUploadUserLevelEnum : int
    {
        Admin = 1,
        Standard = 2,
        ViewOnly = 3,
    }
}
