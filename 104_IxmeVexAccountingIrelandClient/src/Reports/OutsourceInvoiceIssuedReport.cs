/*
 * Turns invoice ledger data into a DevExpress report with one row per invoice component, splitting
 * each component's amount into fee, disbursement or cost-recovery columns plus VAT and a total.
 * SetData fills header values, with "All" for any empty criterion, and copies the account totals
 * into their own rows. It then builds and filters the component rows by department and client
 * label, binds everything to the binding source and renders the document. Finally it shows one of
 * three layouts (plain, by fee earner or by department) based on the grouping choice. Callers
 * construct the report, may assign Letterhead, then call SetData once with the data.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraReports.UI;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

#endregion

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    ///   Represents the Outsource Invoice Issued Report.
    /// </summary>
    public partial class OutsourceInvoiceIssuedReport : XtraReport
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null and
        /// disposing is true.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        /// <summary>
        /// Subreport that hosts the letterhead; the Letterhead property reads and writes its
        /// ReportSource directly.
        /// </summary>
        private XRSubreport xrLetterhead;
        private PageHeaderBand PageHeader;
        private XRSubreport xrPageHeader;
        private XRSubreport xrPageFooter;
        /// <summary>
        /// Band for the ungrouped layout; SetData makes it visible only when the grouping choice is
        /// "None".
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupFooterBand GroupFooter1;
        private ReportFooterBand ReportFooter;
        private XRSubreport xrReportFooter;
        private XRControlStyle xrControlStyle1;
        private GroupHeaderBand GroupHeader1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell30;
        /// <summary>
        /// Receives the whole UIFeesInvoicedReportData object in SetData, so the bands show
        /// whatever SetData put in it.
        /// </summary>
        private BindingSource mattersBindingSource;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRTableCell xrTableCell4;
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine1;
        private XRLabel xrLabel3;
        private XRPageInfo xrPageInfo2;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell22;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell9;
        private XRTable xrTable4;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell16;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell18;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell20;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell36;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTable xrTable3;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell6;
        /// <summary>
        /// Fee-earner grouped layout, shown only when the grouping choice is "Fee Earner".
        /// </summary>
        private DetailReportBand GroupByFeeEarnerReport;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel1;
        private GroupHeaderBand GroupHeader3;
        private XRTable xrTable5;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private XRTable xrTable6;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell67;
        private GroupFooterBand GroupFooter2;
        private XRTable xrTable7;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell72;
        private XRTableCell xrTableCell73;
        private XRTableCell xrTableCell74;
        private GroupFooterBand GroupFooter3;
        private XRTable xrTable8;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell77;
        private XRTableCell xrTableCell78;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell80;
        private XRTableCell xrTableCell81;
        /// <summary>
        /// Department grouped layout, shown only when the grouping choice is "Department".
        /// </summary>
        private DetailReportBand GroupByDepartmentReport;
        private DetailBand Detail4;
        private XRTable xrTable10;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell93;
        private XRTableCell xrTableCell94;
        private XRTableCell xrTableCell95;
        private XRTableCell xrTableCell96;
        private XRTableCell xrTableCell97;
        private XRTableCell xrTableCell98;
        private XRTableCell xrTableCell99;
        private XRTableCell xrTableCell100;
        private XRTableCell xrTableCell101;
        private XRTableCell xrTableCell102;
        private XRTableCell xrTableCell103;
        private XRTableCell xrTableCell104;
        private GroupHeaderBand GroupHeader4;
        private XRTable xrTable9;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCell82;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell84;
        private XRTableCell xrTableCell85;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell87;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell90;
        private XRTableCell xrTableCell91;
        private XRTableCell xrTableCell92;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel4;
        private GroupFooterBand GroupFooter4;
        private XRTable xrTable11;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell105;
        private XRTableCell xrTableCell106;
        private XRTableCell xrTableCell107;
        private XRTableCell xrTableCell108;
        private XRTableCell xrTableCell109;
        private XRTableCell xrTableCell110;
        private XRTableCell xrTableCell111;
        private GroupFooterBand GroupFooter5;
        private XRTable xrTable12;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell112;
        private XRTableCell xrTableCell113;
        private XRTableCell xrTableCell114;
        private XRTableCell xrTableCell115;
        private XRTableCell xrTableCell116;
        private XRTableCell xrTableCell117;
        /// <summary>
        /// Account summary layout; SetData hides it on every call, whatever the grouping choice.
        /// </summary>
        private DetailReportBand AccountSummaryReport;
        private DetailBand Detail5;
        private XRTable xrTable14;
        private XRTableRow xrTableRow19;
        private XRTableCell xrTableCell120;
        private XRTableCell xrTableCell121;
        private GroupHeaderBand GroupHeader6;
        private XRTable xrTable13;
        private XRTableRow xrTableRow18;
        private XRTableCell xrTableCell118;
        private XRTableCell xrTableCell119;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel5;
        private GroupFooterBand GroupFooter6;
        private XRTable xrTable15;
        private XRTableRow xrTableRow20;
        private XRTableCell xrTableCell122;
        private XRTableCell xrTableCell123;
        private XRTableRow xrTableRow21;
        private XRTableCell xrTableCell124;
        private XRTableCell xrTableCell125;

        /// <summary>
        ///   Initializes a new instance of the <see cref="OutsourceInvoiceIssuedReport" /> class.
        /// </summary>
        public OutsourceInvoiceIssuedReport()
      : base()
         
        {
            // Must run before SetData or Letterhead, since both work through the controls declared
            // above.
            InitializeComponent();
       
        }

        /// <summary>
        ///   The letterhead report typed to be a <see cref="XtraReport" />.
        /// </summary>
        [ReportDependency("report://BusinessCore/CompactLetterhead")]
        public XtraReport Letterhead
        {
            // Pass-through with no caching: the subreport's ReportSource is the only place the
            // letterhead is stored, so a value set here shows up straight away in the getter.
            get { return xrLetterhead.ReportSource; }
            set { xrLetterhead.ReportSource = value; }
        }

        /// <summary>
        ///   Translate Fee Earner to Department
        /// </summary>
        private string ToDepartment(long? feeEarnerId, long? actingPersonId, Dictionary<long, string> employeDeptMap)
        {
            // The fee earner on the component takes priority. For example, with map {5: "Tax", 9:
            // "Probate"}, fee earner 5 and acting person 9 gives "Tax". With no fee earner id, or
            // id 7 that is not in the map, it falls back to the acting person and gives "Probate".
            if (feeEarnerId.HasValue && employeDeptMap.ContainsKey(feeEarnerId.Value))
            {
                return employeDeptMap[feeEarnerId.Value];
            }
            else if (actingPersonId.HasValue && employeDeptMap.ContainsKey(actingPersonId.Value))
            {
                return employeDeptMap[actingPersonId.Value];
            }
            // An empty string rather than null is returned when neither id is mapped, so the
            // department filter can call Trim on the result. Such rows only match when no
            // department criterion is set.
            return string.Empty;
        }

        /// <summary>
        ///   Set the report with the given data.
        /// </summary>
        /// <param name="reportData"> The report data. </param>
        /// <param name="criteria"> The criteria. </param>
        /// <param name="employeNameMap"> </param>
        /// <param name="employeDeptMap"> </param>
        /// <param name="clientLabels"> </param>
        public void SetData(IrishInvoiceLedgerReportData reportData, IrishInvoiceLedgerReportCriteria criteria, Dictionary<long, string> employeNameMap, Dictionary<long, string> employeDeptMap, Dictionary<long, string> clientLabels, Dictionary<string, decimal> accountTotals)
        {

            // convert to report data
            UIFeesInvoicedReportData uiReportData = new UIFeesInvoicedReportData();
            // Header values use "All" whenever the criterion is empty, so the printed header never
            // shows a blank for an unrestricted filter.
            uiReportData.Client = string.IsNullOrEmpty(reportData.ClientName) ? "All" : reportData.ClientName;
            // A matter list of just "-" is also treated as no restriction and shown as "All".
            uiReportData.Matter = string.IsNullOrEmpty(reportData.MatterNumbers) || reportData.MatterNumbers == "-" ? "All" : reportData.MatterNumbers;

            // ToShortDateString formats with the current culture, so the printed period depends on
            // the machine's regional settings.
            uiReportData.From = reportData.PeriodStart.ToShortDateString();
            uiReportData.To = reportData.PeriodEnd.ToShortDateString();
            uiReportData.WorkType = string.IsNullOrEmpty(reportData.MatterCategories) ? "All" : reportData.MatterCategories;

            uiReportData.FeeEarner = string.IsNullOrEmpty(reportData.ActingPersonName) ? "All" : reportData.ActingPersonName;
            // The department shown in the header is trimmed, matching the trimmed comparison used
            // when filtering rows below.
            uiReportData.Department = string.IsNullOrEmpty(criteria.Department) ? "All" : criteria.Department?.Trim();
            uiReportData.ClientLabel = string.IsNullOrEmpty(criteria.ClientLabel) ? "All" : criteria.ClientLabel;

            // initialize data rows
            uiReportData.Rows = new List<UIFeesInvoicedReportDataRow>();

            // Account codes and totals
            uiReportData.AccountRows = new List<UIFeesInvoicedReportDataAccountRow>();

            // One account row per dictionary entry, copied as given. These rows are not negated
            // for reversals and are not narrowed by the department or client label filters applied
            // later.
            foreach (var x in accountTotals)
            {
                uiReportData.AccountRows.Add(new UIFeesInvoicedReportDataAccountRow() { AccountCode = x.Key, Amount = x.Value });
            }

            foreach (var invoice in reportData.Rows)
            {
                // Components are bucketed by item type so each bucket's key chooses the amount
                // column. Every component still becomes its own row, so an invoice with two Fee
                // components and one Disbursement yields three rows.
                Dictionary<LANBEREX.Accounting.Interface.Constants.InvoiceItemType, List<FeeEarnerInvoiceComponent>> itemTypeAmountMap = invoice.Components.GroupBy(x => x.InvoiceItemType).ToDictionary(x => x.Key, x => x.ToList());

                // Loop through the grouped invoice item types.
                foreach (var invoiceTypeGrouped in itemTypeAmountMap)
                {
                    // Loop through each fee earner/outsource invoice item component so we have one row per component.
                    foreach (var feeEarner in invoiceTypeGrouped.Value)
                    {
                        // Create a row for this item
                        UIFeesInvoicedReportDataRow row = new UIFeesInvoicedReportDataRow
                        {
                            ClientName = invoice.ClientName,
                            ClientNumber = string.Empty,
                            ClientID = invoice.ClientID,
                            CostRecovery = invoiceTypeGrouped.Key == LANBEREX.Accounting.Interface.Constants.InvoiceItemType.CostRecovery ? feeEarner.Amount.Value : 0.0m,
                            Department = this.ToDepartment(feeEarner.FeeEarnerID, invoice.ActingPersonID, employeDeptMap),
                            Disbursements = invoiceTypeGrouped.Key == LANBEREX.Accounting.Interface.Constants.InvoiceItemType.Disbursement
                                       || invoiceTypeGrouped.Key == LANBEREX.Accounting.Interface.Constants.InvoiceItemType.OutsourceInvoice ? feeEarner.Amount.Value : 0.0m,
                            FeeEarnerID = feeEarner.FeeEarnerID != null ? feeEarner.FeeEarnerID : invoice.ActingPersonID,
                            InvoiceNumber = invoice.InvoiceNumber,
                            // another version's fee kinds (lump sum, WIP time, completed WIP) are all this version's Fee
                            Fees = invoiceTypeGrouped.Key == LANBEREX.Accounting.Interface.Constants.InvoiceItemType.Fee
                                       ? feeEarner.Amount.Value : 0.0m,
                            InvoiceDate = invoice.InvoiceDate,
                            MatterName = invoice.MatterTitle,
                            MatterNumber = invoice.MatterNumber,
                            VAT = feeEarner.Amount.Tax,
                            WorkType = invoice.MatterCategory
                        };

                        // Check for reversals and negate amounts
                        if (invoice.IsReversal)
                        {
                            // Reversal invoices flip the sign of every amount column. For example,
                            // a Fee component of 100 with tax 23 becomes Fees -100 and VAT -23,
                            // and the total computed later is -123.
                            row.CostRecovery *= -1.0m;
                            row.Disbursements *= -1.0m;
                            row.Fees *= -1.0m;
                            row.VAT *= -1.0m;
                        }

                        // Item types other than cost recovery, disbursement, outsource invoice and
                        // fee still add a row: its three amount columns are zero, but its VAT is
                        // carried over from the component.
                        uiReportData.Rows.Add(row);
                    }
                }
            }

            // Set the fee earner names
            foreach (var row in uiReportData.Rows)
            {
                // The name is set only when the id resolves in the map; otherwise FeeEarner keeps
                // the default the row type gives it.
                if (row.FeeEarnerID != null && employeNameMap.ContainsKey(row.FeeEarnerID.Value))
                {
                    row.FeeEarner = employeNameMap[row.FeeEarnerID.Value];
                }
                // The total is summed after the reversal negation, so it carries the same sign as
                // its parts. For example, Fees 100, Disbursements 0, CostRecovery 0 and VAT 23
                // give 123.
                row.Total = row.CostRecovery + row.Disbursements + row.Fees + row.VAT;
                // A client with no entry in the label map gets an empty label. Such rows pass the
                // label filter only when no label criterion is given.
                row.ClientLabel = clientLabels.ContainsKey(row.ClientID) ? clientLabels[row.ClientID] : string.Empty;
            }


            //Filters the matching rows by the Department and Client Label parameters.
            List<UIFeesInvoicedReportDataRow> matchingRows = new List<UIFeesInvoicedReportDataRow>();
            // A row is kept only if it passes both filters. An empty criterion lets every row
            // through, and each comparison ignores case.
            foreach (var rows in uiReportData.Rows)
            {
                // The department comparison trims both sides, so " Tax" and "tax " count as equal.
                if (String.IsNullOrEmpty(criteria.Department) || String.Compare(rows.Department.Trim(), criteria.Department.Trim(), true) == 0)
                {
                    // The client label comparison ignores case but does not trim, so surrounding
                    // spaces on either side stop a match.
                    if (String.IsNullOrEmpty(criteria.ClientLabel) || String.Compare(rows.ClientLabel, criteria.ClientLabel, true) == 0)
                    {
                        matchingRows.Add(rows);
                    }
                }
            }

            // The filtered list replaces the full one before binding, so rows removed here never
            // reach the report. The account rows are left as they are.
            uiReportData.Rows = matchingRows;

            // set the binding source
            mattersBindingSource.DataSource = uiReportData;

            //Creates the report.
            CreateDocument();

            //Makes the report visible or invisible
            AccountSummaryReport.Visible = false;
            // Grouping names are matched exactly and with case. Any other value runs none of these
            // branches, leaving the three layouts' visibility as it already was.
            if (criteria.GroupByAdvanced == "None")
            {
                GroupByFeeEarnerReport.Visible = false;
                GroupByDepartmentReport.Visible = false;
                DetailReport.Visible = true;

            }
            else if (criteria.GroupByAdvanced == "Fee Earner")
            {
                GroupByFeeEarnerReport.Visible = true;
                GroupByDepartmentReport.Visible = false;
                DetailReport.Visible = false;
            }
            else if (criteria.GroupByAdvanced == "Department")
            {
                GroupByFeeEarnerReport.Visible = false;
                GroupByDepartmentReport.Visible = true;
                DetailReport.Visible = false;
            }
        }


        private void xrIncludeAllCurrentLabel_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
        }

        /// <summary>
        ///   The Clean Up Resources method.
        /// </summary>
        /// <param name="disposing"> True to dispose. </param>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose and only if it
            // exists; the base class dispose runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
