/*
 * Works out what is still owed to the supplier on a disbursement, split into an ex-tax part and a
 * tax part returned through two out parameters. If the disbursement's set is paid, the full stored
 * amounts come back. Otherwise the outstanding Balance is turned into an ex-tax value. Tax comes
 * from the stored Tax as a ratio where one exists, or else from the caller's delegates, which take
 * a tax code and an amount.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.Accounting.Library.Extensions
{
    public static class DisbursementExtensions
    {
        public static void GetSupplierBalance(this Disbursement disbursement, Func<long, decimal, decimal> taxFn, Func<long, decimal, decimal> taxComponentFn, out decimal balanceExTax, out decimal balanceTax)
        {
            // A paid set returns the whole Amount and stored Tax, with a null Tax taken as 0, and
            // skips the balance logic.
            if (disbursement.DisbursementSet != null && disbursement.DisbursementSet.PaymentStatus == (short)DisbursementPaymentStatus.Paid)
            {
                balanceExTax = disbursement.Amount;
                balanceTax = disbursement.Tax ?? 0;
                return;
            }

            if (disbursement.BillingStatus == DisbursementBillingStatus.CNAdjusted)
            {
                // For credit-note-adjusted items only the negated Balance is used, and Amount is
                // ignored.
                var valueExTax = -(disbursement.Balance ?? 0);
                // The tax share is Tax/(Amount+Tax) times the balance, rounded to 2 places away
                // from zero. It is 0 when not posting inc tax or when the gross is zero, and
                // taxComponentFn is used when no Tax is stored.
                var taxValue = disbursement.IsPostingIncTax
                    ? disbursement.Tax.HasValue
                        ? disbursement.Tax.HasValue && (disbursement.Amount + disbursement.Tax ?? 0) != 0
                            ? Math.Round((disbursement.Tax ?? 0) / (disbursement.Amount + disbursement.Tax ?? 0) * -(disbursement.Balance ?? 0), 2, MidpointRounding.AwayFromZero)
                            : 0
                        : taxComponentFn(disbursement.BillingTaxCode, -(disbursement.Balance ?? 0))
                    : 0;
                balanceExTax = valueExTax - taxValue;
            }
            else
            {
                // Example: with Amount 100, Tax 10, Balance 55 and posting inc tax, this gives 45,
                // the tax share is round(10/110*55) = 5.00, and balanceExTax is 50.
                var valueExTax = disbursement.Amount - (disbursement.Balance ?? 0);
                var taxValue = disbursement.IsPostingIncTax
                    ? disbursement.Tax.HasValue
                        ? disbursement.Tax.HasValue && (disbursement.Amount + disbursement.Tax ?? 0) != 0
                            ? Math.Round((disbursement.Tax ?? 0) / (disbursement.Amount + disbursement.Tax ?? 0) * (disbursement.Balance ?? 0), 2, MidpointRounding.AwayFromZero)
                            : 0
                        : taxComponentFn(disbursement.BillingTaxCode, (disbursement.Balance ?? 0))
                    : 0;
                balanceExTax = valueExTax + taxValue;
            }

            // Applies the stored rate Tax/Amount to balanceExTax, so the example gives 10/100*50 =
            // 5.00. This is 0 if Amount is zero, and falls back to taxFn with TaxCode when Tax is
            // null.
            balanceTax = disbursement.Tax.HasValue
                            ? disbursement.Tax.HasValue && disbursement.Amount != 0
                                ? Math.Round(((disbursement.Tax ?? 0) / disbursement.Amount) * balanceExTax, 2, MidpointRounding.AwayFromZero)
                                : 0
                            : taxFn(disbursement.TaxCode, balanceExTax);
        }
    }
}
