/*
 * Reshapes a flat list of fee-earner WIP, billing and collection rows into one row per fee earner
 * per month for this report. The nested data class drops source rows that carry no hours, value,
 * billed or collected fees. It groups the rest by fee earner ID and month period and takes each
 * per-person field as the maximum across the group. Rows with a nonzero MatterID become that row's
 * Matters. The criteria properties read through to the wrapped source object, and GroupBy also
 * writes back to it, so both views share that one instance.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Library;
using LANBEREX.Accounting.Interface.DataTypes;
using DevExpress.XtraReports.UI;
using System;


namespace SelbeRa.SmartClient.Accounting.Report.Reports {
    public partial class FeeEarnerCollectionReport : XtraReport {

        /// <summary>
        /// Wraps the source report data: it exposes the source's criteria unchanged and replaces
        /// its rows with per-person, per-month summaries.
        /// </summary>
        public class FeeEarnerCollectionReportData {
            private FeeEarnerWIPBillingCollectionReportData feeEarnerWIPBillingCollectionReportData;

            /// <summary>
            /// Rows is built once here, so later changes to the source rows do not show up. A null
            /// source throws when its Rows are read. Example: two March rows for fee earner 5, with
            /// MatterIDs 0 and 12, give one summary row whose Matters holds only the row with
            /// MatterID 12. Max on a nullable decimal skips nulls and is null only when every row
            /// in the group is null. Department is trimmed before comparing, so values that differ
            /// only in surrounding spaces count as equal.
            /// </summary>
            public FeeEarnerCollectionReportData(FeeEarnerWIPBillingCollectionReportData feeEarnerWIPBillingCollectionReportData) {
                this.feeEarnerWIPBillingCollectionReportData = feeEarnerWIPBillingCollectionReportData;
                
                //GroupMatters by person and month
                Rows = feeEarnerWIPBillingCollectionReportData.Rows.Where(row =>
                       row.NonChargeableHours != 0 || row.ChargeableHours != 0 || row.ChargeableValue != 0 ||
                       row.BilledFees != 0 || row.CollectedFees != 0).GroupBy(
                            row => new {
                                row.FeeEarnerID,
                                Period = row.MonthPeriod
                            }).Select(gp => new FeeEarnerCollectionReportDataRow() {
                                       FeeEarnerID = gp.Key.FeeEarnerID,
                                       FeeEarnerNumber = gp.Max(j => j.FeeEarnerNumber),
                                       FeeEarnerName =  gp.Max(j => j.FeeEarnerName),
                                       FeeEarnerDepartment = gp.Max(j => j.FeeEarnerDepartment?.Trim()),
                                       MonthPeriod = gp.Key.Period,
                                       FeeEarnerAdjustedBillingTarget = gp.Max(j => j.FeeEarnerAdjustedBillingTarget),
                                       FeeEarnerAdjustedChargeableTarget = gp.Max(j => j.FeeEarnerAdjustedChargeableTarget),
                                       FeeEarnerAdjustedChargeableHoursTarget = gp.Max(j => j.FeeEarnerAdjustedChargeableHoursTarget),
                                       FeeEarnerAdjustedCollectionTarget = gp.Max(j => j.FeeEarnerAdjustedCollectionTarget),
                                       FeeEarnerAdjustedNonChargeableTarget = gp.Max(j => j.FeeEarnerAdjustedNonChargeableTarget),
                                       FeeEarnerBillingTarget = gp.Max(j => j.FeeEarnerBillingTarget),
                                       FeeEarnerChargeableTarget = gp.Max(j => j.FeeEarnerChargeableTarget),
                                       FeeEarnerChargeableHoursTarget = gp.Max(j => j.FeeEarnerChargeableHoursTarget),
                                       FeeEarnerCollectionTarget = gp.Max(j => j.FeeEarnerCollectionTarget),
                                       FeeEarnerNonChargeableTarget = gp.Max(j => j.FeeEarnerNonChargeableTarget),
                                       NumOfWorkDays = gp.Max(j => j.NumOfWorkDays),
                                       LeaveDays = gp.Max(j => j.LeaveDays) ?? 0,
                                       Matters = gp.Where(b => b.MatterID != 0).ToList()
                                   }).ToList();
            }

            public string CriteriaFeeEarner {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaFeeEarner;
                }
            }

            public string CriteriaActingPerson {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaActingPerson;
                }
            }

            public string CriteriaResponsiblePerson {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaResponsiblePerson;
                }
            }

            public string CriteriaClientPartner {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaClientPartner;
                }
            }

            public string CriteriaClientName {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaClientName;
                }
            }

            public string CriteriaDivisionName {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaDivisionName;
                }
            }

            public string CriteriaIntroducer {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaIntroducer;
                }
            }

            public string CriteriaDepartment {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaDepartment;
                }
            }

            /// <summary>
            /// Unlike the other criteria, this can be set, and setting it changes the wrapped
            /// source object as well.
            /// </summary>
            public string GroupBy {
                get {
                    return feeEarnerWIPBillingCollectionReportData.GroupBy;
                }

                set {
                    feeEarnerWIPBillingCollectionReportData.GroupBy = value;
                }
            }
            

            public DateTime? CriteriaPeriodStart {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaPeriodStart;
                }
            }

            public DateTime? CriteriaPeriodEnd {
                get {
                    return feeEarnerWIPBillingCollectionReportData.CriteriaPeriodEnd;
                }
            }

            /// <summary>
            /// Nothing in this class assigns these two counts, so both stay 0 until a caller sets
            /// them.
            /// </summary>
            public int WorkdaysCompleted { get; set; }
            public int WorkdaysThisMonth { get; set; }

            /// <summary>
            /// Filled by the constructor but settable, so a caller can replace the summary list.
            /// </summary>
            public List<FeeEarnerCollectionReportDataRow> Rows { get; set; }

        }

    }

    /// <summary>
    /// One fee earner's figures for one month, with the underlying matter rows kept for drill-down.
    /// </summary>
    public class FeeEarnerCollectionReportDataRow
    {
        /// <summary>
        /// Starts Matters as an empty list, so a row built without the grouping step never has a
        /// null Matters.
        /// </summary>
        public FeeEarnerCollectionReportDataRow()
        {
            Matters = new List<FeeEarnerWIPBillingCollectionReportDataRow>();
        }

        public List<FeeEarnerWIPBillingCollectionReportDataRow> Matters { get; set; }
        public long FeeEarnerID { get; set; }
        public string FeeEarnerNumber { get; set; }
        public string FeeEarnerName { get; set; }
        public string FeeEarnerDepartment { get; set; }
        /// <summary>
        /// Part of the grouping key, together with FeeEarnerID; source rows with a null month for
        /// the same person fall into one shared group.
        /// </summary>
        public DateTime? MonthPeriod { get; set; }
        public decimal? FeeEarnerAdjustedBillingTarget { get; set; }
        public decimal? FeeEarnerAdjustedChargeableTarget { get; set; }
        public decimal? FeeEarnerAdjustedChargeableHoursTarget { get; set; }
        public decimal? FeeEarnerAdjustedCollectionTarget { get; set; }
        public decimal? FeeEarnerAdjustedNonChargeableTarget { get; set; }
        public decimal? FeeEarnerBillingTarget { get; set; }
        public decimal? FeeEarnerChargeableTarget { get; set; }
        public decimal? FeeEarnerChargeableHoursTarget { get; set; }
        public decimal? FeeEarnerCollectionTarget { get; set; }
        public decimal? FeeEarnerNonChargeableTarget { get; set; }
        public int NumOfWorkDays { get; set; }
        /// <summary>
        /// 0 when every source row in the group had no leave value, because the constructor maps a
        /// null maximum to 0.
        /// </summary>
        public double LeaveDays { get; set; }
        
    }
}
