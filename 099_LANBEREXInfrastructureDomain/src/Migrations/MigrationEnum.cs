/*
 * Holds three enums for product, license type and XML template. Every member carries a
 * LocalDescription key.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    /// <summary>
    /// Product choices use negative values from -3 to -1, so zero is not a member.
    /// </summary>
    public enum ProductListEnum : int
    {
        [LocalDescription("Pro")]
        Pro = -3,

        [LocalDescription("Basic")]
        Basic = -2,

        [LocalDescription("Off")]
        Off = -1,
    }

    /// <summary>
    /// License type. Concurrent is zero, so it is the default.
    /// </summary>
    public enum ProductLicenseTypeEnum : int
    {
        [LocalDescription("Concurrent")]
        Concurrent = 0,

        [LocalDescription("Metered")]
        Metered = 1,

        [LocalDescription("Enterprise")]
        Enterprise = 2
    }

    /// <summary>
    /// XML template choice, with Off at zero.
    /// </summary>
    public enum XMLTemplatesEnum : int
    {
        [LocalDescription("Off")]
        Off=0,

        [LocalDescription("EDGARFinal")]
        EDGARFinal = 1,

        [LocalDescription("SigsAndSchedules")]
        SigsAndSchedules = 2

    }
}
