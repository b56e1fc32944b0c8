namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    partial class WizardHostView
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

        private void InitializeComponent()
        {
            this.titlePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.descriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.pageTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.backBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.nextBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cancelBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.wizardRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.progressRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.pagePanelControl = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePanelControl)).BeginInit();
            this.titlePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pagePanelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // titlePanelControl
            // 
            this.titlePanelControl.Appearance.BackColor = System.Drawing.Color.Gray;
            this.titlePanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.titlePanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.titlePanelControl.Appearance.Options.UseBackColor = true;
            this.titlePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.titlePanelControl.Controls.Add(this.descriptionLabel);
            this.titlePanelControl.Controls.Add(this.pageTitleLabel);
            this.titlePanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.titlePanelControl.Location = new System.Drawing.Point(0, 96);
            this.titlePanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.titlePanelControl.Name = "titlePanelControl";
            this.titlePanelControl.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.titlePanelControl.Size = new System.Drawing.Size(150, 362);
            this.titlePanelControl.TabIndex = 4;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.descriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.descriptionLabel.Location = new System.Drawing.Point(13, 77);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(125, 39);
            this.descriptionLabel.TabIndex = 3;
            this.descriptionLabel.Text = "Wizard page description and instructions";
            // 
            // pageTitleLabel
            // 
            this.pageTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.pageTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.pageTitleLabel.Location = new System.Drawing.Point(13, 13);
            this.pageTitleLabel.Name = "pageTitleLabel";
            this.pageTitleLabel.Size = new System.Drawing.Size(125, 38);
            this.pageTitleLabel.TabIndex = 0;
            this.pageTitleLabel.Text = "Wizard Page Title";
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.ExpandCollapseItem.Name = LANBEREX.SmartClient.Infrastructure.Library.Properties.Resources.View_Control_Property;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.backBarButtonItem,
            this.nextBarButtonItem,
            this.cancelBarButtonItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 3;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.wizardRibbonPage});
            this.ribbonControl.SelectedPage = this.wizardRibbonPage;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.Size = new System.Drawing.Size(605, 96);
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl.Visible = false;
            // 
            // backBarButtonItem
            // 
            this.backBarButtonItem.Caption = "Back";
            this.backBarButtonItem.Glyph = IconResources.NavigateBack_32;
            this.backBarButtonItem.Id = 0;
            this.backBarButtonItem.Name = "backBarButtonItem";
            this.backBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.backBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.backBarButtonItem_ItemClick);
            // 
            // nextBarButtonItem
            // 
            this.nextBarButtonItem.Caption = "Next";
            this.nextBarButtonItem.Glyph = IconResources.NavigateForward_32;
            this.nextBarButtonItem.Id = 1;
            this.nextBarButtonItem.Name = "nextBarButtonItem";
            this.nextBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.nextBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.nextBarButtonItem_ItemClick);
            // 
            // cancelBarButtonItem
            // 
            this.cancelBarButtonItem.Caption = "Cancel";
            this.cancelBarButtonItem.Glyph = IconResources.Close_32;
            this.cancelBarButtonItem.Id = 2;
            this.cancelBarButtonItem.Name = "cancelBarButtonItem";
            this.cancelBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.cancelBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelBarButtonItem_ItemClick);
            // 
            // wizardRibbonPage
            // 
            this.wizardRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.progressRibbonPageGroup});
            this.wizardRibbonPage.Name = "wizardRibbonPage";
            this.wizardRibbonPage.Text = "Wizard";
            // 
            // progressRibbonPageGroup
            // 
            this.progressRibbonPageGroup.ItemLinks.Add(this.backBarButtonItem);
            this.progressRibbonPageGroup.ItemLinks.Add(this.nextBarButtonItem);
            this.progressRibbonPageGroup.ItemLinks.Add(this.cancelBarButtonItem);
            this.progressRibbonPageGroup.Name = "progressRibbonPageGroup";
            this.progressRibbonPageGroup.ShowCaptionButton = false;
            this.progressRibbonPageGroup.Text = "Progress";
            // 
            // pagePanelControl
            // 
            this.pagePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pagePanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePanelControl.Location = new System.Drawing.Point(150, 96);
            this.pagePanelControl.Name = "pagePanelControl";
            this.pagePanelControl.Size = new System.Drawing.Size(455, 362);
            this.pagePanelControl.TabIndex = 6;
            // 
            // WizardHostView
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pagePanelControl);
            this.Controls.Add(this.titlePanelControl);
            this.Controls.Add(this.ribbonControl);
            this.Name = "WizardHostView";
            this.Size = new System.Drawing.Size(605, 458);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePanelControl)).EndInit();
            this.titlePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pagePanelControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl titlePanelControl;
        private DevExpress.XtraEditors.LabelControl pageTitleLabel;
        private DevExpress.XtraEditors.LabelControl descriptionLabel;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage wizardRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup progressRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem backBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem nextBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem cancelBarButtonItem;
        private DevExpress.XtraEditors.PanelControl pagePanelControl;
    }
}
