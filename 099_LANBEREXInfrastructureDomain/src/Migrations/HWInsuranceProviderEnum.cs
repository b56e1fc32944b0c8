/*
 * Provider choice. None is -1, so the enum's default, zero, is FCT.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum HWInsuranceProviderEnum : int
    {
        None = -1,
        FCT = 0,
        CTA = 1,
        ATIC = 2,
        TitleSource = 3,
    }
}
