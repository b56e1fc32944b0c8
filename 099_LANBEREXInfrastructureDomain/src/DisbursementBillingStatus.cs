namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Disbursement.BillingStatus values beyond those of BillingStatusType (which end at Drafted,
    /// 4): a disbursement whose billed amount a credit note has adjusted.
    /// </summary>
    public static class DisbursementBillingStatus
    {
        public const short CNAdjusted = 5;
    }
}
