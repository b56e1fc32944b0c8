using SelbeRa.SmartClient.Accounting.Report.Controllers;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    partial class MatterBillingReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterBillingReport));
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            XRSummary xrSummary9 = new XRSummary();
            XRSummary xrSummary10 = new XRSummary();
            XRSummary xrSummary11 = new XRSummary();
            XRSummary xrSummary12 = new XRSummary();
            XRSummary xrSummary13 = new XRSummary();
            XRSummary xrSummary14 = new XRSummary();
            XRSummary xrSummary15 = new XRSummary();
            XRSummary xrSummary16 = new XRSummary();
            XRSummary xrSummary17 = new XRSummary();
            XRSummary xrSummary18 = new XRSummary();
            XRSummary xrSummary19 = new XRSummary();
            XRSummary xrSummary20 = new XRSummary();
            XRSummary xrSummary21 = new XRSummary();
            XRSummary xrSummary22 = new XRSummary();
            XRSummary xrSummary23 = new XRSummary();
            XRSummary xrSummary24 = new XRSummary();
            XRSummary xrSummary25 = new XRSummary();
            XRSummary xrSummary26 = new XRSummary();
            XRSummary xrSummary27 = new XRSummary();
            XRSummary xrSummary28 = new XRSummary();
            XRSummary xrSummary29 = new XRSummary();
            XRSummary xrSummary30 = new XRSummary();
            XRSummary xrSummary31 = new XRSummary();
            XRSummary xrSummary32 = new XRSummary();
            XRSummary xrSummary33 = new XRSummary();
            Detail = new DetailBand();
            xrLabel2 = new XRLabel();
            PageFooter = new PageFooterBand();
            xrPageInfo2 = new XRPageInfo();
            xrPageInfo1 = new XRPageInfo();
            xrLine1 = new XRLine();
            xrLabel3 = new XRLabel();
            xrPageFooter = new XRSubreport();
            xrLabel1 = new XRLabel();
            xrLetterhead = new XRSubreport();
            PageHeader = new PageHeaderBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell69 = new XRTableCell();
            xrTableCell54 = new XRTableCell();
            xrTableCell70 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell39 = new XRTableCell();
            xrTableCell34 = new XRTableCell();
            xrTableCell41 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            xrTableCell43 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell16 = new XRTableCell();
            xrTableCell44 = new XRTableCell();
            xrTableCell46 = new XRTableCell();
            Level2GroupFooter = new GroupFooterBand();
            xrTable5 = new XRTable();
            xrTableRow18 = new XRTableRow();
            xrTableCell78 = new XRTableCell();
            xrTableCell79 = new XRTableCell();
            xrTableCell80 = new XRTableCell();
            xrTableCell81 = new XRTableCell();
            xrTableCell82 = new XRTableCell();
            xrTableCell83 = new XRTableCell();
            xrTableCell88 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell22 = new XRTableCell();
            xrTableCell89 = new XRTableCell();
            xrTableCell91 = new XRTableCell();
            ReportFooter = new ReportFooterBand();
            xrReportFooter = new XRSubreport();
            Level2GroupHeader = new GroupHeaderBand();
            Level2ClientGroupLabel = new XRTable();
            xrTableRow17 = new XRTableRow();
            xrTableCell77 = new XRTableCell();
            Level2MatterGroupLabel = new XRTable();
            xrTableRow16 = new XRTableRow();
            xrTableCell75 = new XRTableCell();
            xrTableCell76 = new XRTableCell();
            Level1GroupHeader = new GroupHeaderBand();
            xrLabel4 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrTable2 = new XRTable();
            xrTableRow5 = new XRTableRow();
            xrTableCell28 = new XRTableCell();
            xrTableCell18 = new XRTableCell();
            xrTableCell25 = new XRTableCell();
            xrTableCell19 = new XRTableCell();
            xrTableRow6 = new XRTableRow();
            xrTableCell4 = new XRTableCell();
            xrTableCell72 = new XRTableCell();
            xrTableCell21 = new XRTableCell();
            xrTableCell30 = new XRTableCell();
            xrTableCell32 = new XRTableCell();
            xrTableCell37 = new XRTableCell();
            xrTableCell26 = new XRTableCell();
            xrTableCell33 = new XRTableCell();
            xrTableCell92 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell29 = new XRTableCell();
            Level1GroupFooter = new GroupFooterBand();
            xrTable6 = new XRTable();
            xrTableRow19 = new XRTableRow();
            Level1SubtotalLabel = new XRTableCell();
            xrTableCell93 = new XRTableCell();
            xrTableCell94 = new XRTableCell();
            xrTableCell95 = new XRTableCell();
            xrTableCell96 = new XRTableCell();
            xrTableCell97 = new XRTableCell();
            xrTableCell102 = new XRTableCell();
            xrTableCell31 = new XRTableCell();
            xrTableCell35 = new XRTableCell();
            xrTableCell103 = new XRTableCell();
            xrTableCell105 = new XRTableCell();
            GroupFooter3 = new GroupFooterBand();
            xrTable3 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell55 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell47 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableCell13 = new XRTableCell();
            xrTableCell24 = new XRTableCell();
            xrTableCell27 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            xrTableCell52 = new XRTableCell();
            reportBindingSource = new System.Windows.Forms.BindingSource(components);
            xrControlStyle1 = new XRControlStyle();
            UnbilledTax = new CalculatedField();
            UnbilledTotal = new CalculatedField();
            BilledTax = new CalculatedField();
            BilledTotal = new CalculatedField();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrTable4 = new XRTable();
            xrTableRow3 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell15 = new XRTableCell();
            xrTableRow4 = new XRTableRow();
            xrTableCell20 = new XRTableCell();
            xrTableCell23 = new XRTableCell();
            xrTableRow13 = new XRTableRow();
            xrTableCell65 = new XRTableCell();
            xrTableCell66 = new XRTableCell();
            xrTableRow14 = new XRTableRow();
            xrTableCell51 = new XRTableCell();
            xrTableCell71 = new XRTableCell();
            xrTableRow15 = new XRTableRow();
            xrTableCell73 = new XRTableCell();
            xrTableCell74 = new XRTableCell();
            xrTableRow10 = new XRTableRow();
            xrTableCell59 = new XRTableCell();
            xrTableCell60 = new XRTableCell();
            xrTableRow11 = new XRTableRow();
            xrTableCell61 = new XRTableCell();
            xrTableCell62 = new XRTableCell();
            xrTableRow12 = new XRTableRow();
            xrTableCell63 = new XRTableCell();
            xrTableCell64 = new XRTableCell();
            xrTableRow9 = new XRTableRow();
            xrTableCell57 = new XRTableCell();
            xrTableCell58 = new XRTableCell();
            xrTableRow7 = new XRTableRow();
            xrTableCell17 = new XRTableCell();
            xrTableCell36 = new XRTableCell();
            xrTableRow8 = new XRTableRow();
            xrTableCell53 = new XRTableCell();
            xrTableCell56 = new XRTableCell();
            xrTableRow20 = new XRTableRow();
            xrTableCell38 = new XRTableCell();
            xrTableCell40 = new XRTableCell();
            ReportHeader1 = new ReportHeaderBand();
            DaysSinceLastBill = new CalculatedField();
            topMarginBand1 = new TopMarginBand();
            bottomMarginBand1 = new BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Level2ClientGroupLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Level2MatterGroupLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)reportBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrPageInfo2, xrPageInfo1, xrLine1, xrLabel3, xrPageFooter });
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            PageFooter.StylePriority.UseTextAlignment = false;
            // 
            // xrPageInfo2
            // 
            resources.ApplyResources(xrPageInfo2, "xrPageInfo2");
            xrPageInfo2.Name = "xrPageInfo2";
            xrPageInfo2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo2.PageInfo = PageInfo.DateTime;
            xrPageInfo2.StylePriority.UseFont = false;
            xrPageInfo2.StylePriority.UseTextAlignment = false;
            // 
            // xrPageInfo1
            // 
            resources.ApplyResources(xrPageInfo1, "xrPageInfo1");
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // xrLine1
            // 
            resources.ApplyResources(xrLine1, "xrLine1");
            xrLine1.Name = "xrLine1";
            // 
            // xrLabel3
            // 
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.StylePriority.UseFont = false;
            // 
            // xrPageFooter
            // 
            xrPageFooter.CanShrink = true;
            resources.ApplyResources(xrPageFooter, "xrPageFooter");
            xrPageFooter.Name = "xrPageFooter";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLetterhead
            // 
            xrLetterhead.CanShrink = true;
            resources.ApplyResources(xrLetterhead, "xrLetterhead");
            xrLetterhead.Name = "xrLetterhead";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrLetterhead });
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            PageHeader.PrintOn = PrintOnPages.NotWithReportFooter;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, Level2GroupFooter, ReportFooter, Level2GroupHeader, Level1GroupHeader, GroupHeader3, Level1GroupFooter, GroupFooter3 });
            DetailReport.DataMember = "MatterSummaries";
            DetailReport.DataSource = reportBindingSource;
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";
            DetailReport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrTable1 });
            resources.ApplyResources(Detail1, "Detail1");
            Detail1.Name = "Detail1";
            Detail1.SortFields.AddRange(new GroupField[] { new GroupField("MatterNumber", XRColumnSortOrder.Ascending) });
            // 
            // xrTable1
            // 
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Borders = BorderSide.Bottom;
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.StylePriority.UseBorderColor = false;
            xrTable1.StylePriority.UseBorders = false;
            xrTable1.StylePriority.UsePadding = false;
            xrTable1.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell69, xrTableCell54, xrTableCell70, xrTableCell3, xrTableCell39, xrTableCell34, xrTableCell41, xrTableCell12, xrTableCell43, xrTableCell7, xrTableCell16, xrTableCell44, xrTableCell46 });
            xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            // 
            // xrTableCell69
            // 
            xrTableCell69.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.MatterNumber") });
            xrTableCell69.Name = "xrTableCell69";
            xrTableCell69.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell69.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell69, "xrTableCell69");
            // 
            // xrTableCell54
            // 
            xrTableCell54.CanGrow = false;
            xrTableCell54.Multiline = true;
            xrTableCell54.Name = "xrTableCell54";
            xrTableCell54.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell54.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell54, "xrTableCell54");
            // 
            // xrTableCell70
            // 
            resources.ApplyResources(xrTableCell70, "xrTableCell70");
            xrTableCell70.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledHours", "{0:n1}") });
            xrTableCell70.Name = "xrTableCell70";
            xrTableCell70.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell70.StylePriority.UseBackColor = false;
            // 
            // xrTableCell3
            // 
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            xrTableCell3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledFees", "{0:n2}") });
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell3.StylePriority.UseBackColor = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UsePadding = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary1, "xrSummary1");
            xrTableCell3.Summary = xrSummary1;
            // 
            // xrTableCell39
            // 
            resources.ApplyResources(xrTableCell39, "xrTableCell39");
            xrTableCell39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledExpenses", "{0:n2}") });
            xrTableCell39.Name = "xrTableCell39";
            xrTableCell39.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell39.StylePriority.UseBackColor = false;
            xrTableCell39.StylePriority.UseFont = false;
            xrTableCell39.StylePriority.UsePadding = false;
            xrTableCell39.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary2, "xrSummary2");
            xrTableCell39.Summary = xrSummary2;
            // 
            // xrTableCell34
            // 
            resources.ApplyResources(xrTableCell34, "xrTableCell34");
            xrTableCell34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTax", "{0:n2}") });
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell34.StylePriority.UseBackColor = false;
            resources.ApplyResources(xrSummary3, "xrSummary3");
            xrTableCell34.Summary = xrSummary3;
            // 
            // xrTableCell41
            // 
            resources.ApplyResources(xrTableCell41, "xrTableCell41");
            xrTableCell41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTotal", "{0:n2}") });
            xrTableCell41.Name = "xrTableCell41";
            xrTableCell41.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell41.StylePriority.UseBackColor = false;
            xrTableCell41.StylePriority.UseFont = false;
            resources.ApplyResources(xrSummary4, "xrSummary4");
            xrTableCell41.Summary = xrSummary4;
            // 
            // xrTableCell12
            // 
            resources.ApplyResources(xrTableCell12, "xrTableCell12");
            xrTableCell12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.EstimatedFee", "{0:n2}") });
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell12.StylePriority.UseBackColor = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary5, "xrSummary5");
            xrTableCell12.Summary = xrSummary5;
            // 
            // xrTableCell43
            // 
            resources.ApplyResources(xrTableCell43, "xrTableCell43");
            xrTableCell43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.EstimatedDisbursement", "{0:n2}") });
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell43.StylePriority.UseBackColor = false;
            xrTableCell43.StylePriority.UseFont = false;
            resources.ApplyResources(xrSummary6, "xrSummary6");
            xrTableCell43.Summary = xrSummary6;
            // 
            // xrTableCell7
            // 
            xrTableCell7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.DebtorBalance", "{0:n2}") });
            xrTableCell7.Name = "xrTableCell7";
            resources.ApplyResources(xrSummary7, "xrSummary7");
            xrTableCell7.Summary = xrSummary7;
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            // 
            // xrTableCell16
            // 
            xrTableCell16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.ExposureValue", "{0:n2}") });
            xrTableCell16.Name = "xrTableCell16";
            resources.ApplyResources(xrSummary8, "xrSummary8");
            xrTableCell16.Summary = xrSummary8;
            resources.ApplyResources(xrTableCell16, "xrTableCell16");
            // 
            // xrTableCell44
            // 
            xrTableCell44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.TrustBalance", "{0:$#,##0.00 DR;$#,##0.00;-}") });
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrSummary9, "xrSummary9");
            xrTableCell44.Summary = xrSummary9;
            resources.ApplyResources(xrTableCell44, "xrTableCell44");
            // 
            // xrTableCell46
            // 
            xrTableCell46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.LastBilledOn", "{0:d}") });
            xrTableCell46.Name = "xrTableCell46";
            xrTableCell46.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell46.Scripts.OnBeforePrint = "xrTableCell46_BeforePrint";
            xrTableCell46.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell46, "xrTableCell46");
            // 
            // Level2GroupFooter
            // 
            Level2GroupFooter.Controls.AddRange(new XRControl[] { xrTable5 });
            resources.ApplyResources(Level2GroupFooter, "Level2GroupFooter");
            Level2GroupFooter.Name = "Level2GroupFooter";
            // 
            // xrTable5
            // 
            xrTable5.BorderDashStyle = BorderDashStyle.Solid;
            xrTable5.Borders = BorderSide.Top;
            xrTable5.BorderWidth = 1F;
            resources.ApplyResources(xrTable5, "xrTable5");
            xrTable5.Name = "xrTable5";
            xrTable5.Rows.AddRange(new XRTableRow[] { xrTableRow18 });
            xrTable5.StylePriority.UseBorderDashStyle = false;
            xrTable5.StylePriority.UseBorders = false;
            xrTable5.StylePriority.UseBorderWidth = false;
            // 
            // xrTableRow18
            // 
            xrTableRow18.Cells.AddRange(new XRTableCell[] { xrTableCell78, xrTableCell79, xrTableCell80, xrTableCell81, xrTableCell82, xrTableCell83, xrTableCell88, xrTableCell11, xrTableCell22, xrTableCell89, xrTableCell91 });
            resources.ApplyResources(xrTableRow18, "xrTableRow18");
            xrTableRow18.Name = "xrTableRow18";
            xrTableRow18.StylePriority.UseFont = false;
            // 
            // xrTableCell78
            // 
            xrTableCell78.Name = "xrTableCell78";
            xrTableCell78.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell78.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell78, "xrTableCell78");
            // 
            // xrTableCell79
            // 
            resources.ApplyResources(xrTableCell79, "xrTableCell79");
            xrTableCell79.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledHours") });
            xrTableCell79.Name = "xrTableCell79";
            xrTableCell79.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell79.StylePriority.UseBackColor = false;
            xrTableCell79.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary10, "xrSummary10");
            xrSummary10.Running = SummaryRunning.Group;
            xrTableCell79.Summary = xrSummary10;
            // 
            // xrTableCell80
            // 
            resources.ApplyResources(xrTableCell80, "xrTableCell80");
            xrTableCell80.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledFees") });
            xrTableCell80.Name = "xrTableCell80";
            xrTableCell80.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            xrTableCell80.StylePriority.UseBackColor = false;
            xrTableCell80.StylePriority.UseFont = false;
            xrTableCell80.StylePriority.UsePadding = false;
            xrTableCell80.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary11, "xrSummary11");
            xrSummary11.Running = SummaryRunning.Group;
            xrTableCell80.Summary = xrSummary11;
            // 
            // xrTableCell81
            // 
            resources.ApplyResources(xrTableCell81, "xrTableCell81");
            xrTableCell81.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledExpenses") });
            xrTableCell81.Name = "xrTableCell81";
            xrTableCell81.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell81.StylePriority.UseBackColor = false;
            xrTableCell81.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary12, "xrSummary12");
            xrSummary12.Running = SummaryRunning.Group;
            xrTableCell81.Summary = xrSummary12;
            // 
            // xrTableCell82
            // 
            resources.ApplyResources(xrTableCell82, "xrTableCell82");
            xrTableCell82.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTax", "{0:c0}") });
            xrTableCell82.Name = "xrTableCell82";
            xrTableCell82.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell82.StylePriority.UseBackColor = false;
            xrTableCell82.StylePriority.UseFont = false;
            xrTableCell82.StylePriority.UsePadding = false;
            xrTableCell82.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary13, "xrSummary13");
            xrSummary13.Running = SummaryRunning.Group;
            xrTableCell82.Summary = xrSummary13;
            // 
            // xrTableCell83
            // 
            resources.ApplyResources(xrTableCell83, "xrTableCell83");
            xrTableCell83.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTotal", "{0:c0}") });
            xrTableCell83.Name = "xrTableCell83";
            xrTableCell83.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell83.StylePriority.UseBackColor = false;
            xrTableCell83.StylePriority.UseFont = false;
            xrTableCell83.StylePriority.UsePadding = false;
            xrTableCell83.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary14, "xrSummary14");
            xrSummary14.Running = SummaryRunning.Group;
            xrTableCell83.Summary = xrSummary14;
            // 
            // xrTableCell88
            // 
            xrTableCell88.Name = "xrTableCell88";
            xrTableCell88.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell88, "xrTableCell88");
            // 
            // xrTableCell11
            // 
            xrTableCell11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.DebtorBalance") });
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary15, "xrSummary15");
            xrSummary15.Running = SummaryRunning.Group;
            xrTableCell11.Summary = xrSummary15;
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            // 
            // xrTableCell22
            // 
            xrTableCell22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.ExposureValue") });
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary16, "xrSummary16");
            xrSummary16.Running = SummaryRunning.Group;
            xrTableCell22.Summary = xrSummary16;
            resources.ApplyResources(xrTableCell22, "xrTableCell22");
            // 
            // xrTableCell89
            // 
            resources.ApplyResources(xrTableCell89, "xrTableCell89");
            xrTableCell89.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.TrustBalance", "{0:$#,##0.00 DR;$#,##0.00;$0.00}") });
            xrTableCell89.Name = "xrTableCell89";
            xrTableCell89.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell89.StylePriority.UseBackColor = false;
            xrTableCell89.StylePriority.UseFont = false;
            xrTableCell89.StylePriority.UsePadding = false;
            xrTableCell89.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary17, "xrSummary17");
            xrSummary17.IgnoreNullValues = true;
            xrSummary17.Running = SummaryRunning.Group;
            xrTableCell89.Summary = xrSummary17;
            // 
            // xrTableCell91
            // 
            xrTableCell91.Multiline = true;
            xrTableCell91.Name = "xrTableCell91";
            xrTableCell91.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell91, "xrTableCell91");
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrReportFooter });
            resources.ApplyResources(ReportFooter, "ReportFooter");
            ReportFooter.Name = "ReportFooter";
            // 
            // xrReportFooter
            // 
            xrReportFooter.CanShrink = true;
            resources.ApplyResources(xrReportFooter, "xrReportFooter");
            xrReportFooter.Name = "xrReportFooter";
            // 
            // Level2GroupHeader
            // 
            Level2GroupHeader.Controls.AddRange(new XRControl[] { Level2ClientGroupLabel, Level2MatterGroupLabel });
            Level2GroupHeader.GroupFields.AddRange(new GroupField[] { new GroupField("ClientID", XRColumnSortOrder.Ascending) });
            resources.ApplyResources(Level2GroupHeader, "Level2GroupHeader");
            Level2GroupHeader.Name = "Level2GroupHeader";
            // 
            // Level2ClientGroupLabel
            // 
            resources.ApplyResources(Level2ClientGroupLabel, "Level2ClientGroupLabel");
            Level2ClientGroupLabel.Name = "Level2ClientGroupLabel";
            Level2ClientGroupLabel.Rows.AddRange(new XRTableRow[] { xrTableRow17 });
            Level2ClientGroupLabel.StylePriority.UseFont = false;
            // 
            // xrTableRow17
            // 
            xrTableRow17.Cells.AddRange(new XRTableCell[] { xrTableCell77 });
            xrTableRow17.Name = "xrTableRow17";
            resources.ApplyResources(xrTableRow17, "xrTableRow17");
            // 
            // xrTableCell77
            // 
            xrTableCell77.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.ClientName") });
            xrTableCell77.Name = "xrTableCell77";
            resources.ApplyResources(xrTableCell77, "xrTableCell77");
            // 
            // Level2MatterGroupLabel
            // 
            resources.ApplyResources(Level2MatterGroupLabel, "Level2MatterGroupLabel");
            Level2MatterGroupLabel.Name = "Level2MatterGroupLabel";
            Level2MatterGroupLabel.Rows.AddRange(new XRTableRow[] { xrTableRow16 });
            Level2MatterGroupLabel.StylePriority.UseFont = false;
            // 
            // xrTableRow16
            // 
            xrTableRow16.Cells.AddRange(new XRTableCell[] { xrTableCell75, xrTableCell76 });
            xrTableRow16.Name = "xrTableRow16";
            resources.ApplyResources(xrTableRow16, "xrTableRow16");
            // 
            // xrTableCell75
            // 
            xrTableCell75.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.MatterNumber") });
            xrTableCell75.Name = "xrTableCell75";
            resources.ApplyResources(xrTableCell75, "xrTableCell75");
            // 
            // xrTableCell76
            // 
            xrTableCell76.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.MatterName") });
            resources.ApplyResources(xrTableCell76, "xrTableCell76");
            xrTableCell76.Name = "xrTableCell76";
            xrTableCell76.StylePriority.UseFont = false;
            // 
            // Level1GroupHeader
            // 
            Level1GroupHeader.Controls.AddRange(new XRControl[] { xrLabel4 });
            Level1GroupHeader.GroupFields.AddRange(new GroupField[] { new GroupField("ActingPersonID", XRColumnSortOrder.Ascending) });
            resources.ApplyResources(Level1GroupHeader, "Level1GroupHeader");
            Level1GroupHeader.Level = 1;
            Level1GroupHeader.Name = "Level1GroupHeader";
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.ActingPerson") });
            resources.ApplyResources(xrLabel4, "xrLabel4");
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new XRControl[] { xrTable2 });
            resources.ApplyResources(GroupHeader3, "GroupHeader3");
            GroupHeader3.Level = 2;
            GroupHeader3.Name = "GroupHeader3";
            GroupHeader3.RepeatEveryPage = true;
            // 
            // xrTable2
            // 
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new PaddingInfo(5, 5, 5, 5, 100F);
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow5, xrTableRow6 });
            xrTable2.StylePriority.UseBorders = false;
            xrTable2.StylePriority.UseFont = false;
            xrTable2.StylePriority.UsePadding = false;
            // 
            // xrTableRow5
            // 
            xrTableRow5.Borders = BorderSide.Top;
            xrTableRow5.Cells.AddRange(new XRTableCell[] { xrTableCell28, xrTableCell18, xrTableCell25, xrTableCell19 });
            xrTableRow5.Name = "xrTableRow5";
            xrTableRow5.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableRow5, "xrTableRow5");
            // 
            // xrTableCell28
            // 
            xrTableCell28.Name = "xrTableCell28";
            xrTableCell28.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell28, "xrTableCell28");
            // 
            // xrTableCell18
            // 
            resources.ApplyResources(xrTableCell18, "xrTableCell18");
            xrTableCell18.Borders = BorderSide.Top;
            xrTableCell18.CanGrow = false;
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell18.StylePriority.UseBackColor = false;
            xrTableCell18.StylePriority.UseBorders = false;
            xrTableCell18.StylePriority.UseFont = false;
            xrTableCell18.StylePriority.UsePadding = false;
            xrTableCell18.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell25
            // 
            resources.ApplyResources(xrTableCell25, "xrTableCell25");
            xrTableCell25.Borders = BorderSide.Top;
            xrTableCell25.Name = "xrTableCell25";
            xrTableCell25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell25.StylePriority.UseBackColor = false;
            xrTableCell25.StylePriority.UseBorders = false;
            xrTableCell25.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell19
            // 
            resources.ApplyResources(xrTableCell19, "xrTableCell19");
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.StylePriority.UseBackColor = false;
            // 
            // xrTableRow6
            // 
            xrTableRow6.Borders = BorderSide.Bottom;
            xrTableRow6.Cells.AddRange(new XRTableCell[] { xrTableCell4, xrTableCell72, xrTableCell21, xrTableCell30, xrTableCell32, xrTableCell37, xrTableCell26, xrTableCell33, xrTableCell92, xrTableCell9, xrTableCell10, xrTableCell29 });
            xrTableRow6.Name = "xrTableRow6";
            xrTableRow6.Padding = new PaddingInfo(5, 5, 0, 0, 100F);
            xrTableRow6.StylePriority.UseBorders = false;
            xrTableRow6.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableRow6, "xrTableRow6");
            // 
            // xrTableCell4
            // 
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            // 
            // xrTableCell72
            // 
            resources.ApplyResources(xrTableCell72, "xrTableCell72");
            xrTableCell72.Name = "xrTableCell72";
            xrTableCell72.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell72.StylePriority.UseBackColor = false;
            xrTableCell72.StylePriority.UseBorders = false;
            xrTableCell72.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell21
            // 
            resources.ApplyResources(xrTableCell21, "xrTableCell21");
            xrTableCell21.CanGrow = false;
            xrTableCell21.Multiline = true;
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell21.StylePriority.UseBackColor = false;
            xrTableCell21.StylePriority.UseBorders = false;
            xrTableCell21.StylePriority.UseFont = false;
            xrTableCell21.StylePriority.UsePadding = false;
            xrTableCell21.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell30
            // 
            resources.ApplyResources(xrTableCell30, "xrTableCell30");
            xrTableCell30.Multiline = true;
            xrTableCell30.Name = "xrTableCell30";
            xrTableCell30.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell30.StylePriority.UseBackColor = false;
            xrTableCell30.StylePriority.UseBorders = false;
            xrTableCell30.StylePriority.UseFont = false;
            xrTableCell30.StylePriority.UsePadding = false;
            xrTableCell30.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell32
            // 
            resources.ApplyResources(xrTableCell32, "xrTableCell32");
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell32.StylePriority.UseBackColor = false;
            xrTableCell32.StylePriority.UseBorders = false;
            xrTableCell32.StylePriority.UsePadding = false;
            xrTableCell32.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell37
            // 
            resources.ApplyResources(xrTableCell37, "xrTableCell37");
            xrTableCell37.Name = "xrTableCell37";
            xrTableCell37.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell37.StylePriority.UseBackColor = false;
            xrTableCell37.StylePriority.UseBorders = false;
            xrTableCell37.StylePriority.UsePadding = false;
            xrTableCell37.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell26
            // 
            resources.ApplyResources(xrTableCell26, "xrTableCell26");
            xrTableCell26.Borders = BorderSide.Bottom;
            xrTableCell26.Multiline = true;
            xrTableCell26.Name = "xrTableCell26";
            xrTableCell26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell26.StylePriority.UseBackColor = false;
            xrTableCell26.StylePriority.UseBorders = false;
            xrTableCell26.StylePriority.UsePadding = false;
            xrTableCell26.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell33
            // 
            resources.ApplyResources(xrTableCell33, "xrTableCell33");
            xrTableCell33.Borders = BorderSide.Bottom;
            xrTableCell33.Multiline = true;
            xrTableCell33.Name = "xrTableCell33";
            xrTableCell33.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell33.StylePriority.UseBackColor = false;
            xrTableCell33.StylePriority.UseBorders = false;
            xrTableCell33.StylePriority.UsePadding = false;
            xrTableCell33.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell92
            // 
            resources.ApplyResources(xrTableCell92, "xrTableCell92");
            xrTableCell92.Name = "xrTableCell92";
            xrTableCell92.StylePriority.UseBackColor = false;
            xrTableCell92.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell9
            // 
            resources.ApplyResources(xrTableCell9, "xrTableCell9");
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseBackColor = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell10
            // 
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            xrTableCell10.Borders = BorderSide.Bottom;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell10.StylePriority.UseBackColor = false;
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UsePadding = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell29
            // 
            resources.ApplyResources(xrTableCell29, "xrTableCell29");
            xrTableCell29.Borders = BorderSide.Bottom;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell29.StylePriority.UseBackColor = false;
            xrTableCell29.StylePriority.UseBorders = false;
            xrTableCell29.StylePriority.UsePadding = false;
            xrTableCell29.StylePriority.UseTextAlignment = false;
            // 
            // Level1GroupFooter
            // 
            Level1GroupFooter.Controls.AddRange(new XRControl[] { xrTable6 });
            resources.ApplyResources(Level1GroupFooter, "Level1GroupFooter");
            Level1GroupFooter.Level = 1;
            Level1GroupFooter.Name = "Level1GroupFooter";
            // 
            // xrTable6
            // 
            xrTable6.BorderDashStyle = BorderDashStyle.Solid;
            xrTable6.Borders = BorderSide.Top;
            xrTable6.BorderWidth = 1F;
            resources.ApplyResources(xrTable6, "xrTable6");
            xrTable6.Name = "xrTable6";
            xrTable6.Rows.AddRange(new XRTableRow[] { xrTableRow19 });
            xrTable6.StylePriority.UseBorderDashStyle = false;
            xrTable6.StylePriority.UseBorders = false;
            xrTable6.StylePriority.UseBorderWidth = false;
            // 
            // xrTableRow19
            // 
            xrTableRow19.Cells.AddRange(new XRTableCell[] { Level1SubtotalLabel, xrTableCell93, xrTableCell94, xrTableCell95, xrTableCell96, xrTableCell97, xrTableCell102, xrTableCell31, xrTableCell35, xrTableCell103, xrTableCell105 });
            resources.ApplyResources(xrTableRow19, "xrTableRow19");
            xrTableRow19.Name = "xrTableRow19";
            xrTableRow19.StylePriority.UseFont = false;
            // 
            // Level1SubtotalLabel
            // 
            Level1SubtotalLabel.Name = "Level1SubtotalLabel";
            Level1SubtotalLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            Level1SubtotalLabel.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(Level1SubtotalLabel, "Level1SubtotalLabel");
            // 
            // xrTableCell93
            // 
            resources.ApplyResources(xrTableCell93, "xrTableCell93");
            xrTableCell93.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledHours") });
            xrTableCell93.Name = "xrTableCell93";
            xrTableCell93.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell93.StylePriority.UseBackColor = false;
            xrTableCell93.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary18, "xrSummary18");
            xrSummary18.Running = SummaryRunning.Group;
            xrTableCell93.Summary = xrSummary18;
            // 
            // xrTableCell94
            // 
            resources.ApplyResources(xrTableCell94, "xrTableCell94");
            xrTableCell94.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledFees") });
            xrTableCell94.Name = "xrTableCell94";
            xrTableCell94.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            xrTableCell94.StylePriority.UseBackColor = false;
            xrTableCell94.StylePriority.UseFont = false;
            xrTableCell94.StylePriority.UsePadding = false;
            xrTableCell94.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary19, "xrSummary19");
            xrSummary19.Running = SummaryRunning.Group;
            xrTableCell94.Summary = xrSummary19;
            // 
            // xrTableCell95
            // 
            resources.ApplyResources(xrTableCell95, "xrTableCell95");
            xrTableCell95.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledExpenses") });
            xrTableCell95.Name = "xrTableCell95";
            xrTableCell95.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell95.StylePriority.UseBackColor = false;
            xrTableCell95.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary20, "xrSummary20");
            xrSummary20.Running = SummaryRunning.Group;
            xrTableCell95.Summary = xrSummary20;
            // 
            // xrTableCell96
            // 
            resources.ApplyResources(xrTableCell96, "xrTableCell96");
            xrTableCell96.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTax", "{0:c0}") });
            xrTableCell96.Name = "xrTableCell96";
            xrTableCell96.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell96.StylePriority.UseBackColor = false;
            xrTableCell96.StylePriority.UseFont = false;
            xrTableCell96.StylePriority.UsePadding = false;
            xrTableCell96.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary21, "xrSummary21");
            xrSummary21.Running = SummaryRunning.Group;
            xrTableCell96.Summary = xrSummary21;
            // 
            // xrTableCell97
            // 
            resources.ApplyResources(xrTableCell97, "xrTableCell97");
            xrTableCell97.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTotal", "{0:c0}") });
            xrTableCell97.Name = "xrTableCell97";
            xrTableCell97.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell97.StylePriority.UseBackColor = false;
            xrTableCell97.StylePriority.UseFont = false;
            xrTableCell97.StylePriority.UsePadding = false;
            xrTableCell97.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary22, "xrSummary22");
            xrSummary22.Running = SummaryRunning.Group;
            xrTableCell97.Summary = xrSummary22;
            // 
            // xrTableCell102
            // 
            xrTableCell102.Name = "xrTableCell102";
            xrTableCell102.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell102, "xrTableCell102");
            // 
            // xrTableCell31
            // 
            xrTableCell31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.DebtorBalance") });
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary23, "xrSummary23");
            xrSummary23.Running = SummaryRunning.Group;
            xrTableCell31.Summary = xrSummary23;
            resources.ApplyResources(xrTableCell31, "xrTableCell31");
            // 
            // xrTableCell35
            // 
            xrTableCell35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.ExposureValue") });
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary24, "xrSummary24");
            xrSummary24.Running = SummaryRunning.Group;
            xrTableCell35.Summary = xrSummary24;
            resources.ApplyResources(xrTableCell35, "xrTableCell35");
            // 
            // xrTableCell103
            // 
            resources.ApplyResources(xrTableCell103, "xrTableCell103");
            xrTableCell103.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.TrustBalance", "{0:$#,##0.00 DR;$#,##0.00;$0.00}") });
            xrTableCell103.Name = "xrTableCell103";
            xrTableCell103.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell103.StylePriority.UseBackColor = false;
            xrTableCell103.StylePriority.UseFont = false;
            xrTableCell103.StylePriority.UsePadding = false;
            xrTableCell103.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary25, "xrSummary25");
            xrSummary25.IgnoreNullValues = true;
            xrSummary25.Running = SummaryRunning.Group;
            xrTableCell103.Summary = xrSummary25;
            // 
            // xrTableCell105
            // 
            xrTableCell105.Multiline = true;
            xrTableCell105.Name = "xrTableCell105";
            xrTableCell105.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell105, "xrTableCell105");
            // 
            // GroupFooter3
            // 
            GroupFooter3.Controls.AddRange(new XRControl[] { xrTable3 });
            resources.ApplyResources(GroupFooter3, "GroupFooter3");
            GroupFooter3.Level = 2;
            GroupFooter3.Name = "GroupFooter3";
            // 
            // xrTable3
            // 
            xrTable3.BorderDashStyle = BorderDashStyle.Double;
            xrTable3.Borders = BorderSide.Top;
            xrTable3.BorderWidth = 3F;
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable3.StylePriority.UseBorderDashStyle = false;
            xrTable3.StylePriority.UseBorders = false;
            xrTable3.StylePriority.UseBorderWidth = false;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell55, xrTableCell2, xrTableCell5, xrTableCell47, xrTableCell6, xrTableCell8, xrTableCell13, xrTableCell24, xrTableCell27, xrTableCell14, xrTableCell52 });
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.StylePriority.UseFont = false;
            // 
            // xrTableCell55
            // 
            xrTableCell55.Name = "xrTableCell55";
            xrTableCell55.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell55.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell55, "xrTableCell55");
            // 
            // xrTableCell2
            // 
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            xrTableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledHours") });
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBackColor = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary26, "xrSummary26");
            xrSummary26.Running = SummaryRunning.Group;
            xrTableCell2.Summary = xrSummary26;
            // 
            // xrTableCell5
            // 
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            xrTableCell5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledFees") });
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            xrTableCell5.StylePriority.UseBackColor = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UsePadding = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary27, "xrSummary27");
            xrSummary27.Running = SummaryRunning.Group;
            xrTableCell5.Summary = xrSummary27;
            // 
            // xrTableCell47
            // 
            resources.ApplyResources(xrTableCell47, "xrTableCell47");
            xrTableCell47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledExpenses") });
            xrTableCell47.Name = "xrTableCell47";
            xrTableCell47.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell47.StylePriority.UseBackColor = false;
            xrTableCell47.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary28, "xrSummary28");
            xrSummary28.Running = SummaryRunning.Group;
            xrTableCell47.Summary = xrSummary28;
            // 
            // xrTableCell6
            // 
            resources.ApplyResources(xrTableCell6, "xrTableCell6");
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTax", "{0:c0}") });
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell6.StylePriority.UseBackColor = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UsePadding = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary29, "xrSummary29");
            xrSummary29.Running = SummaryRunning.Group;
            xrTableCell6.Summary = xrSummary29;
            // 
            // xrTableCell8
            // 
            resources.ApplyResources(xrTableCell8, "xrTableCell8");
            xrTableCell8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.UnbilledTotal", "{0:c0}") });
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell8.StylePriority.UseBackColor = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UsePadding = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary30, "xrSummary30");
            xrSummary30.Running = SummaryRunning.Group;
            xrTableCell8.Summary = xrSummary30;
            // 
            // xrTableCell13
            // 
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            // 
            // xrTableCell24
            // 
            xrTableCell24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.DebtorBalance") });
            xrTableCell24.Name = "xrTableCell24";
            xrTableCell24.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary31, "xrSummary31");
            xrSummary31.Running = SummaryRunning.Group;
            xrTableCell24.Summary = xrSummary31;
            resources.ApplyResources(xrTableCell24, "xrTableCell24");
            // 
            // xrTableCell27
            // 
            xrTableCell27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.ExposureValue") });
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary32, "xrSummary32");
            xrSummary32.Running = SummaryRunning.Group;
            xrTableCell27.Summary = xrSummary32;
            resources.ApplyResources(xrTableCell27, "xrTableCell27");
            // 
            // xrTableCell14
            // 
            resources.ApplyResources(xrTableCell14, "xrTableCell14");
            xrTableCell14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterSummaries.TrustBalance", "{0:$#,##0.00 DR;$#,##0.00;$0.00}") });
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Padding = new PaddingInfo(3, 3, 3, 3, 100F);
            xrTableCell14.StylePriority.UseBackColor = false;
            xrTableCell14.StylePriority.UseFont = false;
            xrTableCell14.StylePriority.UsePadding = false;
            xrTableCell14.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary33, "xrSummary33");
            xrSummary33.IgnoreNullValues = true;
            xrSummary33.Running = SummaryRunning.Group;
            xrTableCell14.Summary = xrSummary33;
            // 
            // xrTableCell52
            // 
            xrTableCell52.Multiline = true;
            xrTableCell52.Name = "xrTableCell52";
            xrTableCell52.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell52, "xrTableCell52");
            // 
            // reportBindingSource
            // 
            reportBindingSource.DataSource = typeof(UIMatterSummaryReportData);
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // UnbilledTax
            // 
            UnbilledTax.DataMember = "MatterSummaries";
            UnbilledTax.Expression = "[UnbilledFeesTax] + [UnbilledExpensesTax]";
            UnbilledTax.FieldType = FieldType.Float;
            UnbilledTax.Name = "UnbilledTax";
            // 
            // UnbilledTotal
            // 
            UnbilledTotal.DataMember = "MatterSummaries";
            UnbilledTotal.Expression = "[UnbilledFees] + [UnbilledExpenses] + [UnbilledFeesTax] + [UnbilledExpensesTax]";
            UnbilledTotal.FieldType = FieldType.Float;
            UnbilledTotal.Name = "UnbilledTotal";
            // 
            // BilledTax
            // 
            BilledTax.DataMember = "MatterSummaries";
            BilledTax.Expression = "[BilledFeesTax] + [BilledExpensesTax]";
            BilledTax.FieldType = FieldType.Float;
            BilledTax.Name = "BilledTax";
            // 
            // BilledTotal
            // 
            BilledTotal.DataMember = "MatterSummaries";
            BilledTotal.Expression = "[BilledFees] + [BilledExpenses] + [BilledFeesTax] + [BilledExpensesTax]";
            BilledTotal.FieldType = FieldType.Float;
            BilledTotal.Name = "BilledTotal";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, ReportHeader1 });
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrTable4 });
            resources.ApplyResources(Detail2, "Detail2");
            Detail2.Name = "Detail2";
            // 
            // xrTable4
            // 
            resources.ApplyResources(xrTable4, "xrTable4");
            xrTable4.Name = "xrTable4";
            xrTable4.Rows.AddRange(new XRTableRow[] { xrTableRow3, xrTableRow4, xrTableRow13, xrTableRow14, xrTableRow15, xrTableRow10, xrTableRow11, xrTableRow12, xrTableRow9, xrTableRow7, xrTableRow8, xrTableRow20 });
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell15 });
            xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(xrTableRow3, "xrTableRow3");
            // 
            // xrTableCell1
            // 
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell1.StylePriority.UseFont = false;
            // 
            // xrTableCell15
            // 
            xrTableCell15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TimePeriodStart", "{0:d}") });
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell15, "xrTableCell15");
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new XRTableCell[] { xrTableCell20, xrTableCell23 });
            xrTableRow4.Name = "xrTableRow4";
            resources.ApplyResources(xrTableRow4, "xrTableRow4");
            // 
            // xrTableCell20
            // 
            resources.ApplyResources(xrTableCell20, "xrTableCell20");
            xrTableCell20.Name = "xrTableCell20";
            xrTableCell20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell20.StylePriority.UseFont = false;
            // 
            // xrTableCell23
            // 
            xrTableCell23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TimePeriodEnd", "{0:d}") });
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell23, "xrTableCell23");
            // 
            // xrTableRow13
            // 
            xrTableRow13.Cells.AddRange(new XRTableCell[] { xrTableCell65, xrTableCell66 });
            xrTableRow13.Name = "xrTableRow13";
            resources.ApplyResources(xrTableRow13, "xrTableRow13");
            // 
            // xrTableCell65
            // 
            resources.ApplyResources(xrTableCell65, "xrTableCell65");
            xrTableCell65.Name = "xrTableCell65";
            xrTableCell65.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell65.StylePriority.UseFont = false;
            // 
            // xrTableCell66
            // 
            xrTableCell66.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MinWIPValue", "{0:c2}") });
            xrTableCell66.Name = "xrTableCell66";
            xrTableCell66.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell66, "xrTableCell66");
            // 
            // xrTableRow14
            // 
            xrTableRow14.Cells.AddRange(new XRTableCell[] { xrTableCell51, xrTableCell71 });
            xrTableRow14.Name = "xrTableRow14";
            resources.ApplyResources(xrTableRow14, "xrTableRow14");
            // 
            // xrTableCell51
            // 
            resources.ApplyResources(xrTableCell51, "xrTableCell51");
            xrTableCell51.Name = "xrTableCell51";
            xrTableCell51.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell51.StylePriority.UseFont = false;
            xrTableCell51.StylePriority.UsePadding = false;
            // 
            // xrTableCell71
            // 
            xrTableCell71.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MinExpenseValue", "{0:c2}") });
            xrTableCell71.Name = "xrTableCell71";
            xrTableCell71.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell71.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableCell71, "xrTableCell71");
            // 
            // xrTableRow15
            // 
            xrTableRow15.Cells.AddRange(new XRTableCell[] { xrTableCell73, xrTableCell74 });
            xrTableRow15.Name = "xrTableRow15";
            resources.ApplyResources(xrTableRow15, "xrTableRow15");
            // 
            // xrTableCell73
            // 
            resources.ApplyResources(xrTableCell73, "xrTableCell73");
            xrTableCell73.Name = "xrTableCell73";
            xrTableCell73.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell73.StylePriority.UseFont = false;
            xrTableCell73.StylePriority.UsePadding = false;
            // 
            // xrTableCell74
            // 
            xrTableCell74.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterDisplayName") });
            xrTableCell74.Name = "xrTableCell74";
            xrTableCell74.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell74.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableCell74, "xrTableCell74");
            // 
            // xrTableRow10
            // 
            xrTableRow10.Cells.AddRange(new XRTableCell[] { xrTableCell59, xrTableCell60 });
            xrTableRow10.Name = "xrTableRow10";
            resources.ApplyResources(xrTableRow10, "xrTableRow10");
            // 
            // xrTableCell59
            // 
            resources.ApplyResources(xrTableCell59, "xrTableCell59");
            xrTableCell59.Name = "xrTableCell59";
            xrTableCell59.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell59.StylePriority.UseFont = false;
            // 
            // xrTableCell60
            // 
            xrTableCell60.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MatterCategory") });
            xrTableCell60.Name = "xrTableCell60";
            xrTableCell60.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell60, "xrTableCell60");
            // 
            // xrTableRow11
            // 
            xrTableRow11.Cells.AddRange(new XRTableCell[] { xrTableCell61, xrTableCell62 });
            xrTableRow11.Name = "xrTableRow11";
            resources.ApplyResources(xrTableRow11, "xrTableRow11");
            // 
            // xrTableCell61
            // 
            resources.ApplyResources(xrTableCell61, "xrTableCell61");
            xrTableCell61.Name = "xrTableCell61";
            xrTableCell61.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell61.StylePriority.UseFont = false;
            // 
            // xrTableCell62
            // 
            xrTableCell62.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DivisionName") });
            xrTableCell62.Name = "xrTableCell62";
            xrTableCell62.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell62, "xrTableCell62");
            // 
            // xrTableRow12
            // 
            xrTableRow12.Cells.AddRange(new XRTableCell[] { xrTableCell63, xrTableCell64 });
            xrTableRow12.Name = "xrTableRow12";
            resources.ApplyResources(xrTableRow12, "xrTableRow12");
            // 
            // xrTableCell63
            // 
            resources.ApplyResources(xrTableCell63, "xrTableCell63");
            xrTableCell63.Name = "xrTableCell63";
            xrTableCell63.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell63.StylePriority.UseFont = false;
            // 
            // xrTableCell64
            // 
            xrTableCell64.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ClientName") });
            xrTableCell64.Name = "xrTableCell64";
            xrTableCell64.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell64, "xrTableCell64");
            // 
            // xrTableRow9
            // 
            xrTableRow9.Cells.AddRange(new XRTableCell[] { xrTableCell57, xrTableCell58 });
            xrTableRow9.Name = "xrTableRow9";
            resources.ApplyResources(xrTableRow9, "xrTableRow9");
            // 
            // xrTableCell57
            // 
            resources.ApplyResources(xrTableCell57, "xrTableCell57");
            xrTableCell57.Name = "xrTableCell57";
            xrTableCell57.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell57.StylePriority.UseFont = false;
            // 
            // xrTableCell58
            // 
            xrTableCell58.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ActingPerson") });
            xrTableCell58.Name = "xrTableCell58";
            xrTableCell58.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell58, "xrTableCell58");
            // 
            // xrTableRow7
            // 
            xrTableRow7.Cells.AddRange(new XRTableCell[] { xrTableCell17, xrTableCell36 });
            xrTableRow7.Name = "xrTableRow7";
            resources.ApplyResources(xrTableRow7, "xrTableRow7");
            // 
            // xrTableCell17
            // 
            resources.ApplyResources(xrTableCell17, "xrTableCell17");
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell17.StylePriority.UseFont = false;
            // 
            // xrTableCell36
            // 
            xrTableCell36.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ReponsiblePerson") });
            xrTableCell36.Name = "xrTableCell36";
            xrTableCell36.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell36, "xrTableCell36");
            // 
            // xrTableRow8
            // 
            xrTableRow8.Cells.AddRange(new XRTableCell[] { xrTableCell53, xrTableCell56 });
            xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(xrTableRow8, "xrTableRow8");
            // 
            // xrTableCell53
            // 
            resources.ApplyResources(xrTableCell53, "xrTableCell53");
            xrTableCell53.Name = "xrTableCell53";
            xrTableCell53.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell53.StylePriority.UseFont = false;
            // 
            // xrTableCell56
            // 
            xrTableCell56.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "IncludeAllActiveMatters") });
            xrTableCell56.Name = "xrTableCell56";
            xrTableCell56.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell56, "xrTableCell56");
            // 
            // xrTableRow20
            // 
            xrTableRow20.Cells.AddRange(new XRTableCell[] { xrTableCell38, xrTableCell40 });
            xrTableRow20.Name = "xrTableRow20";
            resources.ApplyResources(xrTableRow20, "xrTableRow20");
            // 
            // xrTableCell38
            // 
            resources.ApplyResources(xrTableCell38, "xrTableCell38");
            xrTableCell38.Name = "xrTableCell38";
            xrTableCell38.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell38.StylePriority.UseFont = false;
            xrTableCell38.StylePriority.UsePadding = false;
            // 
            // xrTableCell40
            // 
            xrTableCell40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "GroupingName") });
            xrTableCell40.Name = "xrTableCell40";
            xrTableCell40.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell40.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableCell40, "xrTableCell40");
            // 
            // ReportHeader1
            // 
            ReportHeader1.Controls.AddRange(new XRControl[] { xrLabel1, xrLabel2 });
            resources.ApplyResources(ReportHeader1, "ReportHeader1");
            ReportHeader1.Name = "ReportHeader1";
            // 
            // DaysSinceLastBill
            // 
            DaysSinceLastBill.Name = "DaysSinceLastBill";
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
            // MatterBillingReport
            // 
            Bands.AddRange(new Band[] { Detail, PageFooter, PageHeader, DetailReport, DetailReport1, topMarginBand1, bottomMarginBand1 });
            CalculatedFields.AddRange(new CalculatedField[] { UnbilledTax, UnbilledTotal, BilledTax, BilledTotal, DaysSinceLastBill });
            DataSource = reportBindingSource;
            resources.ApplyResources(this, "$this");
            ScriptsSource = resources.GetString("$this.ScriptsSource");
            StyleSheet.AddRange(new XRControlStyle[] { xrControlStyle1 });
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable5).EndInit();
            ((System.ComponentModel.ISupportInitialize)Level2ClientGroupLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)Level2MatterGroupLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable6).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)reportBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable4).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        #endregion

        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel2;
        private XRSubreport xrLetterhead;
        private PageHeaderBand PageHeader;
        private XRSubreport xrPageFooter;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private GroupFooterBand Level2GroupFooter;
        private ReportFooterBand ReportFooter;
        private XRSubreport xrReportFooter;
        private XRControlStyle xrControlStyle1;
        private GroupHeaderBand Level2GroupHeader;
        private XRTable xrTable2;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell18;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell39;
        private XRTable xrTable3;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell12;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell41;
        private CalculatedField UnbilledTax;
        private CalculatedField UnbilledTotal;
        private CalculatedField BilledTax;
        private CalculatedField BilledTotal;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell52;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRTable xrTable4;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell15;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell23;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell36;
        private System.Windows.Forms.BindingSource reportBindingSource;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine1;
        private XRLabel xrLabel3;
        private XRPageInfo xrPageInfo2;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell56;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell60;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell64;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell72;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell2;
        private ReportHeaderBand ReportHeader1;
        private XRTableCell xrTableCell13;
        private CalculatedField DaysSinceLastBill;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell71;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell73;
        private XRTableCell xrTableCell74;
        private GroupHeaderBand Level1GroupHeader;
        private GroupHeaderBand GroupHeader3;
        private GroupFooterBand Level1GroupFooter;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel4;
        private XRTable Level2MatterGroupLabel;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTable Level2ClientGroupLabel;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell77;
        private XRTable xrTable5;
        private XRTableRow xrTableRow18;
        private XRTableCell xrTableCell78;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell80;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell82;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell91;
        private XRTable xrTable6;
        private XRTableRow xrTableRow19;
        private XRTableCell Level1SubtotalLabel;
        private XRTableCell xrTableCell93;
        private XRTableCell xrTableCell94;
        private XRTableCell xrTableCell95;
        private XRTableCell xrTableCell96;
        private XRTableCell xrTableCell97;
        private XRTableCell xrTableCell102;
        private XRTableCell xrTableCell103;
        private XRTableCell xrTableCell105;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell92;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell35;
        private XRTableRow xrTableRow20;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell40;
    }
}
