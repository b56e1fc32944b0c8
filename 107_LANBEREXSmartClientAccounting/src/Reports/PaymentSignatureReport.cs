/*
 * Builds a DevExpress report whose only content is a rich-text block bound to PaymentClause of a
 * PaymentSignatureReportData. The designer code routes the nested detail band's data through a
 * binding source, and SetData points that source at an instance and rebuilds the pages.
 */
#region

using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

#endregion

namespace LANBEREX.SmartClient.Accounting.Reports;

public class PaymentSignatureReport : XtraReport, IPaymentSignatureReport
{
    /// <summary>
    /// Owns the binding source created in InitializeComponent, so Dispose releases it.
    /// </summary>
    private IContainer components;

    public PaymentSignatureReport()
    {
        InitializeComponent();
    }

    protected override void OnSaveComponents(SaveComponentsEventArgs e)
    {
        base.OnSaveComponents(e);
        // The type, not live data, goes into the saved layout as the schema.
        reportDataBindingSource.DataSource = typeof(PaymentSignatureReportData);
        e.Components.Add(reportDataBindingSource);
    }

    public void SetData(PaymentSignatureReportData instructions)
    {
        // DetailReport reads from this source, so the PaymentClause binding picks up the new
        // instance; CreateDocument must follow to rebuild the pages.
        reportDataBindingSource.DataSource = instructions;
        CreateDocument();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(PaymentSignatureReport));
        Detail = new DetailBand();
        xrRichText1 = new XRRichText();
        reportDataBindingSource = new System.Windows.Forms.BindingSource(components);
        PageHeader = new PageHeaderBand();
        PageFooter = new PageFooterBand();
        xrControlStyle1 = new XRControlStyle();
        DetailReport = new DetailReportBand();
        Detail1 = new DetailBand();
        topMarginBand1 = new TopMarginBand();
        bottomMarginBand1 = new BottomMarginBand();
        ((ISupportInitialize) xrRichText1).BeginInit();
        ((ISupportInitialize) reportDataBindingSource).BeginInit();
        ((ISupportInitialize) this).BeginInit();
        // 
        // Detail
        // 
        Detail.HeightF = 0F;
        Detail.Name = "Detail";
        Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        // 
        // xrRichText1
        // 
        xrRichText1.DataBindings.AddRange(new[] {new XRBinding("Rtf", null, "PaymentClause")});
        xrRichText1.Font = new System.Drawing.Font("Arial", 9F);
        xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        xrRichText1.Name = "xrRichText1";
        xrRichText1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
        xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
        xrRichText1.SizeF = new System.Drawing.SizeF(392F, 125F);
        xrRichText1.StylePriority.UsePadding = false;
        xrRichText1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopJustify;
        // 
        // reportDataBindingSource
        // 
        reportDataBindingSource.DataSource = typeof(PaymentSignatureReportData);
        // 
        // PageHeader
        // 
        PageHeader.HeightF = 0F;
        PageHeader.Name = "PageHeader";
        PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        // 
        // PageFooter
        // 
        PageFooter.HeightF = 0F;
        PageFooter.Name = "PageFooter";
        PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        // 
        // xrControlStyle1
        // 
        xrControlStyle1.Name = "xrControlStyle1";
        xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        // 
        // DetailReport
        // 
        DetailReport.Bands.AddRange(new Band[] {Detail1});
        DetailReport.DataSource = reportDataBindingSource;
        DetailReport.Level = 0;
        DetailReport.Name = "DetailReport";
        // 
        // Detail1
        // 
        Detail1.Controls.AddRange(new XRControl[] {xrRichText1});
        Detail1.HeightF = 125F;
        Detail1.Name = "Detail1";
        // 
        // topMarginBand1
        // 
        topMarginBand1.Name = "topMarginBand1";
        // 
        // bottomMarginBand1
        // 
        bottomMarginBand1.Name = "bottomMarginBand1";
        // 
        // PaymentSignatureReport
        // 
        Bands.AddRange(new Band[]
            {Detail, PageHeader, PageFooter, DetailReport, topMarginBand1, bottomMarginBand1});
        Font = new System.Drawing.Font("Arial", 9.75F);
        StyleSheet.AddRange(new[] {xrControlStyle1});
        Version = "10.2";
        ((ISupportInitialize) xrRichText1).EndInit();
        ((ISupportInitialize) reportDataBindingSource).EndInit();
        ((ISupportInitialize) this).EndInit();
    }

    #endregion

    #region Attributes

    private DetailBand Detail;
    private PageHeaderBand PageHeader;
    private PageFooterBand PageFooter;
    private XRRichText xrRichText1;
    private XRControlStyle xrControlStyle1;
    private System.Windows.Forms.BindingSource reportDataBindingSource;
    private DetailReportBand DetailReport;
    private DetailBand Detail1;
    private TopMarginBand topMarginBand1;
    private BottomMarginBand bottomMarginBand1;

    #endregion
}
