/*
 * Mail delivery method. SMTP is zero, so it is the default.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum MailMethodEnum : int
    {
        SMTP = 0,
        Private = 1,
    }
}
