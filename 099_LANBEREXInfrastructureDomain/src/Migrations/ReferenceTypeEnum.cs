/*
 * Reference type choices numbered from 1. No member is zero.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum ReferenceTypeEnum : int
    {
        LandTitlesOffice = 1,
        LandRegistryDistrict = 2,
    }
}
