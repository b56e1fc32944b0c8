/*
 * Prints one formatted work item entry as an A4 file note. The page header labels show the
 * employee name, start time, matter, title, units and matter details. The detail band shows the
 * multiline description, the report header holds a letterhead subreport, and the footer holds a
 * line and page info. Callers assign WorkItemEntry, and optionally Letterhead, before the document
 * is built, because the bound labels read from the binding source that WorkItemEntry fills.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// File Note Report
    /// </summary>
    public partial class FileNoteReport : XtraReport
    {
        /// <summary>
        /// Constructor of FileNoteReport
        /// </summary>
        public FileNoteReport() => InitializeComponent();

        /// <summary>
        /// Work Item Entry Property
        /// </summary>
        public FormattedWorkItemEntry WorkItemEntry
        {
            get => workItemEntry;
            set
            {
                workItemEntry = value;
                // The binding source is the report's DataSource, so this assignment is what the
                // bound labels read; storing only the field would leave them showing the previous
                // data.
                workItemEntryBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// OnSaveComponents sets the data source type of the binding source.
        /// </summary>
        /// <param name="e">XtraReports SaveComponentsEventArgs Parameter</param>
        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);

            // Because the Report uses data-aware controls, we have to set its DataSource property
            // to the appropriate data source type to have the designer create
            // appropriate underlying (data-aware) controls. 

            workItemEntryBindingSource.DataSource = typeof(FormattedWorkItemEntry);
            // Registering the binding source as a saved component lets the designer serialize it
            // with its type. That type replaces any entry set through WorkItemEntry, so the field
            // and the binding source can differ afterwards.
            e.Components.Add(workItemEntryBindingSource);
        }

        [ReportDependency("report://LANBEREX.SmartClient.BusinessCore/Letterhead")]
        public XtraReport Letterhead
        {
            // Both accessors pass straight through to the subreport placed in the report header
            // band.
            get => xrLetterHeadSubreport.ReportSource;
            set => xrLetterHeadSubreport.ReportSource = value;
        }

        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing">Represent disposing parameter</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the binding source created with it, so disposing the
            // container also releases the binding source.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent Method
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FileNoteReport));
            Detail = new DetailBand();
            Detail.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            PageHeader = new PageHeaderBand();
            xrLabel14 = new XRLabel();
            xrLabel14.DataBindings.Add(new XRBinding("Text", null, "Units"));
            xrLabel13 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel9.DataBindings.Add(new XRBinding("Text", null, "Title"));
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel7.DataBindings.Add(new XRBinding("Text", null, "MatterDisplayName"));
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel3.DataBindings.Add(new XRBinding("Text", null, "StartTime", "{0:dddd, dd MMMM yyyy hh:mm tt}"));
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel1.DataBindings.Add(new XRBinding("Text", null, "EmployeeName"));
            PageFooter = new PageFooterBand();
            xrLine1 = new XRLine();
            xrPageInfo1 = new XRPageInfo();
            xrLetterHeadSubreport = new XRSubreport();
            ReportHeader = new ReportHeaderBand();
            workItemEntryBindingSource = new BindingSource(components);
            topMarginBand1 = new TopMarginBand();
            bottomMarginBand1 = new BottomMarginBand();
            xrLabel12 = new XRLabel();
            xrLabel12.DataBindings.Add(new XRBinding("Text", null, "MatterDetails"));
            xrLabel15 = new XRLabel();
            ((ISupportInitialize)(workItemEntryBindingSource)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                        xrLabel11,
                        xrLabel10});
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel11
            // 
            resources.ApplyResources(xrLabel11, "xrLabel11");
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel10
            // 
            xrLabel10.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel10.BorderWidth = 1F;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { 
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Description")});
            resources.ApplyResources(xrLabel10, "xrLabel10");
            xrLabel10.Multiline = true;
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel10.StylePriority.UseBorders = false;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] {
                        xrLabel15,
                        xrLabel12,
                        xrLabel14,
                        xrLabel13,
                        xrLabel9,
                        xrLabel8,
                        xrLabel7,
                        xrLabel6,
                        xrLabel5,
                        xrLabel4,
                        xrLabel3,
                        xrLabel2,
                        xrLabel1});
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel14
            // 
            resources.ApplyResources(xrLabel14, "xrLabel14");
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel13
            // 
            resources.ApplyResources(xrLabel13, "xrLabel13");
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel9
            // 
            resources.ApplyResources(xrLabel9, "xrLabel9");
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel8
            // 
            resources.ApplyResources(xrLabel8, "xrLabel8");
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel7
            // 
            resources.ApplyResources(xrLabel7, "xrLabel7");
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel6
            // 
            resources.ApplyResources(xrLabel6, "xrLabel6");
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel5
            // 
            resources.ApplyResources(xrLabel5, "xrLabel5");
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel4
            // 
            resources.ApplyResources(xrLabel4, "xrLabel4");
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel3
            // 
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel1
            // 
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] {
                        xrLine1,
                        xrPageInfo1});
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLine1
            // 
            resources.ApplyResources(xrLine1, "xrLine1");
            xrLine1.Name = "xrLine1";
            // 
            // xrPageInfo1
            // 
            resources.ApplyResources(xrPageInfo1, "xrPageInfo1");
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLetterHeadSubreport
            // 
            resources.ApplyResources(xrLetterHeadSubreport, "xrLetterHeadSubreport");
            xrLetterHeadSubreport.Name = "xrLetterHeadSubreport";
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
                        xrLetterHeadSubreport});
            resources.ApplyResources(ReportHeader, "ReportHeader");
            ReportHeader.Name = "ReportHeader";
            ReportHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // workItemEntryBindingSource
            // 
            workItemEntryBindingSource.DataSource = typeof(FormattedWorkItemEntry);
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(topMarginBand1, "topMarginBand1");
            topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // xrLabel12
            // 
            resources.ApplyResources(xrLabel12, "xrLabel12");
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel15
            // 
            resources.ApplyResources(xrLabel15, "xrLabel15");
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // FileNoteReport
            // 
            Bands.AddRange(new Band[] {
            Detail,
            PageHeader,
            PageFooter,
            ReportHeader,
            topMarginBand1,
            bottomMarginBand1});
            DataSource = workItemEntryBindingSource;
            Margins = new Margins(80, 80, 80, 80);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = PaperKind.A4;
            Version = "10.2";
            ((ISupportInitialize)(workItemEntryBindingSource)).EndInit();
            ((ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private FormattedWorkItemEntry workItemEntry;
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        private XRSubreport xrLetterHeadSubreport;
        private ReportHeaderBand ReportHeader;
        /// <summary>
        /// Holds either the FormattedWorkItemEntry type, set in InitializeComponent and
        /// OnSaveComponents, or the entry assigned through WorkItemEntry.
        /// </summary>
        private BindingSource workItemEntryBindingSource;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine1;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel xrLabel15;
        private XRLabel xrLabel12;
    }
}
