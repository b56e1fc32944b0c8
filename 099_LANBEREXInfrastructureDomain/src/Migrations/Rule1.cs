/*
 * Role rule choices. None is zero and carries no LocalDescription key.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum Rule1 : int
    {
        None = 0,

        [LocalDescription("RoleRule1TransferorTransferee")]
        TransferorTransferee = 1,

        [LocalDescription("RoleRule1Lender")]
        Lender = 2,
    }
}
