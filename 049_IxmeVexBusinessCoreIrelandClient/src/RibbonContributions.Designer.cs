namespace IxmeVex.BusinessCore.Ireland.Client
{
    partial class RibbonContributions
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
            this.components = new System.ComponentModel.Container();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.createClientBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageClientsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.manageMattersBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.recentClientsBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentClientsLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.clientsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.recentMattersBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentMattersLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.mattersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.linkBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.link2BarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.homeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.linksRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.linkPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentClientsLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentMattersLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersBindingSource)).BeginInit();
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
            this.createClientBarButtonItem,
            this.manageClientsBarButton,
            this.manageMattersBarButton,
            this.recentClientsBarEditItem,
            this.recentMattersBarEditItem,            
            this.linkBarButtonItem,
            this.link2BarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 6;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homeRibbonPage});
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.recentClientsLookUpEdit,
            this.recentMattersLookUpEdit});
            this.ribbonControl1.Size = new System.Drawing.Size(629, 142);
            // 
            // createClientBarButtonItem
            // 
            this.createClientBarButtonItem.Caption = "Create Client";
            this.createClientBarButtonItem.Glyph = IxmeVex.BusinessCore.Client.IconResources.Client_New_16;
            this.createClientBarButtonItem.Id = 10;
            this.createClientBarButtonItem.LargeGlyph = IxmeVex.BusinessCore.Client.IconResources.Client_New_32;
            this.createClientBarButtonItem.Name = "createClientBarButtonItem";
            this.createClientBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // manageClientsBarButton
            // 
            this.manageClientsBarButton.Caption = "Find Clients";
            this.manageClientsBarButton.Glyph = IxmeVex.BusinessCore.Client.IconResources.Clients_32;
            this.manageClientsBarButton.Id = 1;
            this.manageClientsBarButton.Name = "manageClientsBarButton";
            this.manageClientsBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // manageMattersBarButton
            // 
            this.manageMattersBarButton.Caption = "Find Matters";
            this.manageMattersBarButton.Glyph = IxmeVex.BusinessCore.Client.IconResources.Matters_16;
            this.manageMattersBarButton.Id = 2;
            this.manageMattersBarButton.LargeGlyph = IxmeVex.BusinessCore.Client.IconResources.Matters_32;
            this.manageMattersBarButton.Name = "manageMattersBarButton";
            this.manageMattersBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // recentClientsBarEditItem
            // 
            this.recentClientsBarEditItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.recentClientsBarEditItem.Edit = this.recentClientsLookUpEdit;
            this.recentClientsBarEditItem.Id = 4;
            this.recentClientsBarEditItem.Name = "recentClientsBarEditItem";
            this.recentClientsBarEditItem.Width = 100;
            // 
            // recentClientsLookUpEdit
            // 
            this.recentClientsLookUpEdit.AutoHeight = false;
            this.recentClientsLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.recentClientsLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Recently Used Clients", 56, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.recentClientsLookUpEdit.DataSource = this.clientsBindingSource;
            this.recentClientsLookUpEdit.DisplayMember = "FullName";
            this.recentClientsLookUpEdit.Name = "recentClientsLookUpEdit";
            this.recentClientsLookUpEdit.NullText = "Recently Used";
            this.recentClientsLookUpEdit.ValueMember = "ClientID";
            this.recentClientsLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.recentClientsLookUpEdit_EditValueChanging);
            // 
            // clientsBindingSource
            // 
            this.clientsBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient);
            // 
            // recentMattersBarEditItem
            // 
            this.recentMattersBarEditItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.recentMattersBarEditItem.Edit = this.recentMattersLookUpEdit;
            this.recentMattersBarEditItem.Id = 5;
            this.recentMattersBarEditItem.Name = "recentMattersBarEditItem";
            this.recentMattersBarEditItem.Width = 100;
            // 
            // recentMattersLookUpEdit
            // 
            this.recentMattersLookUpEdit.AutoHeight = false;
            this.recentMattersLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.recentMattersLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Recently Used Matters", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.recentMattersLookUpEdit.DataSource = this.mattersBindingSource;
            this.recentMattersLookUpEdit.DisplayMember = "DisplayName";
            this.recentMattersLookUpEdit.Name = "recentMattersLookUpEdit";
            this.recentMattersLookUpEdit.NullText = "Recently Used";
            this.recentMattersLookUpEdit.ValueMember = "MatterID";
            this.recentMattersLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.recentMattersLookUpEdit_EditValueChanging);
            // 
            // mattersBindingSource
            // 
            this.mattersBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
            // 
            // linkBarButtonItem
            // 
            this.linkBarButtonItem.Caption = "Link Name 1";
            this.linkBarButtonItem.Glyph = IxmeVex.BusinessCore.Client.IconResources.OpenHyperlink_32;
            this.linkBarButtonItem.Id = 6;
            this.linkBarButtonItem.Name = "linkBarButtonItem";
            this.linkBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // link2BarButtonItem
            // 
            this.link2BarButtonItem.Caption = "Link Name 2";
            this.link2BarButtonItem.Id = 7;
            this.link2BarButtonItem.Name = "link2BarButtonItem";
            // 
            // homeRibbonPage
            // 
            this.homeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,            
            this.linksRibbonPageGroup});
            this.homeRibbonPage.MergeOrder = 100;
            this.homeRibbonPage.Name = "homeRibbonPage";
            this.homeRibbonPage.Text = "Home";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.manageClientsBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.createClientBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.recentClientsBarEditItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.manageMattersBarButton, true);
            this.ribbonPageGroup1.ItemLinks.Add(this.recentMattersBarEditItem);
            this.ribbonPageGroup1.MergeOrder = 0;
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Clients && Matters";
            // 
            // linksRibbonPageGroup
            // 
            this.linksRibbonPageGroup.ItemLinks.Add(this.linkBarButtonItem);
            this.linksRibbonPageGroup.Name = "linksRibbonPageGroup";
            this.linksRibbonPageGroup.ShowCaptionButton = false;
            this.linksRibbonPageGroup.Text = "Links";
            this.linksRibbonPageGroup.Visible = false;
            // 
            // linkPopupMenu
            // 
            this.linkPopupMenu.ItemLinks.Add(this.link2BarButtonItem);
            this.linkPopupMenu.Name = "linkPopupMenu";
            this.linkPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // RibbonContributions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ribbonControl1);
            this.Name = "RibbonContributions";
            this.Size = new System.Drawing.Size(629, 311);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentClientsLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentMattersLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        internal DevExpress.XtraBars.BarButtonItem createClientBarButtonItem;
        internal DevExpress.XtraBars.BarButtonItem manageClientsBarButton;
        internal DevExpress.XtraBars.BarButtonItem manageMattersBarButton;
        internal DevExpress.XtraBars.Ribbon.RibbonPage homeRibbonPage;
        private DevExpress.XtraBars.BarEditItem recentClientsBarEditItem;
        private System.Windows.Forms.BindingSource clientsBindingSource;
        public DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentClientsLookUpEdit;
        private System.Windows.Forms.BindingSource mattersBindingSource;
        public DevExpress.XtraBars.BarEditItem recentMattersBarEditItem;
        public DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentMattersLookUpEdit;
        internal DevExpress.XtraBars.Ribbon.RibbonPageGroup linksRibbonPageGroup;
        internal DevExpress.XtraBars.BarButtonItem linkBarButtonItem;
        internal DevExpress.XtraBars.PopupMenu linkPopupMenu;
        private DevExpress.XtraBars.BarButtonItem link2BarButtonItem;

    }
}
