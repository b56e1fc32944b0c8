using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.Accounting.Library.Expressions
{
    /// <summary>
    /// Provides a set of static expressions and methods for use within the Accounting module
    /// </summary>
    public static class AccountingExpressions
    {
        #region Tax Calculation expressions

        /// <summary>
        /// Build a Func, given a set of tax-related Definitionss, for calculating a given tax amount from a non-tax
        /// total.  The func has two parameters: the tax-code definition ID, and the total amount.
        /// </summary>
        public static Func<long, decimal, decimal> Tax(IList<TaxCodeDefinition> definitions)
        {
            // Defaults to amounts rounded to cents.
            return Tax(definitions, false);
        }

        /// <summary>
        /// Build a Func, given a set of tax-related Definitionss, for calculating a given tax amount from a non-tax
        /// total.  The func has two parameters: the tax-code definition ID, and the total amount.
        /// </summary>        
        public static Func<long, decimal, decimal> Tax(IList<TaxCodeDefinition> definitions, bool precise)
        {
            return (long taxCodeId, decimal value) =>
            {
                // The dictionary is rebuilt on every call of the returned func, so changes to the
                // list after building are seen. ToDictionary throws when two definitions share an
                // ID.
                var defnDictionary = definitions.ToDictionary(df => df.TaxCodeDefinitionID);
                // An unknown tax code gives zero rather than an error. The per-definition
                // expression is also rebuilt and compiled on each call.
                return defnDictionary.ContainsKey(taxCodeId) ? Tax(defnDictionary[taxCodeId], precise).Invoke(value) : decimal.Zero;
            };
        }

        /// <summary>
        /// Build a Func, given a set of tax-related Definitionss, for calculating a given tax component from a post-tax total.  
        /// The func has two parameters: the tax-code definition ID, and the total amount.
        /// </summary>
        public static Func<long, decimal, decimal> TaxComponent(IList<TaxCodeDefinition> definitions)
        {
            // Defaults to amounts rounded to cents.
            return TaxComponent(definitions, false);
        }

        /// <summary>
        /// Build a Func, given a set of tax-related Definitionss, for calculating a given tax component from a post-tax total.  
        /// The func has two parameters: the tax-code definition ID, and the total amount.
        /// </summary>
        public static Func<long, decimal, decimal> TaxComponent(IList<TaxCodeDefinition> definitions, bool precise)
        {
            return (long taxCodeId, decimal value) =>
            {
                // Rebuilt on every call, as in Tax. Duplicate definition IDs throw here.
                var defnDictionary = definitions.ToDictionary(df => df.TaxCodeDefinitionID);
                // An unknown tax code gives a zero tax component.
                return defnDictionary.ContainsKey(taxCodeId) ? TaxComponent(defnDictionary[taxCodeId], precise).Invoke(value) : decimal.Zero;
            };
        }

        /// <summary>
        /// Build an expression tree, given a single set of tax-related Definitions, for calculating a given tax amount from
        /// non-tax total.
        /// </summary>
        /// <param name="definition">the tax-related Definitions from which to build the expression</param>
        public static Expression<Func<decimal, decimal>> Tax(TaxCodeDefinition definition)
        {
            return Tax(definition, false);
        }

        /// <summary>
        /// Build an expression tree, given a single set of tax-related Definitions, for calculating a given tax amount from
        /// non-tax total.
        /// </summary>
        /// <param name="definition">the tax-related Definitions from which to build the expression</param>
        public static Expression<Func<decimal, decimal>> Tax(TaxCodeDefinition definition, bool precise)
        {
            // A configured formula replaces the fixed rate completely and is parsed as written, so
            // precise has no effect on it. Only the rate path rounds: 10.005 at rate 0.2 gives
            // 2.001, which rounds to 2.00. Rounding is to two places with midpoints away from
            // zero, so 0.125 becomes 0.13 rather than banker's 0.12.
            return string.IsNullOrEmpty(definition.Expression) ?
                (amount => precise
                    ? amount * definition.TaxRate
                    : decimal.Round(amount * definition.TaxRate, 2, MidpointRounding.AwayFromZero)) :
                DynamicExpressionParser.ParseLambda<decimal, decimal>(ParsingConfig.Default, false, definition.Expression);
        }

        /// <summary>
        /// Build an expression tree, given a single set of tax-related Definitions, for calculating a given tax component from
        /// post-tax total.
        /// </summary>
        /// <param name="definition">the tax-related Definitions from which to build the expression</param>
        public static Expression<Func<decimal, decimal>> TaxComponent(TaxCodeDefinition definition)
        {
            return TaxComponent(definition, false);
        }

        /// <summary>
        /// Build an expression tree, given a single set of tax-related Definitions, for calculating a given tax component from
        /// post-tax total.
        /// </summary>
        /// <param name="definition">the tax-related Definitions from which to build the expression</param>
        public static Expression<Func<decimal, decimal>> TaxComponent(TaxCodeDefinition definition, bool precise)
        {
            // This extracts the tax already inside a gross amount as gross * r / (1 + r). For
            // example, 120 at rate 0.2 gives 24. The inverse formula is used as written, and
            // precise skips only the rate-path rounding.
            return string.IsNullOrEmpty(definition.InverseExpression) ?
            (amount => precise
                ? amount * definition.TaxRate / (1m + definition.TaxRate)
                : decimal.Round(amount * definition.TaxRate / (1m + definition.TaxRate), 2, MidpointRounding.AwayFromZero)) :
            DynamicExpressionParser.ParseLambda<decimal, decimal>(ParsingConfig.Default, false, definition.InverseExpression);
        }
        #endregion

        /// <summary>
        /// Calculate the balance of a disbursement set
        /// </summary>
        public static Expression<Func<DisbursementSet, decimal>> DisbursementSetBalance()
        {
            // Only entries on ledgers of type 3 count. Credits add and debits subtract. The cast
            // to decimal? lets an empty set sum to null, which becomes 0 rather than failing when
            // the expression is run as a query.
            return ds => ds.LedgerEntries
                .Where(le => le.Ledger.LedgerType == (short)LedgerType.Supplier)
                .Sum(le => (decimal?)((le.IsDebit ? -1 : 1) * le.Amount)) ?? 0;
        }

        /// <summary>
        /// Return an expression tree which when evaluated against a ledger, will return the total credits
        /// </summary>
        /// <param name="creditFunds">true for funds (cash or receipts), false for VAT</param>
        public static Expression<Func<Ledger, decimal>> MatterOfficeCredits(bool creditFunds)
        {
            // Entry type 2 counts for funds and entry type 16 for VAT. The same signed, null-safe
            // sum is used so an empty ledger gives 0.
            return ld => ld.LedgerEntries
                .Where(le => creditFunds ? le.EntryType == (short)LedgerEntryType.CreditFunds : le.EntryType == (short)LedgerEntryType.CreditNote)
                .Sum(le => (decimal?)((le.IsDebit ? -1 : 1) * le.Amount)) ?? 0;
        }

        /// <summary>
        /// Create an expression that will return true if a given rate set ID matches the selected rate set.  Where no
        /// rate set, or the default rate set, is selected, only a missing or default rate set ID matches, and only
        /// when a non-default rate set is not required.
        /// </summary>
        /// <param name="selectedRateSetId">the selected rate set ID in the system</param>
        /// <param name="defaultRateSetId">the default rate set ID in the system</param>
        /// <param name="mustBeNonDefault">whether a missing or default rate set ID must be rejected when no rate set,
        /// or the default rate set, is selected</param>
        /// <returns>an expression tree that can be evaluated against a rate set ID</returns>
        public static Expression<Func<long?, bool>> IsInRateSet(long? selectedRateSetId, long defaultRateSetId, bool mustBeNonDefault)
        {
            // Without a selection or with the default selected, only a null or default ID matches,
            // and nothing matches when mustBeNonDefault is set. Otherwise only an exact match with
            // the selected ID counts, so null never matches then.
            return rs => !selectedRateSetId.HasValue || (selectedRateSetId == defaultRateSetId) ? (!mustBeNonDefault && (rs == null || rs == defaultRateSetId)) : (rs == selectedRateSetId);
        }

        /// <summary>
        /// Scores each of the criteria's rate definitions that applies to them by how specific it is; higher is more
        /// specific. A definition applies when every matter, client, employee, task type, billing grade, job title and
        /// matter category it names is the criteria's, and its effective period holds the criteria's time. A named
        /// matter outranks a client, then an employee, the matter's and the client's rate sets, a task type, a billing
        /// grade, a job title and a matter category, each outranking all below it together; with
        /// PrioritiseTaskTypeRates a matching task type outranks them all.
        /// </summary>
        public static IDictionary<RateDefinition, int> LookUpRateDefinition(BillingRateExpressionCriteria criteria)
        {
            var result = new Dictionary<RateDefinition, int>();
            foreach (RateDefinition rd in criteria.RateDefinitions ?? new List<RateDefinition>())
            {
                if (!Names(rd.MatterID, criteria.MatterID) || !Names(rd.ClientID, criteria.ClientID) || !Names(rd.EmployeeID, criteria.EmployeeID)
                    || !Names(rd.TaskTypeID, criteria.TaskTypeID) || !Names(rd.BillingGradeID, criteria.BillingGradeID)
                    || !(string.IsNullOrEmpty(rd.JobTitle) || rd.JobTitle == criteria.JobTitle)
                    || !(string.IsNullOrEmpty(rd.MatterCategory) || rd.MatterCategory == criteria.MatterCategory)
                    || (criteria.Time.HasValue && ((rd.EffectiveFrom.HasValue && rd.EffectiveFrom.Value.Date > criteria.Time.Value.Date)
                                                   || (rd.EffectiveTo.HasValue && rd.EffectiveTo.Value.Date < criteria.Time.Value.Date))))
                    continue;

                int score = 0;
                if (rd.TaskTypeID.HasValue && criteria.PrioritiseTaskTypeRates) score += 1024;
                if (rd.MatterID.HasValue) score += 512;
                if (rd.ClientID.HasValue) score += 256;
                if (rd.EmployeeID.HasValue) score += 128;
                if (rd.RateSetID.HasValue && rd.RateSetID != criteria.DefaultRateSetID && rd.RateSetID == criteria.MatterRateSetID) score += 64;
                if (rd.RateSetID.HasValue && rd.RateSetID != criteria.DefaultRateSetID && rd.RateSetID == criteria.ClientRateSetID) score += 32;
                if (rd.TaskTypeID.HasValue) score += 16;
                if (rd.BillingGradeID.HasValue) score += 8;
                if (!string.IsNullOrEmpty(rd.JobTitle)) score += 4;
                if (!string.IsNullOrEmpty(rd.MatterCategory)) score += 2;
                result[rd] = score;
            }
            return result;
        }

        /// <summary>A definition's dimension applies when it names none, or the one asked for.</summary>
        private static bool Names(long? defined, long? asked)
        {
            return !defined.HasValue || defined == asked;
        }
    }
}
