/*
 * Defines the aged debtors report contract: the criteria a caller sends, the report header data
 * sent back, and one row per outstanding invoice. The only logic is in the row's AgingPeriodTotals
 * setter, which copies a variable-length list of per-period amounts into five fixed properties so
 * that a report layout can bind to named columns. The list and the five properties are each
 * serialized on their own.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
    [DataContract]
    public class AgedDebtorsReportCriteria
    {
        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        [DataMember]
        public long? ActingPersonID { get; set; }

        [DataMember]
        public long? AssistingPersonID { get; set; }

        [DataMember]
        public long? FeeEarnerID { get; set; }

        [DataMember]
        public long? ClientPartnerID { get; set; }

        [DataMember]
        public bool ShowFeesOnly { get; set; }

        [DataMember]
        public bool ShowActingPersonSummary { get; set; }

        [DataMember]
        public bool ShowListing { get; set; }

        [DataMember]
        public DateTime? DebtorsAsAt { get; set; }

        /// <summary>
        /// Each Range marks one aging bucket, and its nullable DateTime ends allow open-ended
        /// buckets. The order of this list lines up with the row's AgingPeriodTotals.
        /// </summary>
        [DataMember]
        public IList<Range<DateTime?>> AgeRanges { get; set; }

        [DataMember]
        public string DebtorsStatus { get; set; }

        [DataMember]
        public string Department { get; set; }

        [DataMember]
        public int? MinAgeInDays { get; set; }

        [DataMember]
        public int? MinClientDebtInDays { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        /// <summary>
        /// The criteria take label ids as an array, while each row reports its label ids as one
        /// string.
        /// </summary>
        [DataMember]
        public long[] ClientLabelIDs { get; set; }

        /// <summary>
        /// A flag passed to the service; this contract does not define what recalculation involves.
        /// </summary>
        [DataMember]
        public bool Recalculate { get; set; }

        [DataMember]
        public long[] IncludedMatterLabelIds { get; set; }

        /// <summary>
        /// Says how the included matter labels combine; the excluded pair below works the same way.
        /// </summary>
        [DataMember]
        public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

        [DataMember]
        public long[] ExcludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
    }

    [DataContract]
    public class AgedDebtorsReportData
    {
        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public IList<Range<DateTime?>> AgeRanges { get; set; }

        [DataMember]
        public DateTime? DebtorsAsAt { get; set; }

        [DataMember]
        public string DebtorStatus { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public string AssistingPerson { get; set; }

        [DataMember]
        public string FeeEarner { get; set; }

        [DataMember]
        public string ClientPartner { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public bool ShowFeesOnly { get; set; }

        [DataMember]
        public bool ShowActingPersonSummary { get; set; }

        [DataMember]
        public string DepartmentName { get; set; }

        [DataMember]
        public string LabelNames { get; set; }

        [DataMember]
        public int? MinAgedInDays { get; set; }

        [DataMember]
        public int? ClientWithMinAgedInDays { get; set; }

        /// <summary>
        /// One entry per invoice row; it can be null when nothing was set.
        /// </summary>
        [DataMember]
        public AgedDebtorsReportDataRow[] Rows { get; set; }

        [DataMember]
        public string MatterLabelNames { get; set; }
    }

    [DataContract]
    public class AgedDebtorsReportDataRow
    {
        [DataMember]
        public long InvoiceID { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public DateTime InvoiceDate { get; set; }

        [DataMember]
        public string InvoiceNote { get; set; }

        [DataMember]
        public long ClientID { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string ClientComment { get; set; }

        /// <summary>
        /// Ids here are packed into a string, unlike the criteria's long array.
        /// </summary>
        [DataMember]
        public string ClientLabelIDs { get; set; }

        [DataMember]
        public string ClientLabelNames { get; set; }

        [DataMember]
        public string PrimaryContact { get; set; }

        [DataMember]
        public string ClientBillingContact { get; set; }

        [DataMember]
        public long DivisionID { get; set; }

        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterBillingContact { get; set; }

        [DataMember]
        public DateTime? MatterLastReceiptOn { get; set; }

        [DataMember]
        public DateTime? MatterLastWorkItemEntryOn { get; set; }

        /// <summary>
        /// Trust balances and unbilled amounts are non-nullable decimals, so a missing value shows
        /// as 0.
        /// </summary>
        [DataMember]
        public decimal TrustBalance { get; set; }

        [DataMember]
        public decimal UnclearedTrustBalance { get; set; }

        [DataMember]
        public decimal UnbilledFees { get; set; }

        [DataMember]
        public decimal UnbilledDisbursements { get; set; }

        [DataMember]
        public string MatterDetails { get; set; }

        [DataMember]
        public string MatterComment { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public long ActingPersonID { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public string AssistingPerson { get; set; }

        [DataMember]
        public string ActingPersonDepartment { get; set; }

        [DataMember]
        public decimal TotalCredits { get; set; }

        /// <summary>
        /// AgingPeriod0Total through AgingPeriod4Total are normally filled by the AgingPeriodTotals
        /// setter but remain separate data members. A direct write to one of them is not mirrored
        /// back into the list.
        /// </summary>
        [DataMember]
        public decimal AgingPeriod0Total { get; set; }

        [DataMember]
        public decimal AgingPeriod1Total { get; set; }

        [DataMember]
        public decimal AgingPeriod2Total { get; set; }

        [DataMember]
        public decimal AgingPeriod3Total { get; set; }

        [DataMember]
        public decimal AgingPeriod4Total { get; set; }

        /// <summary>
        /// DataContractSerializer reads and writes this field directly. Deserializing therefore
        /// does not run the setter below, and the five period totals are restored from their own
        /// members instead.
        /// </summary>
        [DataMember(Name = "AgingPeriodTotals")]
        private IList<decimal> _agingPeriodTotals;
        public IList<decimal> AgingPeriodTotals
        {
            get
            {
                return _agingPeriodTotals;
            }
            set
            {
                // A non-null list is spread out by position. With [100, 200, 300, 400, 50, 25],
                // periods 0 to 3 get 100, 200, 300 and 400, and period 4 gets 50 + 25 = 75.
                if (value != null)
                {
                    // With a shorter list, only the positions it covers are written. For [10, 20],
                    // periods 0 and 1 become 10 and 20, and periods 2 to 4 keep whatever they held
                    // before.
                    if (value.Count >= 1) AgingPeriod0Total = value[0];
                    if (value.Count >= 2) AgingPeriod1Total = value[1];
                    if (value.Count >= 3) AgingPeriod2Total = value[2];
                    if (value.Count >= 4) AgingPeriod3Total = value[3];
                    // Every bucket from position 4 onwards is folded into the last fixed column,
                    // so no amount is lost when more than five ranges are used.
                    if (value.Count >= 5) AgingPeriod4Total = value.Skip(4).Sum(v => v);
                }
                else
                {
                    // Null clears all five totals to zero.
                    AgingPeriod4Total = AgingPeriod3Total = AgingPeriod2Total = AgingPeriod1Total = AgingPeriod0Total = 0;
                }

                // The list is stored as given, not copied, so the getter returns the caller's own
                // instance.
                _agingPeriodTotals = value;
            }
        }

        [DataMember]
        public string DebtorStatus { get; set; }

        [DataMember]
        public string MatterLabelIDs { get; set; }
    }
}
