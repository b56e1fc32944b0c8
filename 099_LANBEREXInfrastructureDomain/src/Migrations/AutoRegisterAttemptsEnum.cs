/*
 * Auto-registration choices stored as integers 0 to 5, each with a lowercase LocalDescription key.
 * RegisterDeedAndMortgage is its own value, 3, because the enum has no Flags attribute.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum AutoRegisterAttemptsEnum : int
    {
        [LocalDescription("Off")]
        Off = 0,

        [LocalDescription("deed")]
        RegisterDeed = 1,

        [LocalDescription("mortgage")]
        RegisterMortgage = 2,

        [LocalDescription("deedandmortgage")]
        RegisterDeedAndMortgage = 3,

        [LocalDescription("firstnationsreport")]
        RegisterFirstNationsReport = 4,

        [LocalDescription("dispositioncertificate")]
        RegisterDispositionCertificate = 5,
    }
}
