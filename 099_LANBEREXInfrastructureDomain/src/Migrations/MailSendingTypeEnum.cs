/*
 * Mail sending grouping. ByClient is zero, so it is the default.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum MailSendingTypeEnum : int
    {
        ByClient = 0,
        ByCountry = 1,
    }
}
