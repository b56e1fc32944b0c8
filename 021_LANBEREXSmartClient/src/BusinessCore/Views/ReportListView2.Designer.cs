using LANBEREX.Infrastructure.Resources;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class ReportListView2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.reportsNavBarControl = new DevExpress.XtraNavBar.NavBarControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.reportParametersGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.cancelReportButton = new DevExpress.XtraEditors.SimpleButton();
            this.runReportButton = new DevExpress.XtraEditors.SimpleButton();
            this.previewSmartPartPlaceholder = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.webPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsNavBarControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportParametersGroupControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.webPanelControl)).BeginInit();
            this.webPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.reportsNavBarControl);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel2.Controls.Add(this.webPanelControl);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(775, 168);
            this.splitContainerControl1.SplitterPosition = 175;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // reportsNavBarControl
            // 
            this.reportsNavBarControl.ActiveGroup = null;
            this.reportsNavBarControl.AllowDrop = false;
            this.reportsNavBarControl.ContentButtonHint = null;
            this.reportsNavBarControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportsNavBarControl.EachGroupHasSelectedLink = true;
            this.reportsNavBarControl.Location = new System.Drawing.Point(0, 0);
            this.reportsNavBarControl.Name = "reportsNavBarControl";
            this.reportsNavBarControl.OptionsNavPane.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            this.reportsNavBarControl.OptionsNavPane.ExpandedWidth = 171;
            this.reportsNavBarControl.OptionsNavPane.ShowExpandButton = false;
            this.reportsNavBarControl.OptionsNavPane.ShowOverflowPanel = false;
            this.reportsNavBarControl.ShowGroupHint = false;
            this.reportsNavBarControl.ShowLinkHint = false;
            this.reportsNavBarControl.Size = new System.Drawing.Size(175, 168);
            this.reportsNavBarControl.TabIndex = 0;
            this.reportsNavBarControl.Text = "reportsNavBarControl";
            this.reportsNavBarControl.View = new DevExpress.XtraNavBar.ViewInfo.StandardSkinExplorerBarViewInfoRegistrator("DevExpress Style");
            this.reportsNavBarControl.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.Item_LinkClicked);
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.reportParametersGroupControl);
            this.splitContainerControl2.Panel1.Padding = new System.Windows.Forms.Padding(3);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.cancelReportButton);
            this.splitContainerControl2.Panel2.Controls.Add(this.runReportButton);
            this.splitContainerControl2.Panel2.Controls.Add(this.previewSmartPartPlaceholder);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(595, 168);
            this.splitContainerControl2.TabIndex = 2;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // reportParametersGroupControl
            // 
            this.reportParametersGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportParametersGroupControl.Location = new System.Drawing.Point(3, 3);
            this.reportParametersGroupControl.Name = "reportParametersGroupControl";
            this.reportParametersGroupControl.Size = new System.Drawing.Size(589, 94);
            this.reportParametersGroupControl.TabIndex = 1;
            this.reportParametersGroupControl.Text = "Report Parameters";
            // 
            // cancelReportButton
            // 
            this.cancelReportButton.Enabled = false;
            this.cancelReportButton.Location = new System.Drawing.Point(84, 6);
            this.cancelReportButton.Name = "cancelReportButton";
            this.cancelReportButton.Size = new System.Drawing.Size(75, 23);
            this.cancelReportButton.TabIndex = 12;
            this.cancelReportButton.Text = "Cancel";
            this.cancelReportButton.Click += new System.EventHandler(this.cancelReportButton_Click);
            // 
            // runReportButton
            // 
            this.runReportButton.Image = IconResources.Start_16;
            this.runReportButton.Location = new System.Drawing.Point(3, 6);
            this.runReportButton.Name = "runReportButton";
            this.runReportButton.Size = new System.Drawing.Size(75, 23);
            this.runReportButton.TabIndex = 12;
            this.runReportButton.Text = "Run";
            this.runReportButton.Click += new System.EventHandler(this.runReportButton_Click);
            // 
            // previewSmartPartPlaceholder
            // 
            this.previewSmartPartPlaceholder.BackColor = System.Drawing.Color.Transparent;
            this.previewSmartPartPlaceholder.Location = new System.Drawing.Point(0, 35);
            this.previewSmartPartPlaceholder.Name = "previewSmartPartPlaceholder";
            this.previewSmartPartPlaceholder.Size = new System.Drawing.Size(594, 27);
            this.previewSmartPartPlaceholder.SmartPartName = "PreviewSmartPart";
            this.previewSmartPartPlaceholder.TabIndex = 11;
            // 
            // webPanelControl
            // 
            this.webPanelControl.Controls.Add(this.webBrowser1);
            this.webPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webPanelControl.Location = new System.Drawing.Point(0, 0);
            this.webPanelControl.Name = "webPanelControl";
            this.webPanelControl.Size = new System.Drawing.Size(595, 168);
            this.webPanelControl.TabIndex = 3;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(2, 2);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(591, 164);
            this.webBrowser1.TabIndex = 0;
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // ReportListView2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "ReportListView2";
            this.Size = new System.Drawing.Size(775, 168);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reportsNavBarControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reportParametersGroupControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.webPanelControl)).EndInit();
            this.webPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraNavBar.NavBarControl reportsNavBarControl;
        private DevExpress.XtraEditors.GroupControl reportParametersGroupControl;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder previewSmartPartPlaceholder;
        private DevExpress.XtraEditors.PanelControl webPanelControl;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private DevExpress.XtraEditors.SimpleButton runReportButton;
        private DevExpress.XtraEditors.SimpleButton cancelReportButton;
        private DevExpress.XtraBars.Docking.DockManager dockManager;
    }
}
