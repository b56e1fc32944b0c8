/*
 * Payment plan choice, with FullPayment at zero. The LocalDescription keys differ from the member
 * names.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum PaymentPlanEnum : int
        {
            [LocalDescription("DefaultAccountID")]
            FullPayment = 0,

            [LocalDescription("PremiumAccountID")]
            PartialEscrow = 1,
        }
}
