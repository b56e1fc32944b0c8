/*
 * Land title office choices numbered 1 to 8, each with a LocalDescription key. No member is zero,
 * so the enum's default value matches none of them.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum LandTitleOfficeEnum : int
    {
        [LocalDescription("Victoria")]
        Victoria = 1,
        [LocalDescription("Vancouver")]
        Vancouver = 2,
        [LocalDescription("NewWestminster")]
        NewWestminster = 3,
        [LocalDescription("Nelson")]
        Nelson = 4,
        [LocalDescription("Kamloops")]
        Kamloops = 5,
        [LocalDescription("Prince George")]
        PrinceGeorge = 6,
        [LocalDescription("Cranbrook")]
        Cranbrook = 7,
        [LocalDescription("Surrey")]
        Surrey = 8
    }
}
