namespace SelbeRa.Management.Client {
    partial class RibbonContributions {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonContributions));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.viewCurrentUsersBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.operationsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.systemAdminRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            // 
            // 
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.viewCurrentUsersBarButton,
            this.operationsBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 2;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.systemAdminRibbonPage});
            this.ribbonControl1.Size = new System.Drawing.Size(564, 117);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // viewCurrentUsersBarButton
            // 
            this.viewCurrentUsersBarButton.Caption = "View Current Users";
            this.viewCurrentUsersBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("viewCurrentUsersBarButton.Glyph")));
            this.viewCurrentUsersBarButton.Id = 0;
            this.viewCurrentUsersBarButton.Name = "viewCurrentUsersBarButton";
            this.viewCurrentUsersBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // operationsBarButtonItem
            // 
            this.operationsBarButtonItem.Caption = "Operations Monitor";
            this.operationsBarButtonItem.Glyph = global::SelbeRa.Management.Client.Properties.Resources.OperationsMonitor_16;
            this.operationsBarButtonItem.Id = 1;
            this.operationsBarButtonItem.LargeGlyph = global::SelbeRa.Management.Client.Properties.Resources.OperationsMonitor_32;
            this.operationsBarButtonItem.Name = "operationsBarButtonItem";
            this.operationsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.operationsBarButtonItem_ItemClick);
            // 
            // systemAdminRibbonPage
            // 
            this.systemAdminRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.systemAdminRibbonPage.MergeOrder = 600;
            this.systemAdminRibbonPage.Name = "systemAdminRibbonPage";
            this.systemAdminRibbonPage.Text = "System Administration";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.operationsBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.viewCurrentUsersBarButton);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Users";
            // 
            // RibbonContributions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ribbonControl1);
            this.Name = "RibbonContributions";
            this.Size = new System.Drawing.Size(564, 379);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        internal DevExpress.XtraBars.BarButtonItem viewCurrentUsersBarButton;
        internal DevExpress.XtraBars.Ribbon.RibbonPage systemAdminRibbonPage;
        internal DevExpress.XtraBars.BarButtonItem operationsBarButtonItem;
    }
}
