using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;

namespace  LANBEREX.SmartClient.Accounting.Reports
{
    partial class PaymentNoteReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentNoteReport));
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrLetterhead = new DevExpress.XtraReports.UI.XRSubreport();
            tableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            table1 = new DevExpress.XtraReports.UI.XRTable();
            tableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            tableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            tableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            tableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            tableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrChequePaymentLabel = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            PaymentDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            paymentNoteBindingSource = new System.Windows.Forms.BindingSource(components);
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            Show = new DevExpress.XtraReports.UI.FormattingRule();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            ReportHeader1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            NotShow = new DevExpress.XtraReports.UI.FormattingRule();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            DetailReport2 = new DevExpress.XtraReports.UI.DetailReportBand();
            PurchaseLineItems = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(table1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(paymentNoteBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.CreatedOn", "{0:d}") });
            resources.ApplyResources(xrLabel18, "xrLabel18");
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel17
            // 
            resources.ApplyResources(xrLabel17, "xrLabel17");
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel17.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.TransactionDate", "{0:d}") });
            resources.ApplyResources(xrLabel19, "xrLabel19");
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel19.StylePriority.UseFont = false;
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLetterhead });
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLetterhead
            // 
            resources.ApplyResources(xrLetterhead, "xrLetterhead");
            xrLetterhead.Name = "xrLetterhead";
            xrLetterhead.ReportSource = new LetterheadReport();
            // 
            // tableCell6
            // 
            tableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.JournalEntries.Tax", "{0:c2}") });
            tableCell6.Name = "tableCell6";
            tableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            tableCell6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(tableCell6, "tableCell6");
            // 
            // table1
            // 
            resources.ApplyResources(table1, "table1");
            table1.Name = "table1";
            table1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { tableRow1 });
            // 
            // tableRow1
            // 
            tableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { tableCell1, tableCell2, tableCell3, tableCell4, tableCell6 });
            tableRow1.Name = "tableRow1";
            resources.ApplyResources(tableRow1, "tableRow1");
            // 
            // tableCell1
            // 
            tableCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.JournalEntries.AccountCode") });
            tableCell1.Name = "tableCell1";
            tableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            resources.ApplyResources(tableCell1, "tableCell1");
            // 
            // tableCell2
            // 
            tableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.JournalEntries.AccountName") });
            tableCell2.Name = "tableCell2";
            resources.ApplyResources(tableCell2, "tableCell2");
            // 
            // tableCell3
            // 
            tableCell3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.JournalEntries.Debit", "{0:c2}") });
            tableCell3.Name = "tableCell3";
            tableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            tableCell3.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(tableCell3, "tableCell3");
            // 
            // tableCell4
            // 
            tableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.JournalEntries.Credit", "{0:c2}") });
            tableCell4.Name = "tableCell4";
            tableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            tableCell4.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(tableCell4, "tableCell4");
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLine1, xrLabel2, xrChequePaymentLabel });
            resources.ApplyResources(Detail1, "Detail1");
            Detail1.Name = "Detail1";
            // 
            // xrLine1
            // 
            resources.ApplyResources(xrLine1, "xrLine1");
            xrLine1.Name = "xrLine1";
            // 
            // xrLabel2
            // 
            xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.Payment.PaymentTypeDisplayName", "Payment Type: {0}") });
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseFont = false;
            // 
            // xrChequePaymentLabel
            // 
            xrChequePaymentLabel.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            xrChequePaymentLabel.CanGrow = false;
            xrChequePaymentLabel.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.Payment.LongSummary") });
            resources.ApplyResources(xrChequePaymentLabel, "xrChequePaymentLabel");
            xrChequePaymentLabel.Multiline = true;
            xrChequePaymentLabel.Name = "xrChequePaymentLabel";
            xrChequePaymentLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "ReportTitle") });
            resources.ApplyResources(xrLabel13, "xrLabel13");
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel13.StylePriority.UseFont = false;
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.OtherEntityName") });
            resources.ApplyResources(xrLabel8, "xrLabel8");
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.StylePriority.UseFont = false;
            // 
            // PaymentDetailReport
            // 
            PaymentDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
            PaymentDetailReport.DataSource = paymentNoteBindingSource;
            PaymentDetailReport.Level = 0;
            PaymentDetailReport.Name = "PaymentDetailReport";
            // 
            // paymentNoteBindingSource
            // 
            paymentNoteBindingSource.DataSource = typeof(PaymentNoteReportData);
            // 
            // xrLabel10
            // 
            resources.ApplyResources(xrLabel10, "xrLabel10");
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel10.StylePriority.UseFont = false;
            // 
            // Show
            // 
            Show.Condition = "[DataSource.RowCount] <= 0";
            Show.DataMember = "Transaction.LedgerEntries";
            Show.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            Show.Name = "Show";
            // 
            // xrLabel4
            // 
            resources.ApplyResources(xrLabel4, "xrLabel4");
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell10
            // 
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            // 
            // xrTableCell5
            // 
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            // 
            // xrTableCell6
            // 
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell6, "xrTableCell6");
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.ReferenceNumber") });
            resources.ApplyResources(xrLabel16, "xrLabel16");
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel16.StylePriority.UseFont = false;
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { table1 });
            resources.ApplyResources(Detail2, "Detail2");
            Detail2.Name = "Detail2";
            // 
            // xrLabel14
            // 
            resources.ApplyResources(xrLabel14, "xrLabel14");
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.StylePriority.UseFont = false;
            // 
            // xrTable1
            // 
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable1.StylePriority.UseFont = false;
            xrTable1.StylePriority.UsePadding = false;
            xrTable1.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell2, xrTableCell3 });
            xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            // 
            // xrTableCell2
            // 
            xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.Description") });
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            // 
            // xrTableCell3
            // 
            xrTableCell3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.Amount", "{0:c2}") });
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UsePadding = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            // 
            // xrLabel20
            // 
            resources.ApplyResources(xrLabel20, "xrLabel20");
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel20.StylePriority.UseFont = false;
            // 
            // ReportHeader1
            // 
            ReportHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable4 });
            resources.ApplyResources(ReportHeader1, "ReportHeader1");
            ReportHeader1.Name = "ReportHeader1";
            // 
            // xrTable4
            // 
            xrTable4.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTable4, "xrTable4");
            xrTable4.Name = "xrTable4";
            xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow4 });
            xrTable4.StylePriority.UseBorders = false;
            xrTable4.StylePriority.UseFont = false;
            xrTable4.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell10, xrTableCell11, xrTableCell13, xrTableCell12 });
            xrTableRow4.Name = "xrTableRow4";
            resources.ApplyResources(xrTableRow4, "xrTableRow4");
            // 
            // xrTableCell11
            // 
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTableCell11.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            // 
            // xrTableCell13
            // 
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTableCell13.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            // 
            // xrTableCell12
            // 
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTableCell12.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell12, "xrTableCell12");
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell5, xrTableCell6 });
            xrTableRow2.Name = "xrTableRow2";
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            // 
            // xrLabel15
            // 
            resources.ApplyResources(xrLabel15, "xrLabel15");
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel15.StylePriority.UseFont = false;
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel3, xrLabel1, xrLabel24, xrLabel23, xrLabel10, xrLabel9, xrLabel8, xrLabel16, xrLabel17, xrLabel14, xrLabel15, xrLabel18, xrLabel20, xrPageInfo2, xrLabel19, xrLabel13 });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.Amount", "{0:c2}") });
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.Amount", "{0:c2}") });
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.Scripts.OnBeforePrint = "xrLabel1_BeforePrint";
            xrLabel1.StylePriority.UseFont = false;
            // 
            // xrLabel24
            // 
            resources.ApplyResources(xrLabel24, "xrLabel24");
            xrLabel24.CanGrow = false;
            xrLabel24.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.Description") });
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel24.StylePriority.UseBackColor = false;
            // 
            // xrLabel23
            // 
            resources.ApplyResources(xrLabel23, "xrLabel23");
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel23.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.OtherEntityAddress") });
            resources.ApplyResources(xrLabel9, "xrLabel9");
            xrLabel9.Multiline = true;
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.StylePriority.UseFont = false;
            // 
            // xrPageInfo2
            // 
            resources.ApplyResources(xrPageInfo2, "xrPageInfo2");
            xrPageInfo2.Name = "xrPageInfo2";
            xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo2.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo2.StylePriority.UseFont = false;
            // 
            // NotShow
            // 
            NotShow.Condition = "[DataSource.RowCount] <= 0";
            NotShow.DataMember = "Transaction.LedgerEntries";
            NotShow.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            NotShow.Name = "NotShow";
            // 
            // GroupFooter1
            // 
            resources.ApplyResources(GroupFooter1, "GroupFooter1");
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrTable2
            // 
            xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow2 });
            xrTable2.StylePriority.UseBorders = false;
            xrTable2.StylePriority.UseFont = false;
            xrTable2.StylePriority.UseTextAlignment = false;
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable1, xrTable3 });
            resources.ApplyResources(Detail3, "Detail3");
            Detail3.Name = "Detail3";
            // 
            // xrTable3
            // 
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
            xrTable3.StylePriority.UseFont = false;
            xrTable3.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell7, xrTableCell8 });
            xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(xrTableRow3, "xrTableRow3");
            // 
            // xrTableCell7
            // 
            xrTableCell7.CanShrink = true;
            xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.MatterDisplayName") });
            xrTableCell7.Multiline = true;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell7.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            // 
            // xrTableCell8
            // 
            xrTableCell8.CanShrink = true;
            xrTableCell8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.MatterDescription") });
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell8, "xrTableCell8");
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable2 });
            resources.ApplyResources(GroupHeader1, "GroupHeader1");
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrPageInfo1
            // 
            resources.ApplyResources(xrPageInfo1, "xrPageInfo1");
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(topMarginBand1, "topMarginBand1");
            topMarginBand1.Name = "topMarginBand1";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail2, ReportHeader1, GroupFooter1 });
            DetailReport1.DataMember = "Transaction.JournalEntries";
            DetailReport1.DataSource = paymentNoteBindingSource;
            DetailReport1.Expanded = false;
            DetailReport1.FilterString = "[IsDebit] = True";
            DetailReport1.Level = 2;
            DetailReport1.Name = "DetailReport1";
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail3, GroupHeader1, PurchaseLineItems, ReportFooter });
            DetailReport2.DataMember = "Transaction.LedgerEntries";
            DetailReport2.DataSource = paymentNoteBindingSource;
            DetailReport2.Expanded = false;
            DetailReport2.FormattingRules.Add(NotShow);
            DetailReport2.Level = 1;
            DetailReport2.Name = "DetailReport2";
            // 
            // PurchaseLineItems
            // 
            PurchaseLineItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail5, ReportHeader });
            PurchaseLineItems.DataMember = "Transaction.LedgerEntries.DisbursementSet.Disbursements";
            PurchaseLineItems.DataSource = paymentNoteBindingSource;
            PurchaseLineItems.Level = 0;
            PurchaseLineItems.Name = "PurchaseLineItems";
            PurchaseLineItems.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable5 });
            resources.ApplyResources(Detail5, "Detail5");
            Detail5.Name = "Detail5";
            // 
            // xrTable5
            // 
            resources.ApplyResources(xrTable5, "xrTable5");
            xrTable5.Name = "xrTable5";
            xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow5 });
            xrTable5.StylePriority.UseFont = false;
            xrTable5.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow5
            // 
            xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCell4 });
            xrTableRow5.Name = "xrTableRow5";
            resources.ApplyResources(xrTableRow5, "xrTableRow5");
            // 
            // xrTableCell1
            // 
            xrTableCell1.CanShrink = true;
            xrTableCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.DisbursementSet.Disbursements.Matter.MatterNumber") });
            xrTableCell1.Multiline = true;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell1.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            // 
            // xrTableCell4
            // 
            xrTableCell4.CanShrink = true;
            xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.DisbursementSet.Disbursements.Matter.Details") });
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel7 });
            resources.ApplyResources(ReportHeader, "ReportHeader");
            ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Transaction.LedgerEntries.DisbursementSet.Comment") });
            resources.ApplyResources(xrLabel7, "xrLabel7");
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel5 });
            resources.ApplyResources(ReportFooter, "ReportFooter");
            ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel5
            // 
            resources.ApplyResources(xrLabel5, "xrLabel5");
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel25
            // 
            xrLabel25.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "ReportTitle") });
            resources.ApplyResources(xrLabel25, "xrLabel25");
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel25.StylePriority.UseFont = false;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel11, xrLabel6, xrLine2, xrLabel25, xrPageInfo1, xrLabel4 });
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrLabel11, "xrLabel11");
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(xrLabel6, "xrLabel6");
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            // 
            // xrLine2
            // 
            resources.ApplyResources(xrLine2, "xrLine2");
            xrLine2.Name = "xrLine2";
            // 
            // PaymentNoteReport
            // 
            Bands.AddRange(new Band[] { Detail, PageHeader, PageFooter, PaymentDetailReport, DetailReport2, topMarginBand1, bottomMarginBand1, DetailReport1 });
            DataSource = paymentNoteBindingSource;
            resources.ApplyResources(this, "$this");
            FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] { NotShow, Show });
            ScriptsSource = resources.GetString("$this.ScriptsSource");
            Version = "21.2";
            ((System.ComponentModel.ISupportInitialize)(table1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(paymentNoteBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

 #endregion

        private XRLabel xrLabel18;

        private XRLabel xrLabel17;

        private XRLabel xrLabel19;

        private BottomMarginBand bottomMarginBand1;

        private PageHeaderBand PageHeader;

        private XRSubreport xrLetterhead;

        private XRTableCell tableCell6;

        private XRTable table1;

        private XRTableRow tableRow1;

        private XRTableCell tableCell1;

        private XRTableCell tableCell2;

        private XRTableCell tableCell3;

        private XRTableCell tableCell4;

        private DetailBand Detail1;

        private XRLine xrLine1;

        private XRLabel xrLabel2;

        private XRLabel xrChequePaymentLabel;

        private XRLabel xrLabel13;

        private XRLabel xrLabel8;

        private DetailReportBand PaymentDetailReport;

        private System.Windows.Forms.BindingSource paymentNoteBindingSource;

        private XRLabel xrLabel10;

        private FormattingRule Show;

        private XRLabel xrLabel4;

        private XRTableCell xrTableCell10;

        private XRTableCell xrTableCell5;

        private XRTableCell xrTableCell6;

        private XRLabel xrLabel16;

        private DetailBand Detail2;

        private XRLabel xrLabel14;

        private XRTable xrTable1;

        private XRTableRow xrTableRow1;

        private XRTableCell xrTableCell2;

        private XRTableCell xrTableCell3;

        private XRLabel xrLabel20;

        private ReportHeaderBand ReportHeader1;

        private XRTable xrTable4;

        private XRTableRow xrTableRow4;

        private XRTableCell xrTableCell11;

        private XRTableCell xrTableCell13;

        private XRTableCell xrTableCell12;

        private XRTableRow xrTableRow2;

        private XRLabel xrLabel15;

        private DetailBand Detail;

        private XRLabel xrLabel3;

        private XRLabel xrLabel1;

        private XRLabel xrLabel24;

        private XRLabel xrLabel23;

        private XRLabel xrLabel9;

        private XRPageInfo xrPageInfo2;

        private FormattingRule NotShow;

        private GroupFooterBand GroupFooter1;

        private XRTable xrTable2;

        private DetailBand Detail3;

        private GroupHeaderBand GroupHeader1;

        private XRPageInfo xrPageInfo1;

        private TopMarginBand topMarginBand1;

        private DetailReportBand DetailReport1;

        private DetailReportBand DetailReport2;

        private XRLabel xrLabel25;

        private PageFooterBand PageFooter;

        private XRLine xrLine2;

        private DetailReportBand PurchaseLineItems;

        private DetailBand Detail5;

        private XRTable xrTable5;

        private XRTableRow xrTableRow5;

        private XRTableCell xrTableCell1;

        private XRTableCell xrTableCell4;

        private XRTable xrTable3;

        private XRTableRow xrTableRow3;

        private XRTableCell xrTableCell7;

        private XRTableCell xrTableCell8;

        private ReportFooterBand ReportFooter;

        private XRLabel xrLabel5;

        private ReportHeaderBand ReportHeader;

        private XRLabel xrLabel7;

        private XRLabel xrLabel11;

        private XRLabel xrLabel6;
    }
}
