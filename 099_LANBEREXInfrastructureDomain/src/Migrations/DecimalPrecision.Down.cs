/*
 * Rolls the schema back by queuing one Entity Framework AlterColumn per listed money, hour, rate
 * or property-value column, each redefining the column as decimal with precision 18 and scale 2.
 * The EF migrator calls Down when the database is taken back below this migration, and each queued
 * operation becomes an ALTER TABLE ... ALTER COLUMN statement, run in the order written. The only
 * thing that differs between the calls, apart from table and column names, is the first argument
 * to c.Decimal: false emits NOT NULL, while null leaves nullability unset so the column comes out
 * nullable. With scale 2, any stored value with more decimal places is rounded as it is converted,
 * so this step can lose precision.
 */
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace LANBEREX.Infrastructure.Domain.Migrations;

public sealed partial class DecimalPrecision : DbMigration, IMigrationMetadata
{
    /// <summary>
    /// The migrator invokes this only when downgrading. Each AlterColumn below only adds an
    /// operation to the migration's list, which the migrator later turns into SQL, so nothing
    /// reaches the database while this method itself runs.
    /// </summary>
    public override void Down()
    {
        // The nine Decimal arguments are, in order, nullable, precision, scale, default value,
        // default SQL, column name, store type, identity and extra arguments, and only the first
        // three are set. Precision 18 with scale 2 leaves 16 digits before the point, so the
        // largest value that fits is 9999999999999999.99. A stored value larger than that makes
        // SQL Server abort the ALTER with an arithmetic overflow.
        AlterColumn("dbo.MatterSummaryFact", "WIPBilledHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // Here the nullable argument is null rather than false, so no NOT NULL is generated and
        // the column still accepts NULLs after the rollback. The same holds for the three estimate
        // and requested amounts that follow.
        AlterColumn("dbo.MatterSummaryFact", "RetainedAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "TrustDepositRequested", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "EstimatedDisbursement", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "EstimatedFee", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        // From here to the end of this table, every column is passed false, so the generated
        // statement includes NOT NULL. If any existing row holds NULL in one of these columns, the
        // ALTER fails and the rollback stops at that column.
        AlterColumn("dbo.MatterSummaryFact", "ProtectedTrustAmount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "NonLiableDisbursementTaxBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "NonLiableDisbursementBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "NonLiableDisbursementTaxUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "NonLiableDisbursementUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "LiableDisbursementTaxBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "LiableDisbursementBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "LiableDisbursementTaxUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "LiableDisbursementUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "AnticipatedDisbursementTaxBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "AnticipatedDisbursementBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "AnticipatedDisbursementTaxUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "AnticipatedDisbursementUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DisbursementTaxBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DisbursementTaxUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DisbursementUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DiscountsGivenTax", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DiscountsGiven", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "CostRecoveryTaxBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "CostRecoveryBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "CostRecoveryTaxUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "CostRecoveryUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // Hour columns get the same scale of 2, so a fractional hour such as 0.1666 is stored as
        // 0.17 once converted. A sum over many rounded rows can then differ from the sum of the
        // unrounded values.
        AlterColumn("dbo.MatterSummaryFact", "FeesHoursUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "FeesTaxUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "FeesUnbilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // decimal(18,2) also holds negative values, down to -9999999999999999.99, so a negative
        // balance has the same overflow limit as a positive one.
        AlterColumn("dbo.MatterSummaryFact", "ControlledMoniesBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "ClearedTrustBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "TrustBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "ClearedOfficeCredit", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "ClearedOfficeBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "ClientCredit", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DebtorBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "OfficeBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "WIPWrittenDown", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "WIPWrittenUp", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "WIPBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "WrittenOffHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "NonChargeableValue", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "NonChargeableHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "WIPWrittenOff", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DisbursementWrittenOff", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DisbursementCollected", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "DisbursementBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "FeesWrittenOff", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "FeesCollected", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "FeesTaxBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterSummaryFact", "FeesBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // The FeeAnalysisFact columns follow, all passed false and so NOT NULL. Each table is
        // altered on its own, so a column name shared with MatterSummaryFact means only that both
        // get the same type here.
        AlterColumn("dbo.FeeAnalysisFact", "WIPBilledHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "WIPWrittenDown", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "WIPWrittenUp", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "WIPBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "WrittenOffHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "NonChargeableValue", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "NonChargeableHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "BillableValue", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "WIPWrittenOff", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "DisbursementWrittenOff", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "DisbursementCollected", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "DisbursementBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "DiscountGiven", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "FeesWrittenOff", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "FeesCollected", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "FeesBilled", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "ChargeableValue", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.FeeAnalysisFact", "ChargeableHours", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // The BPAYMapping expected amount is passed null for nullability, so rows with no expected
        // amount keep their NULL through the rollback.
        AlterColumn("dbo.BPAYMapping", "ExpectedAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.AgingAnalysisFact", "Debtors", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.AgingAnalysisFact", "Disbursement", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.AgingAnalysisFact", "WIP", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.JournalEntry", "Tax", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.JournalEntry", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // Both reconciliation balances are rounded separately to two places. Values that differed
        // only beyond the second decimal become equal after conversion: 100.004 and 99.996 both
        // become 100.00.
        AlterColumn("dbo.Reconciliation", "BookBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Reconciliation", "BankBalance", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.TransitEntry", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // Each of the five property-value tables has its DecimalValue column passed null for
        // nullability, so none of the five is forced to NOT NULL.
        AlterColumn("dbo.PropertyValue", "DecimalValue", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.MatterPropertyValue", "DecimalValue", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.EmployeePropertyValue", "DecimalValue", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.ClientPropertyValue", "DecimalValue", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.SupplierPropertyValue", "DecimalValue", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        // A tax rate at scale 2 keeps only two decimal places, so a stored 10.125 becomes 10.13
        // and 8.3333 becomes 8.33. Anything later computed from the rounded rate starts from that
        // value.
        AlterColumn("dbo.TaxCodeDefinition", "TaxRate", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.RateDefinition", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // All five WorkItemEntry columns are passed null for nullability, so none of them is
        // forced to NOT NULL.
        AlterColumn("dbo.WorkItemEntry", "AdjustedRate", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.WorkItemEntry", "AdjustedTotal", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.WorkItemEntry", "Total", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.WorkItemEntry", "Tax", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.WorkItemEntry", "Rate", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        // InvoiceItem mixes both cases. The four adjusted or original amounts stay nullable, while
        // UnitPrice, after them, is passed false and becomes NOT NULL.
        AlterColumn("dbo.InvoiceItem", "AdjustedOriginalTotal", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.InvoiceItem", "OriginalBillingAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.InvoiceItem", "AdjustedUnitPrice", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.InvoiceItem", "AdjustedTotal", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.InvoiceItem", "UnitPrice", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // TotalAmount is required, but RetainedAmount on the same table is passed null, so an
        // invoice row can keep a NULL retained amount after the rollback.
        AlterColumn("dbo.Invoice", "TotalAmount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Invoice", "RetainedAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Document", "Amount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        // The two daily target amounts stay nullable. DefaultRate is passed false, so every
        // employee row must hold a value in it for the ALTER to succeed.
        AlterColumn("dbo.Employee", "DailyNonChargeableTargetAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Employee", "DailyTargetAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Employee", "DefaultRate", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // Disbursement tax is nullable while its amount is not. Both DisbursementSet totals after
        // them are passed false, so a set row with a NULL total would stop the rollback.
        AlterColumn("dbo.Disbursement", "Tax", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Disbursement", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.DisbursementSet", "TotalTax", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.DisbursementSet", "TotalAmount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // The coin and note breakdowns stay nullable, but the payment Amount is passed false and
        // must be present in every row.
        AlterColumn("dbo.Payment", "CashCoins", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Payment", "CashNotes", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Payment", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // Transaction and LedgerEntry amounts are NOT NULL. EF quotes table names when generating
        // SQL Server statements, so the table named Transaction, a reserved word, still forms a
        // valid ALTER.
        AlterColumn("dbo.Transaction", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.LedgerEntry", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // All four AccountingMatter estimate and trust figures are passed null for nullability. In
        // MatterSummaryFact, by contrast, ProtectedTrustAmount was passed false.
        AlterColumn("dbo.AccountingMatter", "ProtectedTrustAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.AccountingMatter", "AnticipatedTrustDeposit", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.AccountingMatter", "DisbursementsEstimate", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.AccountingMatter", "FeesEstimate", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        // Cheque requisition tax and amount are both passed false, unlike Disbursement.Tax, which
        // is nullable.
        AlterColumn("dbo.ChequeRequisition", "Tax", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.ChequeRequisition", "Amount", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
        // InterestRate is cut to two decimals like TaxRate, so 4.375 becomes 4.38. All three
        // Account columns here are nullable.
        AlterColumn("dbo.Account", "InterestRate", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Account", "OriginalAmount", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        AlterColumn("dbo.Account", "LastReconciledBalance", c => c.Decimal(null, 18, 2, null, null, null, null, false, null), null);
        // The budget value is the last column altered and is passed false, so a NULL in any budget
        // row stops the rollback at this final step.
        AlterColumn("dbo.AccountBudget", "Value", c => c.Decimal(false, 18, 2, null, null, null, null, false, null), null);
    }
}
