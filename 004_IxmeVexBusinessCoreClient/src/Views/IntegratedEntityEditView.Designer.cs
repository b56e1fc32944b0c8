using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.Views;

namespace IxmeVex.BusinessCore.Client.Views
{
    partial class IntegratedEntityEditView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegratedEntityEditView));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.infoPanel = new DevExpress.XtraEditors.PanelControl();
            this.entityGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.secondaryTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.entityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.primaryTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.tabPagePanel = new DevExpress.XtraEditors.PanelControl();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.entityRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.entityRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.generalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.permissionsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoPanel)).BeginInit();
            this.infoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityGroupControl)).BeginInit();
            this.entityGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPagePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.infoPanel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.tabPagePanel, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 95);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(717, 409);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // infoPanel
            // 
            this.infoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoPanel.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.infoPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tableLayoutPanel.SetColumnSpan(this.infoPanel, 2);
            this.infoPanel.Controls.Add(this.entityGroupControl);
            this.infoPanel.Location = new System.Drawing.Point(3, 3);
            this.infoPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.infoPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Size = new System.Drawing.Size(711, 60);
            this.infoPanel.TabIndex = 3;
            // 
            // entityGroupControl
            // 
            this.entityGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.entityGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.entityGroupControl.AppearanceCaption.Options.UseFont = true;
            this.entityGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.entityGroupControl.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.entityGroupControl.Controls.Add(this.secondaryTitleLabel);
            this.entityGroupControl.Controls.Add(this.primaryTitleLabel);
            this.entityGroupControl.Controls.Add(this.pictureEdit1);
            this.entityGroupControl.Location = new System.Drawing.Point(-6, -6);
            this.entityGroupControl.Name = "entityGroupControl";
            this.entityGroupControl.Size = new System.Drawing.Size(723, 72);
            this.entityGroupControl.TabIndex = 3;
            this.entityGroupControl.Text = "Entity";
            // 
            // secondaryTitleLabel
            // 
            this.secondaryTitleLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entityBindingSource, "ContactsSummary", true));
            this.secondaryTitleLabel.Location = new System.Drawing.Point(64, 41);
            this.secondaryTitleLabel.Name = "secondaryTitleLabel";
            this.secondaryTitleLabel.Size = new System.Drawing.Size(40, 13);
            this.secondaryTitleLabel.TabIndex = 4;
            this.secondaryTitleLabel.Text = "[Details]";
            this.secondaryTitleLabel.UseMnemonic = false;
            // 
            // entityBindingSource
            // 
            this.entityBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
            // 
            // primaryTitleLabel
            // 
            this.primaryTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 13F);
            this.primaryTitleLabel.Appearance.Options.UseFont = true;
            this.primaryTitleLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entityBindingSource, "FullName", true));
            this.primaryTitleLabel.Location = new System.Drawing.Point(64, 10);
            this.primaryTitleLabel.Name = "primaryTitleLabel";
            this.primaryTitleLabel.Size = new System.Drawing.Size(104, 21);
            this.primaryTitleLabel.TabIndex = 3;
            this.primaryTitleLabel.Text = "[Client Name]";
            this.primaryTitleLabel.UseMnemonic = false;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = IconResources.Clients_32;
            this.pictureEdit1.Location = new System.Drawing.Point(11, 3);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Size = new System.Drawing.Size(40, 57);
            this.pictureEdit1.TabIndex = 1;
            // 
            // tabPagePanel
            // 
            this.tabPagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tableLayoutPanel.SetColumnSpan(this.tabPagePanel, 2);
            this.tabPagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPagePanel.Location = new System.Drawing.Point(3, 69);
            this.tabPagePanel.Name = "tabPagePanel";
            this.tabPagePanel.Size = new System.Drawing.Size(711, 337);
            this.tabPagePanel.TabIndex = 2;
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            // 
            // 
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.saveBarButtonItem,
            this.closeBarButtonItem,
            this.permissionsBarButtonItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 3;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.entityRibbonPageCategory});
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(717, 95);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Id = 0;
            this.saveBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("saveBarButtonItem.ImageOptions.Image")));
            this.saveBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("saveBarButtonItem.ImageOptions.LargeImage")));
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close Window";
            this.closeBarButtonItem.Id = 1;
            this.closeBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("closeBarButtonItem.ImageOptions.Image")));
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // entityRibbonPageCategory
            // 
            this.entityRibbonPageCategory.Color = System.Drawing.Color.Empty;
            this.entityRibbonPageCategory.Name = "entityRibbonPageCategory";
            this.entityRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.entityRibbonPage});
            this.entityRibbonPageCategory.Text = "Entity";
            // 
            // entityRibbonPage
            // 
            this.entityRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.generalRibbonPageGroup});
            this.entityRibbonPage.Name = "entityRibbonPage";
            this.entityRibbonPage.Text = "Entity";
            // 
            // generalRibbonPageGroup
            // 
            this.generalRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.generalRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.generalRibbonPageGroup.Name = "generalRibbonPageGroup";
            this.generalRibbonPageGroup.ShowCaptionButton = false;
            this.generalRibbonPageGroup.Text = "General";
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // permissionsBarButtonItem
            // 
            this.permissionsBarButtonItem.Caption = "Permissions";
            this.permissionsBarButtonItem.Id = 2;
            this.permissionsBarButtonItem.ImageOptions.Image = global::IxmeVex.BusinessCore.Client.Properties.Resources.ACL_32;
            this.permissionsBarButtonItem.ImageOptions.LargeImage = global::IxmeVex.BusinessCore.Client.Properties.Resources.ACL_32;
            this.permissionsBarButtonItem.Name = "permissionsBarButtonItem";
            this.permissionsBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // IntegratedEntityEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.ribbonControl);
            this.Name = "IntegratedEntityEditView";
            this.Size = new System.Drawing.Size(717, 504);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoPanel)).EndInit();
            this.infoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.entityGroupControl)).EndInit();
            this.entityGroupControl.ResumeLayout(false);
            this.entityGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPagePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected DevExpress.XtraEditors.PanelControl tabPagePanel;
        protected DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        protected DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        protected DevExpress.XtraBars.Ribbon.RibbonPage entityRibbonPage;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup generalRibbonPageGroup;
        protected DevExpress.XtraBars.Docking.DockManager dockManager;
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        protected DevExpress.XtraEditors.PanelControl infoPanel;
        private System.Windows.Forms.BindingSource entityBindingSource;
        protected DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        protected DevExpress.XtraEditors.GroupControl entityGroupControl;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory entityRibbonPageCategory;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.LabelControl secondaryTitleLabel;
        private DevExpress.XtraEditors.LabelControl primaryTitleLabel;
        private DevExpress.XtraBars.BarButtonItem permissionsBarButtonItem;
        #endregion
    }
}
