/*
 * Three-state status for TMFA, stored as -1, 0 and 1.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    public enum TMFAStatus
    {
        Inactive = -1,
        Pending = 0,
        Active = 1
    }
}
