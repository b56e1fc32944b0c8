/*
 * Names the kinds of summary amount a matter can report: fees, cost recovery, disbursements,
 * office, trust and debtor balances, cleared amounts and trust interest, with billed and unbilled
 * pairs where both exist.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// No member has an explicit value, so each takes its position counting from zero; inserting or
    /// reordering members renumbers every later one wherever the integer is stored.
    /// </summary>
    public enum SummaryAmountType
    {
        CreditNotes,
        CreditFunds,

        BilledFees,
        CreditedFees,
        UnbilledFees,

        BilledCostRecovery,
        UnbilledCostRecovery,

        BilledDisbursement,
        UnbilledDisbursementTotal,
        UnbilledDisbursementBalance,

        BilledAnticipatedDisbursement,
        UnbilledAnticipatedDisbursement,

        BilledLiableDisbursement,
        BilledNonLiableDisbursement,
        UnbilledLiableDisbursement,
        UnbilledNonLiableDisbursement,

        DiscountsGiven,
        OfficeBalance,
        TrustBalance,
        ControlledMoniesBalance,
        DebtorBalance,

        ClearedOfficeBalance,
        ClearedCreditFunds,
        ClearedTrustBalance,
        ProtectedTrustAmount,
        RetainedAmount,

        TrustDepositRequested,
        TrustInterestPayable,

        TrustInterestAccrued,
        TrustInterestPaid,

        TotalBilled,
        CombinedBalance,
        ConstructiveTrust,
        // 107's office payment adds it to the matter's trust total for the funds it may pay out
        LodgementTotal
    }
}
