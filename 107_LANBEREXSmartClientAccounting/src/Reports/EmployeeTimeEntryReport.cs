/*
 * Prints one employee's time entries for a period as a paged A4 report. The top Detail band shows
 * the period start, period end and employee name from the bound object. A level 0 detail report
 * lists the WorkItemEntries rows, grouped by BillingStatus and sorted by EntryDate, with Units and
 * Amount summaries per group and over the whole report. A level 1 detail report then prints the
 * Summary figures. A letterhead subreport heads the first page, and callers must call SetData
 * before anything is printed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using System.Drawing.Printing;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class EmployeeTimeEntryReport : XtraReport
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Single data source shared by the report and both detail report bands. SetData and
        /// OnSaveComponents replace what it holds.
        /// </summary>
        private BindingSource reportBindingSource;
        /// <summary>
        /// Level 0 band over the WorkItemEntries member. Its cells bind with the "WorkItemEntries."
        /// prefix, so they resolve against the current entry row.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        /// <summary>
        /// Level 1 band, so it prints after the entry list. It has no data member, and its cells
        /// read the "Summary." paths of the bound object.
        /// </summary>
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell9;
        private GroupHeaderBand GroupHeader2;
        private XRTable xrTable3;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell18;
        private ReportFooterBand ReportFooter;
        private XRTable xrTable4;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRLabel xrLabel3;
        /// <summary>
        /// Prints nothing of its own until the Letterhead setter gives it a report.
        /// </summary>
        private XRSubreport xrLetterhead;
        private XRTable xrTable5;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell26;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell27;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell33;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRTableCell xrTableCell36;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel4;
        private GroupFooterBand GroupFooter1;
        private XRTable xrTable6;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell46;

        public EmployeeTimeEntryReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding the data alone does not refresh the pages; CreateDocument then renders them from
        /// the new data. A later call renders again with the new object.
        /// </summary>
        public void SetData(WorkItemEntryReportData results)
        {
            this.reportBindingSource.DataSource = results;
            this.CreateDocument();
        }

        /// <summary>
        /// Write-only: the attribute names the report to be supplied here, and the setter forwards
        /// it to the subreport in the header.
        /// </summary>
        [ReportDependency("report://BusinessCore/CompactLetterhead")]
        public XtraReport Letterhead
        {
            set { xrLetterhead.ReportSource = value; }
        }

        /// <summary>
        /// Used when the layout is saved, so that the stored binding source carries only the data
        /// type and not the loaded results.
        /// </summary>
        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);
            // After this line the report holds no real data, so SetData must run again before it
            // is printed.
            this.reportBindingSource.DataSource = typeof(WorkItemEntryReportData);
            e.Components.Add(this.reportBindingSource);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the band tree and bindings. Cells 24 and 25 hold summaries running across the
        /// whole report. Cells 44 and 45 hold summaries running per group, so they restart for each
        /// BillingStatus value.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeTimeEntryReport));
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            Detail = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell36 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableRow2 = new XRTableRow();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrPageInfo1 = new XRPageInfo();
            xrLabel2 = new XRLabel();
            xrLine1 = new XRLine();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable2 = new XRTable();
            xrTableRow3 = new XRTableRow();
            xrTableCell5 = new XRTableCell();
            xrTableCell47 = new XRTableCell();
            xrTableCell16 = new XRTableCell();
            xrTableCell17 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            GroupHeader2 = new GroupHeaderBand();
            xrTable3 = new XRTable();
            xrTableRow4 = new XRTableRow();
            xrTableCell8 = new XRTableCell();
            xrTableCell46 = new XRTableCell();
            xrTableCell15 = new XRTableCell();
            xrTableCell18 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            xrTableCell13 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            ReportFooter = new ReportFooterBand();
            xrTable4 = new XRTable();
            xrTableRow5 = new XRTableRow();
            xrTableCell23 = new XRTableCell();
            xrTableCell24 = new XRTableCell();
            xrTableCell25 = new XRTableCell();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel4 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrTable6 = new XRTable();
            xrTableRow16 = new XRTableRow();
            xrTableCell43 = new XRTableCell();
            xrTableCell44 = new XRTableCell();
            xrTableCell45 = new XRTableCell();
            reportBindingSource = new BindingSource(components);
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrTable5 = new XRTable();
            xrTableRow12 = new XRTableRow();
            xrTableCell37 = new XRTableCell();
            xrTableCell38 = new XRTableCell();
            xrTableRow6 = new XRTableRow();
            xrTableCell19 = new XRTableCell();
            xrTableCell20 = new XRTableCell();
            xrTableRow7 = new XRTableRow();
            xrTableCell22 = new XRTableCell();
            xrTableCell26 = new XRTableCell();
            xrTableRow13 = new XRTableRow();
            xrTableCell30 = new XRTableCell();
            xrTableCell33 = new XRTableCell();
            xrTableRow8 = new XRTableRow();
            xrTableCell28 = new XRTableCell();
            xrTableCell29 = new XRTableCell();
            xrTableRow9 = new XRTableRow();
            xrTableCell31 = new XRTableCell();
            xrTableCell32 = new XRTableCell();
            xrTableRow10 = new XRTableRow();
            xrTableCell21 = new XRTableCell();
            xrTableCell27 = new XRTableCell();
            xrTableRow11 = new XRTableRow();
            xrTableCell34 = new XRTableCell();
            xrTableCell35 = new XRTableCell();
            xrTableRow14 = new XRTableRow();
            xrTableCell39 = new XRTableCell();
            xrTableCell40 = new XRTableCell();
            xrTableRow15 = new XRTableRow();
            xrTableCell41 = new XRTableCell();
            xrTableCell42 = new XRTableCell();
            xrLabel3 = new XRLabel();
            ReportHeader = new ReportHeaderBand();
            xrLetterhead = new XRSubreport();
            xrLabel1 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(reportBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            Detail.Controls.AddRange(new XRControl[] { xrTable1 });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // xrTable1
            //
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] {
            xrTableRow1,
            xrTableRow2});
            //
            // xrTableRow1
            //
            xrTableRow1.Cells.AddRange(new XRTableCell[] {
            xrTableCell1,
            xrTableCell36,
            xrTableCell2});
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            //
            // xrTableCell1
            //
            xrTableCell1.Name = "xrTableCell1";
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            xrTableCell1.Weight = 0.86065571769339133D;
            //
            // xrTableCell36
            //
            xrTableCell36.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PeriodStart", "{0:d}")});
            xrTableCell36.Name = "xrTableCell36";
            resources.ApplyResources(xrTableCell36, "xrTableCell36");
            xrTableCell36.Weight = 1.0696721411533043D;
            //
            // xrTableCell2
            //
            xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PeriodEnd", "{0:d}")});
            xrTableCell2.Name = "xrTableCell2";
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            xrTableCell2.Weight = 1.0696721411533043D;
            //
            // xrTableRow2
            //
            xrTableRow2.Cells.AddRange(new XRTableCell[] {
            xrTableCell3,
            xrTableCell4});
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            //
            // xrTableCell3
            //
            xrTableCell3.Name = "xrTableCell3";
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            xrTableCell3.Weight = 0.86065571769339133D;
            //
            // xrTableCell4
            //
            xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "EmployeeName")});
            xrTableCell4.Name = "xrTableCell4";
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            xrTableCell4.Weight = 2.1393442823066087D;
            //
            // TopMargin
            //
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.StylePriority.UseFont = false;
            //
            // BottomMargin
            //
            BottomMargin.Controls.AddRange(new XRControl[] {
            xrPageInfo1,
            xrLabel2,
            xrLine1});
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // xrPageInfo1
            //
            resources.ApplyResources(xrPageInfo1, "xrPageInfo1");
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            //
            // xrLabel2
            //
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseFont = false;
            //
            // xrLine1
            //
            resources.ApplyResources(xrLine1, "xrLine1");
            xrLine1.Name = "xrLine1";
            //
            // DetailReport
            //
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail1,
            GroupHeader2,
            ReportFooter,
            GroupHeader1,
            GroupFooter1});
            DetailReport.DataMember = "WorkItemEntries";
            DetailReport.DataSource = reportBindingSource;
            resources.ApplyResources(DetailReport, "DetailReport");
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            //
            // Detail1
            //
            Detail1.Controls.AddRange(new XRControl[] { xrTable2 });
            resources.ApplyResources(Detail1, "Detail1");
            Detail1.Name = "Detail1";
            Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("EntryDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            Detail1.StylePriority.UseFont = false;
            //
            // xrTable2
            //
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrTable2.Rows.AddRange(new XRTableRow[] {
            xrTableRow3});
            xrTable2.StylePriority.UsePadding = false;
            //
            // xrTableRow3
            //
            xrTableRow3.Cells.AddRange(new XRTableCell[] {
            xrTableCell5,
            xrTableCell47,
            xrTableCell16,
            xrTableCell17,
            xrTableCell6,
            xrTableCell7,
            xrTableCell10,
            xrTableCell9});
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Weight = 1D;
            //
            // xrTableCell5
            //
            xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.EntryDate")});
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            xrTableCell5.Weight = 0.28813716428775626D;
            //
            // xrTableCell47
            //
            xrTableCell47.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.EmployeeName")});
            xrTableCell47.Name = "xrTableCell47";
            resources.ApplyResources(xrTableCell47, "xrTableCell47");
            xrTableCell47.Weight = 0.2506559136277897D;
            //
            // xrTableCell16
            //
            xrTableCell16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.MatterNumber")});
            xrTableCell16.Name = "xrTableCell16";
            resources.ApplyResources(xrTableCell16, "xrTableCell16");
            xrTableCell16.Weight = 0.33017385576755964D;
            //
            // xrTableCell17
            //
            xrTableCell17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.ClientName")});
            xrTableCell17.Name = "xrTableCell17";
            resources.ApplyResources(xrTableCell17, "xrTableCell17");
            xrTableCell17.Weight = 0.36357575592567404D;
            //
            // xrTableCell6
            //
            xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.ItemType")});
            xrTableCell6.Name = "xrTableCell6";
            resources.ApplyResources(xrTableCell6, "xrTableCell6");
            xrTableCell6.Weight = 0.2824278243079399D;
            //
            // xrTableCell7
            //
            xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Description")});
            xrTableCell7.Name = "xrTableCell7";
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            xrTableCell7.Weight = 1.1880852179680712D;
            //
            // xrTableCell10
            //
            xrTableCell10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Units", "{0:n0}")});
            xrTableCell10.Name = "xrTableCell10";
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            xrTableCell10.Weight = 0.21840282747811773D;
            //
            // xrTableCell9
            //
            xrTableCell9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Amount", "{0:c2}")});
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell9, "xrTableCell9");
            xrTableCell9.Weight = 0.3484065081033586D;
            //
            // GroupHeader2
            //
            GroupHeader2.Controls.AddRange(new XRControl[] { xrTable3 });
            resources.ApplyResources(GroupHeader2, "GroupHeader2");
            GroupHeader2.Level = 1;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.RepeatEveryPage = true;
            GroupHeader2.StylePriority.UseFont = false;
            //
            // xrTable3
            //
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new XRTableRow[] {
            xrTableRow4});
            xrTable3.StylePriority.UseBorderColor = false;
            xrTable3.StylePriority.UseBorders = false;
            xrTable3.StylePriority.UseFont = false;
            xrTable3.StylePriority.UseTextAlignment = false;
            //
            // xrTableRow4
            //
            xrTableRow4.Cells.AddRange(new XRTableCell[] {
            xrTableCell8,
            xrTableCell46,
            xrTableCell15,
            xrTableCell18,
            xrTableCell11,
            xrTableCell12,
            xrTableCell13,
            xrTableCell14});
            xrTableRow4.Name = "xrTableRow4";
            xrTableRow4.Weight = 1D;
            //
            // xrTableCell8
            //
            resources.ApplyResources(xrTableCell8, "xrTableCell8");
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Weight = 0.28813713853340794D;
            //
            // xrTableCell46
            //
            resources.ApplyResources(xrTableCell46, "xrTableCell46");
            xrTableCell46.Name = "xrTableCell46";
            xrTableCell46.Weight = 0.25065591919739727D;
            //
            // xrTableCell15
            //
            resources.ApplyResources(xrTableCell15, "xrTableCell15");
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.Weight = 0.3301738870915156D;
            //
            // xrTableCell18
            //
            resources.ApplyResources(xrTableCell18, "xrTableCell18");
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.Weight = 0.3635756075259874D;
            //
            // xrTableCell11
            //
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Weight = 0.28242823608935386D;
            //
            // xrTableCell12
            //
            resources.ApplyResources(xrTableCell12, "xrTableCell12");
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Weight = 1.1880849372176145D;
            //
            // xrTableCell13
            //
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Weight = 0.21840254202912984D;
            //
            // xrTableCell14
            //
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell14, "xrTableCell14");
            xrTableCell14.Weight = 0.34840679978186D;
            //
            // ReportFooter
            //
            ReportFooter.Controls.AddRange(new XRControl[] { xrTable4 });
            resources.ApplyResources(ReportFooter, "ReportFooter");
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            //
            // xrTable4
            //
            xrTable4.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTable4, "xrTable4");
            xrTable4.Name = "xrTable4";
            xrTable4.Rows.AddRange(new XRTableRow[] {
            xrTableRow5});
            xrTable4.StylePriority.UseBorders = false;
            //
            // xrTableRow5
            //
            xrTableRow5.Cells.AddRange(new XRTableCell[] {
            xrTableCell23,
            xrTableCell24,
            xrTableCell25});
            xrTableRow5.Name = "xrTableRow5";
            xrTableRow5.Weight = 1D;
            //
            // xrTableCell23
            //
            resources.ApplyResources(xrTableCell23, "xrTableCell23");
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            xrTableCell23.StylePriority.UseFont = false;
            xrTableCell23.StylePriority.UsePadding = false;
            xrTableCell23.StylePriority.UseTextAlignment = false;
            xrTableCell23.Weight = 2.7030557318847905D;
            //
            // xrTableCell24
            //
            xrTableCell24.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Units")});
            resources.ApplyResources(xrTableCell24, "xrTableCell24");
            xrTableCell24.Name = "xrTableCell24";
            xrTableCell24.StylePriority.UseFont = false;
            resources.ApplyResources(xrSummary1, "xrSummary1");
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrTableCell24.Summary = xrSummary1;
            xrTableCell24.Weight = 0.2184025529571751D;
            //
            // xrTableCell25
            //
            xrTableCell25.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Amount")});
            resources.ApplyResources(xrTableCell25, "xrTableCell25");
            xrTableCell25.Name = "xrTableCell25";
            xrTableCell25.StylePriority.UseFont = false;
            xrTableCell25.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary2, "xrSummary2");
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrTableCell25.Summary = xrSummary2;
            xrTableCell25.Weight = 0.34840678262430125D;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel4 });
            GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("BillingStatus", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            resources.ApplyResources(GroupHeader1, "GroupHeader1");
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;
            //
            // xrLabel4
            //
            xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.BillingStatus")});
            resources.ApplyResources(xrLabel4, "xrLabel4");
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            //
            // GroupFooter1
            //
            GroupFooter1.Controls.AddRange(new XRControl[] { xrTable6 });
            resources.ApplyResources(GroupFooter1, "GroupFooter1");
            GroupFooter1.Name = "GroupFooter1";
            //
            // xrTable6
            //
            xrTable6.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTable6, "xrTable6");
            xrTable6.Name = "xrTable6";
            xrTable6.Rows.AddRange(new XRTableRow[] {
            xrTableRow16});
            xrTable6.StylePriority.UseBorders = false;
            //
            // xrTableRow16
            //
            xrTableRow16.Cells.AddRange(new XRTableCell[] {
            xrTableCell43,
            xrTableCell44,
            xrTableCell45});
            xrTableRow16.Name = "xrTableRow16";
            xrTableRow16.Weight = 1D;
            //
            // xrTableCell43
            //
            resources.ApplyResources(xrTableCell43, "xrTableCell43");
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            xrTableCell43.StylePriority.UseFont = false;
            xrTableCell43.StylePriority.UsePadding = false;
            xrTableCell43.StylePriority.UseTextAlignment = false;
            xrTableCell43.Weight = 2.7030557318847905D;
            //
            // xrTableCell44
            //
            xrTableCell44.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Units")});
            resources.ApplyResources(xrTableCell44, "xrTableCell44");
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.StylePriority.UseFont = false;
            resources.ApplyResources(xrSummary3, "xrSummary3");
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrTableCell44.Summary = xrSummary3;
            xrTableCell44.Weight = 0.2184025529571751D;
            //
            // xrTableCell45
            //
            xrTableCell45.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "WorkItemEntries.Amount")});
            resources.ApplyResources(xrTableCell45, "xrTableCell45");
            xrTableCell45.Name = "xrTableCell45";
            xrTableCell45.StylePriority.UseFont = false;
            xrTableCell45.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary4, "xrSummary4");
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrTableCell45.Summary = xrSummary4;
            xrTableCell45.Weight = 0.34840678262430125D;
            //
            // reportBindingSource
            //
            this.reportBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.WorkItemEntryReportData);
            //
            // DetailReport1
            //
            DetailReport1.Bands.AddRange(new Band[] { Detail2 });
            DetailReport1.DataSource = reportBindingSource;
            DetailReport1.Expanded = false;
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            resources.ApplyResources(DetailReport1, "DetailReport1");
            //
            // Detail2
            //
            Detail2.Controls.AddRange(new XRControl[] { xrTable5, xrLabel3 });
            resources.ApplyResources(Detail2, "Detail2");
            Detail2.Name = "Detail2";
            //
            // xrTable5
            //
            resources.ApplyResources(xrTable5, "xrTable5");
            xrTable5.Name = "xrTable5";
            xrTable5.Rows.AddRange(new XRTableRow[] {
            xrTableRow12,
            xrTableRow6,
            xrTableRow7,
            xrTableRow13,
            xrTableRow8,
            xrTableRow9,
            xrTableRow10,
            xrTableRow11,
            xrTableRow14,
            xrTableRow15});
            //
            // xrTableRow12
            //
            xrTableRow12.Cells.AddRange(new XRTableCell[] {
            xrTableCell37,
            xrTableCell38});
            xrTableRow12.Name = "xrTableRow12";
            xrTableRow12.Weight = 1D;
            //
            // xrTableCell37
            //
            xrTableCell37.Name = "xrTableCell37";
            resources.ApplyResources(xrTableCell37, "xrTableCell37");
            xrTableCell37.Weight = 1.6041667175292968D;
            //
            // xrTableCell38
            //
            xrTableCell38.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.ChargeableHours", "{0:n2}")});
            xrTableCell38.Name = "xrTableCell38";
            resources.ApplyResources(xrTableCell38, "xrTableCell38");
            xrTableCell38.Weight = 3.125D;
            //
            // xrTableRow6
            //
            xrTableRow6.Cells.AddRange(new XRTableCell[] {
            xrTableCell19,
            xrTableCell20});
            xrTableRow6.Name = "xrTableRow6";
            xrTableRow6.Weight = 1D;
            //
            // xrTableCell19
            //
            xrTableCell19.Name = "xrTableCell19";
            resources.ApplyResources(xrTableCell19, "xrTableCell19");
            xrTableCell19.Weight = 1.6041667175292968D;
            //
            // xrTableCell20
            //
            xrTableCell20.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.ChargeableAmount", "{0:c2}")});
            xrTableCell20.Name = "xrTableCell20";
            resources.ApplyResources(xrTableCell20, "xrTableCell20");
            xrTableCell20.Weight = 3.125D;
            //
            // xrTableRow7
            //
            xrTableRow7.Cells.AddRange(new XRTableCell[] {
            xrTableCell22,
            xrTableCell26});
            xrTableRow7.Name = "xrTableRow7";
            xrTableRow7.Weight = 1D;
            //
            // xrTableCell22
            //
            xrTableCell22.Name = "xrTableCell22";
            resources.ApplyResources(xrTableCell22, "xrTableCell22");
            xrTableCell22.Weight = 1.6041667175292968D;
            //
            // xrTableCell26
            //
            xrTableCell26.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.ChargeableAmountBilled", "{0:c2}")});
            xrTableCell26.Name = "xrTableCell26";
            resources.ApplyResources(xrTableCell26, "xrTableCell26");
            xrTableCell26.Weight = 3.125D;
            //
            // xrTableRow13
            //
            xrTableRow13.Cells.AddRange(new XRTableCell[] {
            xrTableCell30,
            xrTableCell33});
            xrTableRow13.Name = "xrTableRow13";
            xrTableRow13.Weight = 1D;
            //
            // xrTableCell30
            //
            xrTableCell30.Name = "xrTableCell30";
            resources.ApplyResources(xrTableCell30, "xrTableCell30");
            xrTableCell30.Weight = 1.6041667175292968D;
            //
            // xrTableCell33
            //
            xrTableCell33.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.NonChargeableHours", "{0:n2}")});
            xrTableCell33.Name = "xrTableCell33";
            resources.ApplyResources(xrTableCell33, "xrTableCell33");
            xrTableCell33.Weight = 3.125D;
            //
            // xrTableRow8
            //
            xrTableRow8.Cells.AddRange(new XRTableCell[] {
            xrTableCell28,
            xrTableCell29});
            xrTableRow8.Name = "xrTableRow8";
            xrTableRow8.Weight = 1D;
            //
            // xrTableCell28
            //
            xrTableCell28.Name = "xrTableCell28";
            resources.ApplyResources(xrTableCell28, "xrTableCell28");
            xrTableCell28.Weight = 1.6041667175292968D;
            //
            // xrTableCell29
            //
            xrTableCell29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.ActualBilledAmount", "{0:c2}")});
            xrTableCell29.Name = "xrTableCell29";
            resources.ApplyResources(xrTableCell29, "xrTableCell29");
            xrTableCell29.Weight = 3.125D;
            //
            // xrTableRow9
            //
            xrTableRow9.Cells.AddRange(new XRTableCell[] {
            xrTableCell31,
            xrTableCell32});
            xrTableRow9.Name = "xrTableRow9";
            xrTableRow9.Weight = 1D;
            //
            // xrTableCell31
            //
            xrTableCell31.Name = "xrTableCell31";
            resources.ApplyResources(xrTableCell31, "xrTableCell31");
            xrTableCell31.Weight = 1.6041667175292968D;
            //
            // xrTableCell32
            //
            xrTableCell32.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.AmountWrittenUp", "{0:c2}")});
            xrTableCell32.Name = "xrTableCell32";
            resources.ApplyResources(xrTableCell32, "xrTableCell32");
            xrTableCell32.Weight = 3.125D;
            //
            // xrTableRow10
            //
            xrTableRow10.Cells.AddRange(new XRTableCell[] {
            xrTableCell21,
            xrTableCell27});
            xrTableRow10.Name = "xrTableRow10";
            xrTableRow10.Weight = 1D;
            //
            // xrTableCell21
            //
            xrTableCell21.Name = "xrTableCell21";
            resources.ApplyResources(xrTableCell21, "xrTableCell21");
            xrTableCell21.Weight = 1.6041667175292968D;
            //
            // xrTableCell27
            //
            xrTableCell27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.AmountWrittenDown", "{0:c2}")});
            xrTableCell27.Name = "xrTableCell27";
            resources.ApplyResources(xrTableCell27, "xrTableCell27");
            xrTableCell27.Weight = 3.125D;
            //
            // xrTableRow11
            //
            xrTableRow11.Cells.AddRange(new XRTableCell[] {
            xrTableCell34,
            xrTableCell35});
            xrTableRow11.Name = "xrTableRow11";
            xrTableRow11.Weight = 1D;
            //
            // xrTableCell34
            //
            xrTableCell34.Name = "xrTableCell34";
            resources.ApplyResources(xrTableCell34, "xrTableCell34");
            xrTableCell34.Weight = 1.6041667175292968D;
            //
            // xrTableCell35
            //
            xrTableCell35.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.AmountWrittenOff", "{0:c2}")});
            xrTableCell35.Name = "xrTableCell35";
            resources.ApplyResources(xrTableCell35, "xrTableCell35");
            xrTableCell35.Weight = 3.125D;
            //
            // xrTableRow14
            //
            xrTableRow14.Cells.AddRange(new XRTableCell[] {
            xrTableCell39,
            xrTableCell40});
            xrTableRow14.Name = "xrTableRow14";
            xrTableRow14.Weight = 1D;
            //
            // xrTableCell39
            //
            xrTableCell39.Name = "xrTableCell39";
            resources.ApplyResources(xrTableCell39, "xrTableCell39");
            xrTableCell39.Weight = 1.6041667175292968D;
            //
            // xrTableCell40
            //
            xrTableCell40.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.FeesCollected", "{0:c2}")});
            xrTableCell40.Name = "xrTableCell40";
            resources.ApplyResources(xrTableCell40, "xrTableCell40");
            xrTableCell40.Weight = 3.125D;
            //
            // xrTableRow15
            //
            xrTableRow15.Cells.AddRange(new XRTableCell[] {
            xrTableCell41,
            xrTableCell42});
            xrTableRow15.Name = "xrTableRow15";
            xrTableRow15.Weight = 1D;
            //
            // xrTableCell41
            //
            xrTableCell41.Name = "xrTableCell41";
            resources.ApplyResources(xrTableCell41, "xrTableCell41");
            xrTableCell41.Weight = 1.6041667175292968D;
            //
            // xrTableCell42
            //
            xrTableCell42.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Summary.EffectiveRate", "{0:c2}")});
            xrTableCell42.Name = "xrTableCell42";
            resources.ApplyResources(xrTableCell42, "xrTableCell42");
            xrTableCell42.Weight = 3.125D;
            //
            // xrLabel3
            //
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.StylePriority.UseFont = false;
            //
            // ReportHeader
            //
            ReportHeader.Controls.AddRange(new XRControl[] { xrLetterhead, xrLabel1 });
            resources.ApplyResources(ReportHeader, "ReportHeader");
            ReportHeader.Name = "ReportHeader";
            //
            // xrLetterhead
            //
            resources.ApplyResources(xrLetterhead, "xrLetterhead");
            xrLetterhead.Name = "xrLetterhead";
            //
            // xrLabel1
            //
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.StylePriority.UseFont = false;
            //
            // EmployeeTimeEntryReport
            // 
            this.Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            DetailReport,
            DetailReport1,
            ReportHeader});
            this.DataSource = this.reportBindingSource;
            resources.ApplyResources(this, "$this");
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "10.2";
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(reportBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
