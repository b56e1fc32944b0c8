/*
 * Groups the amount, trust cash account and division configuration that are used when printing a
 * trust deposit request.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class TrustDepositRequestData
    {
        public decimal Amount { get; set; }

        public Account TrustCashAccount { get; set; }

        public AccountingDivisionConfig DivisionConfig { get; set; }
    }
}
