/*
 * Two-way choice whose only active value is SecureMailMessage.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum MailMessageEnum : int
    {
        Off = 0,
        SecureMailMessage = 1,
    }
}
