namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class IssueClientReportView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl reportPanelControl;
        private DevExpress.XtraEditors.PanelControl distroPanelControl;
        private DevExpress.XtraEditors.SimpleButton processButton;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage issueClientReportRibbonPage;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl itemsLabelControl;
        private DevExpress.XtraBars.BarButtonItem previewStatement;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup previewPageGroup;
        private DevExpress.XtraBars.BarButtonItem scheduleBarButtonItem;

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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.reportPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.distroPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.processButton = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.itemsLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.previewStatement = new DevExpress.XtraBars.BarButtonItem();
            this.scheduleBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.issueClientReportRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.previewPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // reportPanelControl
            // 
            this.reportPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.reportPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportPanelControl.Location = new System.Drawing.Point(0, 145);
            this.reportPanelControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.reportPanelControl.Name = "reportPanelControl";
            this.reportPanelControl.Size = new System.Drawing.Size(804, 223);
            this.reportPanelControl.TabIndex = 1;
            // 
            // distroPanelControl
            // 
            this.distroPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.distroPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.distroPanelControl.Location = new System.Drawing.Point(0, 368);
            this.distroPanelControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.distroPanelControl.Name = "distroPanelControl";
            this.distroPanelControl.Size = new System.Drawing.Size(804, 125);
            this.distroPanelControl.TabIndex = 2;
            // 
            // processButton
            // 
            this.processButton.Location = new System.Drawing.Point(4, 8);
            this.processButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.processButton.Name = "processButton";
            this.processButton.Size = new System.Drawing.Size(94, 29);
            this.processButton.TabIndex = 3;
            this.processButton.Text = "Process";
            this.processButton.Click += new System.EventHandler(this.processButton_Click);
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.itemsLabelControl);
            this.panelControl3.Controls.Add(this.cancelButton);
            this.panelControl3.Controls.Add(this.processButton);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl3.Location = new System.Drawing.Point(0, 493);
            this.panelControl3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(804, 56);
            this.panelControl3.TabIndex = 4;
            // 
            // itemsLabelControl
            // 
            this.itemsLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.itemsLabelControl.Location = new System.Drawing.Point(206, 10);
            this.itemsLabelControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.itemsLabelControl.Name = "itemsLabelControl";
            this.itemsLabelControl.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.itemsLabelControl.Size = new System.Drawing.Size(112, 20);
            this.itemsLabelControl.TabIndex = 4;
            this.itemsLabelControl.Text = "Processed Items";
            this.itemsLabelControl.Visible = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new System.Drawing.Point(105, 8);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(94, 29);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.previewStatement,
            this.scheduleBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ribbonControl1.MaxItemId = 3;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.issueClientReportRibbonPage});
            this.ribbonControl1.Size = new System.Drawing.Size(804, 145);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // previewStatement
            // 
            this.previewStatement.Caption = "Preview";
            this.previewStatement.Glyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer_view1;
            this.previewStatement.Id = 1;
            this.previewStatement.Name = "previewStatement";
            this.previewStatement.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipTitleItem1.Text = "Preview";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Shows a preview of the selected statement.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.previewStatement.SuperTip = superToolTip1;
            this.previewStatement.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.previewStatement_ItemClick);
            // 
            // scheduleBarButtonItem
            // 
            this.scheduleBarButtonItem.Caption = "Schedule";
            this.scheduleBarButtonItem.Glyph = global::LANBEREX.SmartClient.Accounting.IconResources.Schedule_16;
            this.scheduleBarButtonItem.Id = 2;
            this.scheduleBarButtonItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Schedule_32;
            this.scheduleBarButtonItem.Name = "scheduleBarButtonItem";
            this.scheduleBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.scheduleBarButtonItem_ItemClick);
            // 
            // issueClientReportRibbonPage
            // 
            this.issueClientReportRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.previewPageGroup});
            this.issueClientReportRibbonPage.Name = "issueClientReportRibbonPage";
            this.issueClientReportRibbonPage.Text = "Issue Client Reports";
            // 
            // previewPageGroup
            // 
            this.previewPageGroup.ItemLinks.Add(this.previewStatement);
            this.previewPageGroup.ItemLinks.Add(this.scheduleBarButtonItem);
            this.previewPageGroup.MergeOrder = 99;
            this.previewPageGroup.Name = "previewPageGroup";
            this.previewPageGroup.ShowCaptionButton = false;
            this.previewPageGroup.Text = "Tasks";
            // 
            // IssueClientReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.reportPanelControl);
            this.Controls.Add(this.distroPanelControl);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.ribbonControl1);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "IssueClientReportView";
            this.Size = new System.Drawing.Size(804, 549);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
