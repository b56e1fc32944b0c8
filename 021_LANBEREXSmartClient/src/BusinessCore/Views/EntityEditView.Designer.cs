using LANBEREX.Infrastructure.Resources;
using SelbeRa.Accounting.Resources;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	partial class EntityEditView
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.infoPanel = new DevExpress.XtraEditors.PanelControl();
			this.entityGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.entityBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.tabPagePanel = new DevExpress.XtraEditors.PanelControl();
			this.mainDetailsPanel = new DevExpress.XtraEditors.PanelControl();
			this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.entityRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
			this.entityRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.generalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infoPanel)).BeginInit();
			this.infoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.entityGroupControl)).BeginInit();
			this.entityGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabPagePanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainDetailsPanel)).BeginInit();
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
			this.tableLayoutPanel.Controls.Add(this.mainDetailsPanel, 1, 0);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 95);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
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
			this.infoPanel.Controls.Add(this.entityGroupControl);
			this.infoPanel.Location = new System.Drawing.Point(3, 3);
			this.infoPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.infoPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.infoPanel.Name = "infoPanel";
			this.infoPanel.Padding = new System.Windows.Forms.Padding(6);
			this.infoPanel.Size = new System.Drawing.Size(244, 134);
			this.infoPanel.TabIndex = 3;
			// 
			// entityGroupControl
			// 
			this.entityGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.entityGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.entityGroupControl.AppearanceCaption.Options.UseFont = true;
			this.entityGroupControl.ContentImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.users41;
			this.entityGroupControl.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.entityGroupControl.Controls.Add(this.labelControl8);
			this.entityGroupControl.Controls.Add(this.labelControl6);
			this.entityGroupControl.Controls.Add(this.labelControl10);
			this.entityGroupControl.Location = new System.Drawing.Point(0, 0);
			this.entityGroupControl.Name = "entityGroupControl";
			this.entityGroupControl.Size = new System.Drawing.Size(244, 134);
			this.entityGroupControl.TabIndex = 3;
			this.entityGroupControl.Text = "Entity";
			// 
			// labelControl8
			// 
			this.labelControl8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl8.AutoEllipsis = true;
			this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl8.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entityBindingSource, "PrimaryAssociateName", true));
			this.labelControl8.Location = new System.Drawing.Point(56, 42);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(179, 13);
			this.labelControl8.TabIndex = 2;
			this.labelControl8.Text = "Mr. Client Last";
			// 
			// entityBindingSource
			// 
			this.entityBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
			// 
			// labelControl6
			// 
			this.labelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelControl6.Appearance.Options.UseFont = true;
			this.labelControl6.AutoEllipsis = true;
			this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl6.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entityBindingSource, "FullName", true));
			this.labelControl6.Location = new System.Drawing.Point(56, 23);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(143, 13);
			this.labelControl6.TabIndex = 1;
			this.labelControl6.Text = "Client Corporation";
			// 
			// labelControl10
			// 
			this.labelControl10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl10.AutoEllipsis = true;
			this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl10.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entityBindingSource, "PrimaryAssociateContact", true));
			this.labelControl10.Location = new System.Drawing.Point(56, 61);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(182, 14);
			this.labelControl10.TabIndex = 0;
			this.labelControl10.Text = "Home Phone: +61 415 000 000";
			this.labelControl10.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
			// 
			// tabPagePanel
			// 
			this.tabPagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tableLayoutPanel.SetColumnSpan(this.tabPagePanel, 2);
			this.tabPagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPagePanel.Location = new System.Drawing.Point(3, 143);
			this.tabPagePanel.Name = "tabPagePanel";
			this.tabPagePanel.Size = new System.Drawing.Size(711, 263);
			this.tabPagePanel.TabIndex = 2;
			// 
			// mainDetailsPanel
			// 
			this.mainDetailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mainDetailsPanel.Location = new System.Drawing.Point(253, 3);
			this.mainDetailsPanel.Name = "mainDetailsPanel";
			this.mainDetailsPanel.Size = new System.Drawing.Size(461, 134);
			this.mainDetailsPanel.TabIndex = 4;
			// 
			// ribbonControl
			// 
			this.ribbonControl.ExpandCollapseItem.Id = 0;
			this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.saveBarButtonItem,
            this.closeBarButtonItem});
			this.ribbonControl.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl.MaxItemId = 2;
			this.ribbonControl.Name = "ribbonControl";
			this.ribbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.entityRibbonPageCategory});
			this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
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
			this.saveBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.disk_blue;
			this.saveBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.disk_blue1;
			this.saveBarButtonItem.Name = "saveBarButtonItem";
			this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
			// 
			// closeBarButtonItem
			// 
			this.closeBarButtonItem.Caption = "Close";
			this.closeBarButtonItem.Id = 1;
			this.closeBarButtonItem.ImageOptions.Image = IconResources.Close_32;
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
			// EntityEditView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.ribbonControl);
			this.Name = "EntityEditView";
			this.Size = new System.Drawing.Size(717, 504);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.tableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.infoPanel)).EndInit();
			this.infoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.entityGroupControl)).EndInit();
			this.entityGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabPagePanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainDetailsPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		protected DevExpress.XtraEditors.PanelControl tabPagePanel;
		protected DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
		protected DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
		protected DevExpress.XtraBars.Ribbon.RibbonPage entityRibbonPage;
		protected DevExpress.XtraBars.Ribbon.RibbonPageGroup generalRibbonPageGroup;
		protected DevExpress.XtraBars.Docking.DockManager dockManager;
		protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		protected DevExpress.XtraEditors.PanelControl infoPanel;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private System.Windows.Forms.BindingSource entityBindingSource;
		protected DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
		protected DevExpress.XtraEditors.GroupControl entityGroupControl;
		private DevExpress.XtraEditors.PanelControl mainDetailsPanel;
		private DevExpress.XtraBars.Ribbon.RibbonPageCategory entityRibbonPageCategory;
	}
}
