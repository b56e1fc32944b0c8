/*
 * On/off switch, stored as 0 for Off and 1 for On.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum SkipApplicantCertifyStatements : int
    {
        Off = 0,
        On = 1,
    }
}
