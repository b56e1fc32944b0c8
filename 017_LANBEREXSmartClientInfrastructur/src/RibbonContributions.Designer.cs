using System.ComponentModel;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.SmartClient.Infrastructure.Module.Properties;

namespace LANBEREX.SmartClient.Infrastructure.Module
{
    public class RibbonContributions : BaseView
    {
        private IContainer components;
        internal RibbonControl ribbonControl;
        internal BarButtonItem optionsBarButtonItem;
        internal ApplicationMenu applicationMenu;
        private PopupMenu connectionPopupMenu;
        internal BarCheckItem workOfflineBarButtonItem;
        internal BarButtonItem helpBarButtonItem;
        internal BarButtonItem editMyAccountBarButton;
        internal BarButtonItem logoutBarButton;
        public RibbonPage managementRibbonPage;
        public BarButtonItem manageRolesBarButtonItem;
        public RibbonPageGroup securityRibbonPageGroup;
        public BarButtonItem securityEntitiesBarButton;

        public RibbonContributions()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RibbonContributions));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.optionsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.workOfflineBarButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.manageRolesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.helpBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.securityEntitiesBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.editMyAccountBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.logoutBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.managementRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.securityRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.applicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu();
            this.connectionPopupMenu = new DevExpress.XtraBars.PopupMenu();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.ExpandCollapseItem.Name = Resources.View_Control_Property;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.optionsBarButtonItem,
            this.workOfflineBarButtonItem,
            this.manageRolesBarButtonItem,
            this.helpBarButtonItem,
            this.securityEntitiesBarButton,
            this.editMyAccountBarButton,
            this.logoutBarButton});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 11;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.PageHeaderItemLinks.Add(this.helpBarButtonItem);
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.managementRibbonPage});
            this.ribbonControl.SelectedPage = this.managementRibbonPage;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(313, 118);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // optionsBarButtonItem
            // 
            this.optionsBarButtonItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.optionsBarButtonItem.Caption = "Accounts Options";
            this.optionsBarButtonItem.Description = "View and modify accounting related settings.";
            this.optionsBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("optionsBarButtonItem.Glyph")));
            this.optionsBarButtonItem.Id = 1;
            this.optionsBarButtonItem.Name = "optionsBarButtonItem";
            this.optionsBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // workOfflineBarButtonItem
            // 
            this.workOfflineBarButtonItem.Caption = "Work Offline";
            this.workOfflineBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("workOfflineBarButtonItem.Glyph")));
            this.workOfflineBarButtonItem.Id = 5;
            this.workOfflineBarButtonItem.Name = "workOfflineBarButtonItem";
            toolTipTitleItem1.Text = "Work Offline";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Select this option when you do not have a connection to the server. If the task yo" +
    "u are performing supports working offline, your work will be saved to the serve" +
    "r once the connection is restored.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.workOfflineBarButtonItem.SuperTip = superToolTip1;
            // 
            // manageRolesBarButtonItem
            // 
            this.manageRolesBarButtonItem.Caption = "Manage Roles";
            this.manageRolesBarButtonItem.Glyph = Resources.ManageRoles_32;
            this.manageRolesBarButtonItem.Id = 6;
            this.manageRolesBarButtonItem.Name = "manageRolesBarButtonItem";
            this.manageRolesBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // helpBarButtonItem
            // 
            this.helpBarButtonItem.Caption = "Help";
            this.helpBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("helpBarButtonItem.Glyph")));
            this.helpBarButtonItem.Id = 7;
            this.helpBarButtonItem.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("helpBarButtonItem.LargeGlyph")));
            this.helpBarButtonItem.Name = "helpBarButtonItem";
            // 
            // securityEntitiesBarButton
            // 
            this.securityEntitiesBarButton.Caption = "Users && Groups";
            this.securityEntitiesBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("securityEntitiesBarButton.Glyph")));
            this.securityEntitiesBarButton.Id = 8;
            this.securityEntitiesBarButton.Name = "securityEntitiesBarButton";
            this.securityEntitiesBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;

            // 
            // editMyAccountBarButton
            // 
            this.editMyAccountBarButton.Caption = "Edit My Account...";
            this.editMyAccountBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("editMyAccountBarButton.Glyph")));
            this.editMyAccountBarButton.Id = 9;
            this.editMyAccountBarButton.Name = "editMyAccountBarButton";
            // 
            // logoutBarButton
            // 
            this.logoutBarButton.Caption = "Log Out";
            this.logoutBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("logoutBarButton.Glyph")));
            this.logoutBarButton.Id = 10;
            this.logoutBarButton.Name = "logoutBarButton";
            // 
            // managementRibbonPage
            // 
            this.managementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.securityRibbonPageGroup});
            this.managementRibbonPage.MergeOrder = 500;
            this.managementRibbonPage.Name = "managementRibbonPage";
            this.managementRibbonPage.Text = "Management";
            // 
            // securityRibbonPageGroup
            // 
            this.securityRibbonPageGroup.ItemLinks.Add(this.manageRolesBarButtonItem);
            this.securityRibbonPageGroup.ItemLinks.Add(this.securityEntitiesBarButton);
            this.securityRibbonPageGroup.Name = "securityRibbonPageGroup";
            this.securityRibbonPageGroup.ShowCaptionButton = false;
            this.securityRibbonPageGroup.Text = "Security";
            // 
            // applicationMenu
            // 
            this.applicationMenu.ItemLinks.Add(this.optionsBarButtonItem);
            this.applicationMenu.ItemLinks.Add(this.helpBarButtonItem);
            this.applicationMenu.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.applicationMenu.Name = "applicationMenu";
            this.applicationMenu.Ribbon = this.ribbonControl;
            // 
            // connectionPopupMenu
            // 
            this.connectionPopupMenu.ItemLinks.Add(this.logoutBarButton);
            this.connectionPopupMenu.Name = "connectionPopupMenu";
            this.connectionPopupMenu.Ribbon = this.ribbonControl;

            // RibbonContributions
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ribbonControl);
            this.Name = "RibbonContributions";
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionPopupMenu)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
