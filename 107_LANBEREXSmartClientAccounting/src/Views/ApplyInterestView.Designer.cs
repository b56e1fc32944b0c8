using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars.Ribbon;
namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class ApplyInterestView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyInterestView));
            this.targetsBindingSource = new System.Windows.Forms.BindingSource();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.applyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.viewInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.automateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.applyRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource();
            this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.targetListGroupControl = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetListGroupControl)).BeginInit();
            this.SuspendLayout();
            // 
            // targetsBindingSource
            // 
            this.targetsBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIApplyInterestTarget);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.closeBarButtonItem,
            this.applyBarButtonItem,
            this.openMatterBarButton,
            this.viewInvoiceBarButton,
            this.automateBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 6;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl1.Size = new System.Drawing.Size(872, 95);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Id = 1;
            this.closeBarButtonItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText);
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // applyBarButtonItem
            // 
            this.applyBarButtonItem.Caption = "Apply";
            this.applyBarButtonItem.Id = 2;
            this.applyBarButtonItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Transaction_New_32;
            this.applyBarButtonItem.Name = "applyBarButtonItem";
            this.applyBarButtonItem.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText);
            this.applyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyBarButtonItem_ItemClick);
            // 
            // openMatterBarButton
            // 
            this.openMatterBarButton.Caption = "Open Matter";
            this.openMatterBarButton.Id = 3;
            this.openMatterBarButton.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_32;
            this.openMatterBarButton.Name = "openMatterBarButton";
            this.openMatterBarButton.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText);
            // 
            // viewInvoiceBarButton
            // 
            this.viewInvoiceBarButton.Caption = "View Invoice";
            this.viewInvoiceBarButton.Id = 4;
            this.viewInvoiceBarButton.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.viewInvoiceBarButton.Name = "viewInvoiceBarButton";
            this.viewInvoiceBarButton.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText);
            // 
            // automateBarButtonItem
            // 
            this.automateBarButtonItem.Caption = "Schedule";
            this.automateBarButtonItem.Glyph = global::LANBEREX.SmartClient.Accounting.IconResources.Schedule_16;
            this.automateBarButtonItem.Id = 5;
            this.automateBarButtonItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Schedule_32;
            this.automateBarButtonItem.Name = "automateBarButtonItem";
            this.automateBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.automateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.automateBarButtonItem_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.applyRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Apply Interest";
            // 
            // applyRibbonPageGroup
            // 
            this.applyRibbonPageGroup.ItemLinks.Add(this.applyBarButtonItem);
            this.applyRibbonPageGroup.ItemLinks.Add(this.automateBarButtonItem);
            this.applyRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.applyRibbonPageGroup.Name = "applyRibbonPageGroup";
            this.applyRibbonPageGroup.ShowCaptionButton = false;
            this.applyRibbonPageGroup.Text = "Apply Interest";
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanelControl.Location = new System.Drawing.Point(0, 95);
            this.leftPanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.leftPanelControl.Name = "leftPanelControl";
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(6);
            this.leftPanelControl.Size = new System.Drawing.Size(189, 540);
            this.leftPanelControl.TabIndex = 18;
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.ContentImage = global::LANBEREX.SmartClient.Accounting.IconResources.ApplyInterest_32;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Controls.Add(this.divisionLookUpEdit);
            this.groupControl4.Controls.Add(this.labelControl4);
            this.groupControl4.Location = new System.Drawing.Point(9, 9);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(174, 430);
            this.groupControl4.TabIndex = 1;
            this.groupControl4.Text = "Apply Interest";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 62);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 13);
            this.labelControl1.TabIndex = 17;
            this.labelControl1.Text = "Division";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(6, 81);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(160, 20);
            this.divisionLookUpEdit.TabIndex = 8;
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(6, 134);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(160, 260);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = resources.GetString("labelControl4.Text");
            // 
            // targetListGroupControl
            // 
            this.targetListGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.targetListGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.targetListGroupControl.Location = new System.Drawing.Point(189, 95);
            this.targetListGroupControl.Name = "targetListGroupControl";
            this.targetListGroupControl.Padding = new System.Windows.Forms.Padding(3);
            this.targetListGroupControl.Size = new System.Drawing.Size(683, 540);
            this.targetListGroupControl.TabIndex = 19;
            this.targetListGroupControl.Text = "groupControl3";
            // 
            // ApplyInterestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.targetListGroupControl);
            this.Controls.Add(this.leftPanelControl);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "ApplyInterestView";
            this.Size = new System.Drawing.Size(872, 635);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetListGroupControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource divisionBindingSource;
        protected DevExpress.XtraEditors.PanelControl leftPanelControl;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.GroupControl targetListGroupControl;
        private RibbonControl ribbonControl1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup applyRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem applyBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButton;
        private DevExpress.XtraBars.BarButtonItem viewInvoiceBarButton;
        private System.Windows.Forms.BindingSource targetsBindingSource;
        private DevExpress.XtraBars.BarButtonItem automateBarButtonItem;

    }
}
