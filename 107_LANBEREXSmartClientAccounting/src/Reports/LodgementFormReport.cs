/*
 * Prints one lodgement record as a form with a letterhead. A caller passes a
 * LodgementFormReportData to SetData, which makes it the binding source's data and builds the
 * pages at once. Table cells bind to paths under "Lodgement", for example "Lodgement.Amount",
 * which are resolved against that binding source. CompactLetterhead can swap the page-header
 * subreport, and it should be set before SetData, because CreateDocument renders with whatever
 * letterhead source is current at that moment.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraReports.UI;

#pragma warning disable 1591

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The PageHeader band holds the letterhead subreport, and PageFooter holds a label, page info
    /// and a line. The Level 0 DetailReport band holds Detail1 with the three data tables.
    /// </summary>
    public class LodgementFormReport : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        /// <summary>
        /// This is the report's DataSource. At design time it holds the LodgementFormReportData
        /// type, and after SetData it holds the instance that the bindings read.
        /// </summary>
        private System.Windows.Forms.BindingSource lodgementBindingSource;
        /// <summary>
        /// This is disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        /// <summary>
        /// This subreport sits in the page header. Its source starts as a new
        /// SmallLetterheadReport, and the CompactLetterhead setter replaces it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport xrLetterhead;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableRow xrTableRow22;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableRow xrTableRow24;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableRow xrTableRow25;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell49;
        private XRTableRow xrTableRow26;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell51;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        public LodgementFormReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calling this again rebuilds the document with the new data.
        /// </summary>
        public void SetData(LodgementFormReportData data)
        {
            lodgementBindingSource.DataSource = data;
            // This must come after the assignment, otherwise the generated pages would be built
            // from the previous data source.
            CreateDocument();
        }

        /// <summary>
        /// The property is write-only. It changes only the subreport source and does not regenerate
        /// an existing document.
        /// </summary>
        [ReportDependency("report://BusinessCore/CompactLetterhead")]
        public XtraReport CompactLetterhead
        {
            set => xrLetterhead.ReportSource = value;
        }

        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);
            // The type replaces the live instance so that the saved layout keeps only the schema.
            // This also clears the loaded data from this report object, so SetData has to run
            // again before the next render.
            lodgementBindingSource.DataSource = typeof(LodgementFormReportData);
            e.Components.Add(lodgementBindingSource);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Creates every control, puts cells into rows, rows into tables, and tables and controls
        /// into bands. Size, position and text come from resources through ApplyResources. Amount
        /// uses {0:c2}, so under en-US culture 1234.5 prints as "$1,234.50". ReceivedOn and
        /// LodgedOn use {0:d}, the culture's short date. The BeginInit and EndInit calls around the
        /// setup hold back the table and binding-source updates until the whole layout is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LodgementFormReport));
            xrTableRow7 = new XRTableRow();
            xrTableCell13 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            xrTableCell38 = new XRTableCell();
            xrTableCell31 = new XRTableCell();
            xrLabel2 = new XRLabel();
            xrTableCell4 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableRow9 = new XRTableRow();
            xrTableCell17 = new XRTableCell();
            xrTableCell18 = new XRTableCell();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableRow5 = new XRTableRow();
            xrTableCell9 = new XRTableCell();
            xrTableRow6 = new XRTableRow();
            xrTableCell11 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            xrTableRow19 = new XRTableRow();
            xrTableCell37 = new XRTableCell();
            xrTableRow20 = new XRTableRow();
            xrTableCell39 = new XRTableCell();
            xrTableCell40 = new XRTableCell();
            xrTableRow10 = new XRTableRow();
            xrTableCell19 = new XRTableCell();
            xrTableCell20 = new XRTableCell();
            xrTableRow2 = new XRTableRow();
            xrTableCell3 = new XRTableCell();
            xrTableRow3 = new XRTableRow();
            xrTableCell5 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableRow14 = new XRTableRow();
            xrTableCell27 = new XRTableCell();
            xrTableCell28 = new XRTableCell();
            PageFooter = new PageFooterBand();
            xrPageInfo1 = new XRPageInfo();
            xrLine1 = new XRLine();
            xrTableCell22 = new XRTableCell();
            bottomMarginBand1 = new BottomMarginBand();
            xrLabel1 = new XRLabel();
            xrTableRow16 = new XRTableRow();
            xrTableCell32 = new XRTableCell();
            Detail1 = new DetailBand();
            xrTable3 = new XRTable();
            xrTableRow21 = new XRTableRow();
            xrTableCell41 = new XRTableCell();
            xrTableRow18 = new XRTableRow();
            xrTableCell35 = new XRTableCell();
            xrTableCell36 = new XRTableCell();
            xrTableRow4 = new XRTableRow();
            xrTableCell7 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableRow8 = new XRTableRow();
            xrTableCell15 = new XRTableCell();
            xrTableCell16 = new XRTableCell();
            xrTableRow22 = new XRTableRow();
            xrTableCell42 = new XRTableCell();
            xrTableCell43 = new XRTableCell();
            xrTableRow23 = new XRTableRow();
            xrTableCell44 = new XRTableCell();
            xrTableCell45 = new XRTableCell();
            xrTableRow24 = new XRTableRow();
            xrTableCell46 = new XRTableCell();
            xrTableCell47 = new XRTableCell();
            xrTableRow25 = new XRTableRow();
            xrTableCell48 = new XRTableCell();
            xrTableCell49 = new XRTableCell();
            xrTableRow26 = new XRTableRow();
            xrTableCell50 = new XRTableCell();
            xrTableCell51 = new XRTableCell();
            xrTable2 = new XRTable();
            xrTableRow11 = new XRTableRow();
            xrTableCell21 = new XRTableCell();
            topMarginBand1 = new TopMarginBand();
            DetailReport = new DetailReportBand();
            PageHeader = new PageHeaderBand();
            xrLetterhead = new XRSubreport();
            Detail = new DetailBand();
            lodgementBindingSource = new System.Windows.Forms.BindingSource();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lodgementBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // xrTableRow7
            // 
            xrTableRow7.Cells.AddRange(new XRTableCell[] { xrTableCell13, xrTableCell14 });
            xrTableRow7.Name = "xrTableRow7";
            resources.ApplyResources(xrTableRow7, "xrTableRow7");
            // 
            // xrTableCell13
            // 
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.StylePriority.UseFont = false;
            // 
            // xrTableCell14
            // 
            xrTableCell14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Amount", "{0:c2}") });
            resources.ApplyResources(xrTableCell14, "xrTableCell14");
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.StylePriority.UseFont = false;
            // 
            // xrTableCell38
            // 
            xrTableCell38.Name = "xrTableCell38";
            resources.ApplyResources(xrTableCell38, "xrTableCell38");
            // 
            // xrTableCell31
            // 
            resources.ApplyResources(xrTableCell31, "xrTableCell31");
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.StylePriority.UseFont = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseFont = false;
            // 
            // xrTableCell4
            // 
            xrTableCell4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.OtherEntityName") });
            xrTableCell4.Name = "xrTableCell4";
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            // 
            // xrTableCell10
            // 
            xrTableCell10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.ReceivedOn", "{0:d}") });
            xrTableCell10.Name = "xrTableCell10";
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            // 
            // xrTableRow9
            // 
            xrTableRow9.Cells.AddRange(new XRTableCell[] { xrTableCell17, xrTableCell18 });
            xrTableRow9.Name = "xrTableRow9";
            resources.ApplyResources(xrTableRow9, "xrTableRow9");
            // 
            // xrTableCell17
            // 
            resources.ApplyResources(xrTableCell17, "xrTableCell17");
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.StylePriority.UseFont = false;
            // 
            // xrTableCell18
            // 
            xrTableCell18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.LodgedBy.Entity.FullName") });
            xrTableCell18.Name = "xrTableCell18";
            resources.ApplyResources(xrTableCell18, "xrTableCell18");
            // 
            // xrTable1
            // 
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1, xrTableRow5, xrTableRow6, xrTableRow19, xrTableRow20, xrTableRow10, xrTableRow2, xrTableRow3, xrTableRow14, xrTableRow7 });
            xrTable1.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell2 });
            xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            // 
            // xrTableCell1
            // 
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseFont = false;
            // 
            // xrTableCell2
            // 
            xrTableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.LodgementID") });
            xrTableCell2.Name = "xrTableCell2";
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            // 
            // xrTableRow5
            // 
            xrTableRow5.Cells.AddRange(new XRTableCell[] { xrTableCell9, xrTableCell10 });
            xrTableRow5.Name = "xrTableRow5";
            resources.ApplyResources(xrTableRow5, "xrTableRow5");
            // 
            // xrTableCell9
            // 
            resources.ApplyResources(xrTableCell9, "xrTableCell9");
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseFont = false;
            // 
            // xrTableRow6
            // 
            xrTableRow6.Cells.AddRange(new XRTableCell[] { xrTableCell11, xrTableCell12 });
            xrTableRow6.Name = "xrTableRow6";
            resources.ApplyResources(xrTableRow6, "xrTableRow6");
            // 
            // xrTableCell11
            // 
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.StylePriority.UseFont = false;
            // 
            // xrTableCell12
            // 
            xrTableCell12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.ReceivedBy.Entity.FullName") });
            xrTableCell12.Name = "xrTableCell12";
            resources.ApplyResources(xrTableCell12, "xrTableCell12");
            // 
            // xrTableRow19
            // 
            xrTableRow19.Cells.AddRange(new XRTableCell[] { xrTableCell37, xrTableCell38 });
            xrTableRow19.Name = "xrTableRow19";
            resources.ApplyResources(xrTableRow19, "xrTableRow19");
            // 
            // xrTableCell37
            // 
            xrTableCell37.Name = "xrTableCell37";
            resources.ApplyResources(xrTableCell37, "xrTableCell37");
            // 
            // xrTableRow20
            // 
            xrTableRow20.Cells.AddRange(new XRTableCell[] { xrTableCell39, xrTableCell40 });
            xrTableRow20.Name = "xrTableRow20";
            resources.ApplyResources(xrTableRow20, "xrTableRow20");
            // 
            // xrTableCell39
            // 
            resources.ApplyResources(xrTableCell39, "xrTableCell39");
            xrTableCell39.Name = "xrTableCell39";
            xrTableCell39.StylePriority.UseFont = false;
            // 
            // xrTableCell40
            // 
            xrTableCell40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Payment.Summary") });
            xrTableCell40.Name = "xrTableCell40";
            resources.ApplyResources(xrTableCell40, "xrTableCell40");
            // 
            // xrTableRow10
            // 
            xrTableRow10.Cells.AddRange(new XRTableCell[] { xrTableCell19, xrTableCell20 });
            xrTableRow10.Name = "xrTableRow10";
            resources.ApplyResources(xrTableRow10, "xrTableRow10");
            // 
            // xrTableCell19
            // 
            resources.ApplyResources(xrTableCell19, "xrTableCell19");
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.StylePriority.UseFont = false;
            // 
            // xrTableCell20
            // 
            xrTableCell20.Name = "xrTableCell20";
            resources.ApplyResources(xrTableCell20, "xrTableCell20");
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell3, xrTableCell4 });
            xrTableRow2.Name = "xrTableRow2";
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            // 
            // xrTableCell3
            // 
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UseFont = false;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new XRTableCell[] { xrTableCell5, xrTableCell6 });
            xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(xrTableRow3, "xrTableRow3");
            // 
            // xrTableCell5
            // 
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseFont = false;
            // 
            // xrTableCell6
            // 
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.OtherEntityAddress") });
            xrTableCell6.Multiline = true;
            xrTableCell6.Name = "xrTableCell6";
            resources.ApplyResources(xrTableCell6, "xrTableCell6");
            // 
            // xrTableRow14
            // 
            xrTableRow14.Cells.AddRange(new XRTableCell[] { xrTableCell27, xrTableCell28 });
            xrTableRow14.Name = "xrTableRow14";
            resources.ApplyResources(xrTableRow14, "xrTableRow14");
            // 
            // xrTableCell27
            // 
            resources.ApplyResources(xrTableCell27, "xrTableCell27");
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.StylePriority.UseFont = false;
            // 
            // xrTableCell28
            // 
            xrTableCell28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.AllocationMemo") });
            xrTableCell28.Multiline = true;
            xrTableCell28.Name = "xrTableCell28";
            resources.ApplyResources(xrTableCell28, "xrTableCell28");
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrLabel2, xrPageInfo1, xrLine1 });
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPageInfo1
            // 
            resources.ApplyResources(xrPageInfo1, "xrPageInfo1");
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // xrLine1
            // 
            resources.ApplyResources(xrLine1, "xrLine1");
            xrLine1.Name = "xrLine1";
            // 
            // xrTableCell22
            // 
            xrTableCell22.Multiline = true;
            xrTableCell22.Name = "xrTableCell22";
            resources.ApplyResources(xrTableCell22, "xrTableCell22");
            // 
            // bottomMarginBand1
            // 
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrTableRow16
            // 
            xrTableRow16.Cells.AddRange(new XRTableCell[] { xrTableCell31, xrTableCell32 });
            xrTableRow16.Name = "xrTableRow16";
            resources.ApplyResources(xrTableRow16, "xrTableRow16");
            // 
            // xrTableCell32
            // 
            xrTableCell32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.LodgedOn", "{0:d}") });
            xrTableCell32.Name = "xrTableCell32";
            resources.ApplyResources(xrTableCell32, "xrTableCell32");
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrTable3, xrTable1, xrTable2 });
            resources.ApplyResources(Detail1, "Detail1");
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrTable3
            // 
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new XRTableRow[] { xrTableRow21, xrTableRow18, xrTableRow4, xrTableRow8, xrTableRow22, xrTableRow23, xrTableRow24, xrTableRow25, xrTableRow26 });
            // 
            // xrTableRow21
            // 
            xrTableRow21.Cells.AddRange(new XRTableCell[] { xrTableCell41 });
            xrTableRow21.Name = "xrTableRow21";
            resources.ApplyResources(xrTableRow21, "xrTableRow21");
            // 
            // xrTableCell41
            // 
            resources.ApplyResources(xrTableCell41, "xrTableCell41");
            xrTableCell41.Name = "xrTableCell41";
            xrTableCell41.StylePriority.UseFont = false;
            // 
            // xrTableRow18
            // 
            xrTableRow18.Cells.AddRange(new XRTableCell[] { xrTableCell35, xrTableCell36 });
            xrTableRow18.Name = "xrTableRow18";
            resources.ApplyResources(xrTableRow18, "xrTableRow18");
            // 
            // xrTableCell35
            // 
            resources.ApplyResources(xrTableCell35, "xrTableCell35");
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.StylePriority.UseFont = false;
            // 
            // xrTableCell36
            // 
            xrTableCell36.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Reason") });
            xrTableCell36.Name = "xrTableCell36";
            resources.ApplyResources(xrTableCell36, "xrTableCell36");
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new XRTableCell[] { xrTableCell7, xrTableCell8 });
            xrTableRow4.Name = "xrTableRow4";
            resources.ApplyResources(xrTableRow4, "xrTableRow4");
            // 
            // xrTableCell7
            // 
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseFont = false;
            // 
            // xrTableCell8
            // 
            xrTableCell8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Memo") });
            xrTableCell8.Multiline = true;
            xrTableCell8.Name = "xrTableCell8";
            resources.ApplyResources(xrTableCell8, "xrTableCell8");
            // 
            // xrTableRow8
            // 
            xrTableRow8.Cells.AddRange(new XRTableCell[] { xrTableCell15, xrTableCell16 });
            xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(xrTableRow8, "xrTableRow8");
            // 
            // xrTableCell15
            // 
            resources.ApplyResources(xrTableCell15, "xrTableCell15");
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseFont = false;
            // 
            // xrTableCell16
            // 
            xrTableCell16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.TypeName") });
            xrTableCell16.Name = "xrTableCell16";
            resources.ApplyResources(xrTableCell16, "xrTableCell16");
            // 
            // xrTableRow22
            // 
            xrTableRow22.Cells.AddRange(new XRTableCell[] { xrTableCell42, xrTableCell43 });
            xrTableRow22.Name = "xrTableRow22";
            resources.ApplyResources(xrTableRow22, "xrTableRow22");
            // 
            // xrTableCell42
            // 
            resources.ApplyResources(xrTableCell42, "xrTableCell42");
            xrTableCell42.Name = "xrTableCell42";
            xrTableCell42.StylePriority.UseFont = false;
            // 
            // xrTableCell43
            // 
            xrTableCell43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.AllocationTargetName") });
            xrTableCell43.Name = "xrTableCell43";
            resources.ApplyResources(xrTableCell43, "xrTableCell43");
            // 
            // xrTableRow23
            // 
            xrTableRow23.Cells.AddRange(new XRTableCell[] { xrTableCell44, xrTableCell45 });
            xrTableRow23.Name = "xrTableRow23";
            resources.ApplyResources(xrTableRow23, "xrTableRow23");
            // 
            // xrTableCell44
            // 
            resources.ApplyResources(xrTableCell44, "xrTableCell44");
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.StylePriority.UseFont = false;
            // 
            // xrTableCell45
            // 
            xrTableCell45.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Matter.ClientName") });
            xrTableCell45.Name = "xrTableCell45";
            resources.ApplyResources(xrTableCell45, "xrTableCell45");
            // 
            // xrTableRow24
            // 
            xrTableRow24.Cells.AddRange(new XRTableCell[] { xrTableCell46, xrTableCell47 });
            xrTableRow24.Name = "xrTableRow24";
            resources.ApplyResources(xrTableRow24, "xrTableRow24");
            // 
            // xrTableCell46
            // 
            resources.ApplyResources(xrTableCell46, "xrTableCell46");
            xrTableCell46.Name = "xrTableCell46";
            xrTableCell46.StylePriority.UseFont = false;
            // 
            // xrTableCell47
            // 
            xrTableCell47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Matter.MatterNumber") });
            xrTableCell47.Name = "xrTableCell47";
            resources.ApplyResources(xrTableCell47, "xrTableCell47");
            // 
            // xrTableRow25
            // 
            xrTableRow25.Cells.AddRange(new XRTableCell[] { xrTableCell48, xrTableCell49 });
            xrTableRow25.Name = "xrTableRow25";
            resources.ApplyResources(xrTableRow25, "xrTableRow25");
            // 
            // xrTableCell48
            // 
            resources.ApplyResources(xrTableCell48, "xrTableCell48");
            xrTableCell48.Name = "xrTableCell48";
            xrTableCell48.StylePriority.UseFont = false;
            // 
            // xrTableCell49
            // 
            xrTableCell49.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Matter.Details") });
            xrTableCell49.Name = "xrTableCell49";
            resources.ApplyResources(xrTableCell49, "xrTableCell49");
            // 
            // xrTableRow26
            // 
            xrTableRow26.Cells.AddRange(new XRTableCell[] { xrTableCell50, xrTableCell51 });
            xrTableRow26.Name = "xrTableRow26";
            resources.ApplyResources(xrTableRow26, "xrTableRow26");
            // 
            // xrTableCell50
            // 
            resources.ApplyResources(xrTableCell50, "xrTableCell50");
            xrTableCell50.Name = "xrTableCell50";
            xrTableCell50.StylePriority.UseFont = false;
            // 
            // xrTableCell51
            // 
            xrTableCell51.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lodgement.Invoice.DisplayName") });
            xrTableCell51.Name = "xrTableCell51";
            resources.ApplyResources(xrTableCell51, "xrTableCell51");
            // 
            // xrTable2
            // 
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow9, xrTableRow16, xrTableRow11 });
            // 
            // xrTableRow11
            // 
            xrTableRow11.Cells.AddRange(new XRTableCell[] { xrTableCell21, xrTableCell22 });
            xrTableRow11.Name = "xrTableRow11";
            resources.ApplyResources(xrTableRow11, "xrTableRow11");
            // 
            // xrTableCell21
            // 
            resources.ApplyResources(xrTableCell21, "xrTableCell21");
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.StylePriority.UseFont = false;
            // 
            // topMarginBand1
            // 
            topMarginBand1.Name = "topMarginBand1";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrLetterhead });
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLetterhead
            // 
            xrLetterhead.CanShrink = true;
            resources.ApplyResources(xrLetterhead, "xrLetterhead");
            xrLetterhead.Name = "xrLetterhead";
            xrLetterhead.ReportSource = new LANBEREX.SmartClient.BusinessCore.Reports.SmallLetterheadReport();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel1 });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.StylePriority.UseFont = false;
            // 
            // lodgementBindingSource
            // 
            lodgementBindingSource.DataSource = typeof(LodgementFormReportData);
            // 
            // LodgementFormReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, PageHeader, PageFooter, DetailReport, topMarginBand1, bottomMarginBand1 });
            DataSource = lodgementBindingSource;
            resources.ApplyResources(this, "$this");
            Version = "18.1";
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lodgementBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();

        }

        #endregion

    }
}
