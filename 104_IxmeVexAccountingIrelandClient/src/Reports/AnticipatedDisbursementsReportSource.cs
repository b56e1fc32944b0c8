/*
 * Flattens disbursement report data into a bindable list of rows, one row for each disbursement
 * item. The header fields are copied straight from the report data. Each row also takes
 * matter-level values (trust balance and category) from the matter summary data, matched by matter
 * number. The row class is a plain property bag with one flat record per item.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class UIAnticipatedDisbursementsReportData
    {
        public BindingList<UIAnticipatedDisbursementsReportDataRow> Rows { get; set; }
        public string ActingPerson { get; set; }
        public string BillingStatuses { get; set; }
        public string CategoryAccounts { get; set; }
        public string ClientName { get; set; }
        public DateTime? PeriodStart { get; set; }
        public DateTime? PeriodEnd { get; set; }

        public UIAnticipatedDisbursementsReportData(DisbursementsReportData reportData, MattersSummaryReportData matterSummaryData)
        {            
            ActingPerson = reportData.ActingPerson;
            BillingStatuses = reportData.BillingStatuses;
            CategoryAccounts = reportData.CategoryAccounts;
            ClientName = reportData.ClientName;
            PeriodStart = reportData.PeriodStart;
            PeriodEnd = reportData.PeriodEnd;
            
            // The constructor always creates this list, so it is empty rather than null when there
            // are no purchases.
            Rows = new BindingList<UIAnticipatedDisbursementsReportDataRow>();
            
            // Every item of every purchase becomes its own row; a purchase with no items adds
            // nothing.
            foreach (DisbursementData pu in reportData.Purchases)
            {                
                foreach (DisbursementItemData disb in pu.Items)
                {
                   
                    // ClientBalance adds up the TrustBalance entries of every matter summary whose
                    // number matches, using 0 when a summary has none. For example, two matching
                    // summaries with trust balances 100 and 50 give 150, and no match gives 0.
                    // MatterCategory takes the first match, or null if there is none. ClientNumber
                    // is always empty.
                    Rows.Add(new UIAnticipatedDisbursementsReportDataRow
                    {
                        BillingStatus = disb.BillingStatus.ToString(),                       
                        
                        ClientBalance = matterSummaryData.Matters.Where
                            (mt => mt.Matter.MatterNumber == disb.MatterNumber).Select
                            (x => x.SummaryAmounts.Where(sa => sa.Key == SummaryAmountType.TrustBalance).
                                Select(sa => sa.Value.Value).
                                DefaultIfEmpty(decimal.Zero).
                                Sum()).Sum(),

                        ClientName = disb.ClientName,
                        ClientNumber = string.Empty,
                        DisbursementAmount = disb.Amount,
                        DisbursementDate = disb.EntryDate,
                        DisbursementDescription = disb.Description,
                        DisbursementReference = disb.ReferenceNumber,
                        FeeEarner = disb.ActingPerson,
                        MatterNumber = disb.MatterNumber,
                        MatterName = disb.MatterTitle,
                        MatterCategory = matterSummaryData.Matters.Where(mt => mt.Matter.MatterNumber == disb.MatterNumber).Select(x => x.Matter.MatterCategory).FirstOrDefault()
                    });                    
                }
            }             
        }
    }

    /// <summary>
    /// Matter-level values repeat on every row of the same matter, so ClientBalance should not be
    /// summed across rows.
    /// </summary>
    public class UIAnticipatedDisbursementsReportDataRow
    {
        public string FeeEarner { get; set; }
        public string ClientNumber { get; set; }
        public string MatterNumber { get; set; }
        public string ClientName { get; set; }
        public string MatterName { get; set; }
        public string MatterCategory { get; set; }
        /// <summary>
        /// This is the matter's trust balance total, not an amount tied to the single disbursement
        /// item.
        /// </summary>
        public decimal ClientBalance { get; set; }
        public DateTime DisbursementDate { get; set; }
        public string DisbursementReference { get; set; }
        public string DisbursementDescription { get; set; }
        public decimal DisbursementAmount { get; set; }
        public string BillingStatus { get; set; }
    }
}
