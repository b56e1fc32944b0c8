/*
 * Currency choice. USD is zero, so it is the default value.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum HWCurrencyEnum : int
    {
        USD = 0,
        Aud = 1
    }
}
