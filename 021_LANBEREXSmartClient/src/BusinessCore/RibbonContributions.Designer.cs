using System;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore
{
    public class RibbonContributions: LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView,IBuilderAware
    {
        #region Constructor
        public RibbonContributions()
        {
            InitializeComponent();      
        }
        #endregion

        #region IBuilderAware methods

        public void OnBuiltUp(string id)
        {
            LoadRecentlyUsed(null);

        }

        public void OnTearingDown()
        {
        }

        #endregion

        #region Control events
        // implement the action when user select the matter from lockupedit

        private void recentMattersLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            e.Cancel = true;
            long matterID = (long)e.NewValue;

            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, matterID);


        }

        private void recentMattersBarEditItem_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void recentClientsLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            e.Cancel = true;
            var clientId = (long)e.NewValue;
            ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem, this, clientId);
        }

        private void recentEmployeesLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            e.Cancel = true;
            long employeeId = (long)e.NewValue;

            ActionCatalog.Execute("O:BusinessCore.EditEmployee", WorkItem, this, employeeId);
        }

        void recentEntitiesLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            e.Cancel = true;
            long entityId = (long)e.NewValue;

            ActionCatalog.Execute("O:BusinessCore.OpenEntity", WorkItem, this, entityId);
        }
        #endregion

        #region Subscribe methods

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/RecentlyUsedEntityUpdated")]
        public void OnRecentlyUsedEntityUpdated(object sender, LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventArgs<object> e)
        {
            var item = e.Entity;

            LoadRecentlyUsed(item);
        }
        #endregion

        #region Private methods

        void LoadRecentlyUsed(object affected)
        {
            if (affected == null || affected is LANBEREX.WebService.ServiceContracts.DataTypes.MatterSimpleAggregate)
            {
                mattersBindingSource.DataSource = SmartClientService.FindRecentlyUsed<LANBEREX.WebService.ServiceContracts.DataTypes.MatterSimpleAggregate>().Select(
                    (ma) =>
                    {
                        return new BusinessEntities.FormattedMatter(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(ma));
                    }
                    ).ToList();
            }

            if (affected == null || affected is LANBEREX.WebService.ServiceContracts.DataTypes.ClientSimpleAggregate)
            {
                clientsBindingSource.DataSource = SmartClientService.FindRecentlyUsed<LANBEREX.WebService.ServiceContracts.DataTypes.ClientSimpleAggregate>().Select(
                    (ca) =>
                    {
                        return new BusinessEntities.FormattedClient(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(ca));

                    }
                    ).ToList();
            }

            if (affected == null || affected is LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeSimpleAggregate)
            {
                employeesBindingSource.DataSource = SmartClientService.FindRecentlyUsed<LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeSimpleAggregate>().Select(
                    (ea) =>
                    {
                        return new BusinessEntities.FormattedEmployee(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Employee>(ea));
                    }
                    ).ToList();
            }

            if (affected == null || affected is LANBEREX.WebService.ServiceContracts.DataTypes.EntitySimpleAggregate)
            {
                entitiesBindingSource.DataSource = SmartClientService.FindRecentlyUsed<LANBEREX.WebService.ServiceContracts.DataTypes.EntitySimpleAggregate>().Select(
                    ea =>
                    {
                        return new BusinessEntities.FormattedEntity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Entity>(ea));
                    }
                ).ToList();
            }
        }

        #endregion

        #region Dependent services

        private LANBEREX.SmartClient.Infrastructure.Interface.Services.IActionCatalogService ActionCatalog
        {
            get { return WorkItem.Services.Get<LANBEREX.SmartClient.Infrastructure.Interface.Services.IActionCatalogService>(); }
        }

        private LANBEREX.SmartClient.Infrastructure.Interface.Services.ISmartClientService SmartClientService
        {
            get { return WorkItem.Services.Get<LANBEREX.SmartClient.Infrastructure.Interface.Services.ISmartClientService>(); }
        }

        private LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService
        {
            get { return WorkItem.Services.Get<LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService>(); }
        }

        #endregion

        #region Visual control initialisation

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonContributions));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.manageClientsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageMattersBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageEmployeesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageEntitiesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.reportListBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.createClientBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recentClientsBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentClientsLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.clientsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.createMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recentMattersBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentMattersLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.mattersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.createEntityBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.entitiesBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentEntitiesLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.entitiesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.createEmployeeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.employeesBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentEmployeesLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.employeesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.customiseReportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageTasksBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageAppointmentsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageSafeCustodiesButton = new DevExpress.XtraBars.BarButtonItem();
            this.homeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.commonRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.entitiesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.reportsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.managementRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.employeeRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.safeCustodiesPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentClientsLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentMattersLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentEntitiesLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entitiesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentEmployeesLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonKeyTip = "APPLICATION";
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.manageClientsBarButtonItem,
            this.manageMattersBarButtonItem,
            this.manageEmployeesBarButtonItem,
            this.manageEntitiesBarButtonItem,
            this.reportListBarButtonItem,
            this.createClientBarButtonItem,
            this.recentClientsBarEditItem,
            this.createMatterBarButtonItem,
            this.recentMattersBarEditItem,
            this.createEntityBarButtonItem,
            this.entitiesBarEditItem,
            this.createEmployeeBarButtonItem,
            this.employeesBarEditItem,
            this.customiseReportBarButtonItem,
            this.manageTasksBarButtonItem,
            this.manageAppointmentsBarButtonItem,
            this.manageSafeCustodiesButton,
            this.ribbonControl1.SearchEditItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 30;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homeRibbonPage,
            this.managementRibbonPage});
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.recentClientsLookUpEdit,
            this.recentMattersLookUpEdit,
            this.recentEntitiesLookUpEdit,
            this.recentEmployeesLookUpEdit});
            this.ribbonControl1.Size = new System.Drawing.Size(721, 150);
            // 
            // manageClientsBarButtonItem
            // 
            this.manageClientsBarButtonItem.Caption = "Manage Clients";
            this.manageClientsBarButtonItem.Id = 0;
            this.manageClientsBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("manageClientsBarButtonItem.ImageOptions.LargeImage")));
            this.manageClientsBarButtonItem.Name = "manageClientsBarButtonItem";
            // 
            // manageMattersBarButtonItem
            // 
            this.manageMattersBarButtonItem.Caption = "Manage Matters";
            this.manageMattersBarButtonItem.Id = 4;
            this.manageMattersBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("manageMattersBarButtonItem.ImageOptions.LargeImage")));
            this.manageMattersBarButtonItem.Name = "manageMattersBarButtonItem";
            // 
            // manageEmployeesBarButtonItem
            // 
            this.manageEmployeesBarButtonItem.Caption = "Manage Employees";
            this.manageEmployeesBarButtonItem.Id = 5;
            this.manageEmployeesBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("manageEmployeesBarButtonItem.ImageOptions.LargeImage")));
            this.manageEmployeesBarButtonItem.Name = "manageEmployeesBarButtonItem";
            // 
            // manageEntitiesBarButtonItem
            // 
            this.manageEntitiesBarButtonItem.Caption = "Manage Entities";
            this.manageEntitiesBarButtonItem.Id = 7;
            this.manageEntitiesBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("manageEntitiesBarButtonItem.ImageOptions.LargeImage")));
            this.manageEntitiesBarButtonItem.Name = "manageEntitiesBarButtonItem";
            // 
            // reportListBarButtonItem
            // 
            this.reportListBarButtonItem.Caption = "Report Browser";
            this.reportListBarButtonItem.Id = 9;
            this.reportListBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Reports_32;
            this.reportListBarButtonItem.Name = "reportListBarButtonItem";
            this.reportListBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // createClientBarButtonItem
            // 
            this.createClientBarButtonItem.Caption = "Create Client";
            this.createClientBarButtonItem.Id = 10;
            this.createClientBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("createClientBarButtonItem.ImageOptions.Image")));
            this.createClientBarButtonItem.Name = "createClientBarButtonItem";
            // 
            // recentClientsBarEditItem
            // 
            this.recentClientsBarEditItem.Edit = this.recentClientsLookUpEdit;
            this.recentClientsBarEditItem.EditWidth = 100;
            this.recentClientsBarEditItem.Id = 12;
            this.recentClientsBarEditItem.Name = "recentClientsBarEditItem";
            // 
            // recentClientsLookUpEdit
            // 
            this.recentClientsLookUpEdit.AutoHeight = false;
            this.recentClientsLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.recentClientsLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Recently Used Clients", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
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
            // createMatterBarButtonItem
            // 
            this.createMatterBarButtonItem.Caption = "Create Matter";
            this.createMatterBarButtonItem.Id = 13;
            this.createMatterBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("createMatterBarButtonItem.ImageOptions.Image")));
            this.createMatterBarButtonItem.Name = "createMatterBarButtonItem";
            // 
            // recentMattersBarEditItem
            // 
            this.recentMattersBarEditItem.Edit = this.recentMattersLookUpEdit;
            this.recentMattersBarEditItem.EditWidth = 100;
            this.recentMattersBarEditItem.Id = 15;
            this.recentMattersBarEditItem.Name = "recentMattersBarEditItem";
            this.recentMattersBarEditItem.EditValueChanged += new System.EventHandler(this.recentMattersBarEditItem_EditValueChanged);
            // 
            // recentMattersLookUpEdit
            // 
            this.recentMattersLookUpEdit.AutoHeight = false;
            this.recentMattersLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.recentMattersLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Recently Used Matters", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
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
            // createEntityBarButtonItem
            // 
            this.createEntityBarButtonItem.Caption = "Create Entity";
            this.createEntityBarButtonItem.Id = 16;
            this.createEntityBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Entity_New_32;
            this.createEntityBarButtonItem.Name = "createEntityBarButtonItem";
            // 
            // entitiesBarEditItem
            // 
            this.entitiesBarEditItem.Edit = this.recentEntitiesLookUpEdit;
            this.entitiesBarEditItem.EditWidth = 100;
            this.entitiesBarEditItem.Id = 17;
            this.entitiesBarEditItem.Name = "entitiesBarEditItem";
            // 
            // recentEntitiesLookUpEdit
            // 
            this.recentEntitiesLookUpEdit.AutoHeight = false;
            this.recentEntitiesLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.recentEntitiesLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Recently Used Entities", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.recentEntitiesLookUpEdit.DataSource = this.entitiesBindingSource;
            this.recentEntitiesLookUpEdit.DisplayMember = "FullName";
            this.recentEntitiesLookUpEdit.Name = "recentEntitiesLookUpEdit";
            this.recentEntitiesLookUpEdit.NullText = "Recently Used";
            this.recentEntitiesLookUpEdit.ValueMember = "EntityID";
            this.recentEntitiesLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.recentEntitiesLookUpEdit_EditValueChanging);
            // 
            // entitiesBindingSource
            // 
            this.entitiesBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
            // 
            // createEmployeeBarButtonItem
            // 
            this.createEmployeeBarButtonItem.Caption = "Create Employee";
            this.createEmployeeBarButtonItem.Id = 18;
            this.createEmployeeBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("createEmployeeBarButtonItem.ImageOptions.Image")));
            this.createEmployeeBarButtonItem.Name = "createEmployeeBarButtonItem";
            // 
            // employeesBarEditItem
            // 
            this.employeesBarEditItem.Edit = this.recentEmployeesLookUpEdit;
            this.employeesBarEditItem.EditWidth = 100;
            this.employeesBarEditItem.Id = 19;
            this.employeesBarEditItem.Name = "employeesBarEditItem";
            // 
            // recentEmployeesLookUpEdit
            // 
            this.recentEmployeesLookUpEdit.AutoHeight = false;
            this.recentEmployeesLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.recentEmployeesLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Recently Used Employee", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.recentEmployeesLookUpEdit.DataSource = this.employeesBindingSource;
            this.recentEmployeesLookUpEdit.DisplayMember = "FullName";
            this.recentEmployeesLookUpEdit.Name = "recentEmployeesLookUpEdit";
            this.recentEmployeesLookUpEdit.NullText = "Recently Used";
            this.recentEmployeesLookUpEdit.ValueMember = "EmployeeID";
            this.recentEmployeesLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.recentEmployeesLookUpEdit_EditValueChanging);
            // 
            // employeesBindingSource
            // 
            this.employeesBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // customiseReportBarButtonItem
            // 
            this.customiseReportBarButtonItem.Caption = "Customise Reports";
            this.customiseReportBarButtonItem.Enabled = false;
            this.customiseReportBarButtonItem.Id = 20;
            this.customiseReportBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Reports_Customise_32;
            this.customiseReportBarButtonItem.Name = "customiseReportBarButtonItem";
            this.customiseReportBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem1.Text = "Customise Reports";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "This functionality is not implemented yet.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.customiseReportBarButtonItem.SuperTip = superToolTip1;
            this.customiseReportBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // manageTasksBarButtonItem
            // 
            this.manageTasksBarButtonItem.Caption = "Manage Tasks";
            this.manageTasksBarButtonItem.Id = 21;
            this.manageTasksBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Tasks_32;
            this.manageTasksBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.T));
            this.manageTasksBarButtonItem.Name = "manageTasksBarButtonItem";
            this.manageTasksBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem2.Text = "My Tasks";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Shows a list of tasks assigned to me.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.manageTasksBarButtonItem.SuperTip = superToolTip2;
            this.manageTasksBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // manageAppointmentsBarButtonItem
            // 
            this.manageAppointmentsBarButtonItem.Caption = "Manage Appointments";
            this.manageAppointmentsBarButtonItem.Id = 22;
            this.manageAppointmentsBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("manageAppointmentsBarButtonItem.ImageOptions.Image")));
            this.manageAppointmentsBarButtonItem.Name = "manageAppointmentsBarButtonItem";
            this.manageAppointmentsBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.manageAppointmentsBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // manageSafeCustodiesButton
            // 
            this.manageSafeCustodiesButton.Caption = "Manage Safe Custodies";
            this.manageSafeCustodiesButton.Id = 28;
            this.manageSafeCustodiesButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyUpdatePacket_32;
            this.manageSafeCustodiesButton.Name = "manageSafeCustodiesButton";
            this.manageSafeCustodiesButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // homeRibbonPage
            // 
            this.homeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.commonRibbonPageGroup,
            this.ribbonPageGroup3,
            this.ribbonPageGroup1,
            this.entitiesRibbonPageGroup,
            this.reportsRibbonPageGroup});
            this.homeRibbonPage.KeyTip = "H";
            this.homeRibbonPage.MergeOrder = 100;
            this.homeRibbonPage.Name = "homeRibbonPage";
            this.homeRibbonPage.Text = "Home";
            // 
            // commonRibbonPageGroup
            // 
            this.commonRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.commonRibbonPageGroup.ItemLinks.Add(this.manageAppointmentsBarButtonItem);
            this.commonRibbonPageGroup.ItemLinks.Add(this.manageTasksBarButtonItem);
            this.commonRibbonPageGroup.Name = "commonRibbonPageGroup";
            this.commonRibbonPageGroup.Text = "Common";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.AllowTextClipping = false;
            this.ribbonPageGroup3.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup3.ItemLinks.Add(this.manageClientsBarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.createClientBarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.recentClientsBarEditItem);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Clients";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup1.ItemLinks.Add(this.manageMattersBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.createMatterBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.recentMattersBarEditItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Matters";
            // 
            // entitiesRibbonPageGroup
            // 
            this.entitiesRibbonPageGroup.AllowTextClipping = false;
            this.entitiesRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.entitiesRibbonPageGroup.ItemLinks.Add(this.manageEntitiesBarButtonItem);
            this.entitiesRibbonPageGroup.ItemLinks.Add(this.createEntityBarButtonItem);
            this.entitiesRibbonPageGroup.ItemLinks.Add(this.entitiesBarEditItem);
            this.entitiesRibbonPageGroup.KeyTip = "ENTITIES";
            this.entitiesRibbonPageGroup.Name = "entitiesRibbonPageGroup";
            this.entitiesRibbonPageGroup.Text = "Entities";
            // 
            // reportsRibbonPageGroup
            // 
            this.reportsRibbonPageGroup.AllowTextClipping = false;
            this.reportsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.reportsRibbonPageGroup.ItemLinks.Add(this.reportListBarButtonItem);
            this.reportsRibbonPageGroup.ItemLinks.Add(this.customiseReportBarButtonItem);
            this.reportsRibbonPageGroup.KeyTip = "R";
            this.reportsRibbonPageGroup.Name = "reportsRibbonPageGroup";
            this.reportsRibbonPageGroup.Text = "Reports";
            // 
            // managementRibbonPage
            // 
            this.managementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.employeeRibbonPageGroup,
            this.safeCustodiesPageGroup});
            this.managementRibbonPage.KeyTip = "M";
            this.managementRibbonPage.MergeOrder = 500;
            this.managementRibbonPage.Name = "managementRibbonPage";
            this.managementRibbonPage.Text = "Management";
            // 
            // employeeRibbonPageGroup
            // 
            this.employeeRibbonPageGroup.AllowTextClipping = false;
            this.employeeRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.employeeRibbonPageGroup.ItemLinks.Add(this.manageEmployeesBarButtonItem);
            this.employeeRibbonPageGroup.ItemLinks.Add(this.createEmployeeBarButtonItem);
            this.employeeRibbonPageGroup.ItemLinks.Add(this.employeesBarEditItem);
            this.employeeRibbonPageGroup.KeyTip = "EMPLOYEES";
            this.employeeRibbonPageGroup.Name = "employeeRibbonPageGroup";
            this.employeeRibbonPageGroup.Text = "Employees";
            // 
            // safeCustodiesPageGroup
            // 
            this.safeCustodiesPageGroup.AllowTextClipping = false;
            this.safeCustodiesPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.safeCustodiesPageGroup.ItemLinks.Add(this.manageSafeCustodiesButton);
            this.safeCustodiesPageGroup.KeyTip = "SAFECUSTODY";
            this.safeCustodiesPageGroup.Name = "safeCustodiesPageGroup";
            this.safeCustodiesPageGroup.Text = "Safe Custody";
            // 
            // ribbonContributions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ribbonControl1);
            this.Name = "RibbonContributions";
            this.Size = new System.Drawing.Size(721, 452);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentClientsLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentMattersLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentEntitiesLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entitiesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentEmployeesLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeesBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        public DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        public DevExpress.XtraBars.BarButtonItem manageClientsBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem manageMattersBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPage managementRibbonPage;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup employeeRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem manageEmployeesBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem manageEntitiesBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup entitiesRibbonPageGroup;
        public DevExpress.XtraBars.Ribbon.RibbonPage homeRibbonPage;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup reportsRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem reportListBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem createClientBarButtonItem;
        public DevExpress.XtraBars.BarEditItem recentClientsBarEditItem;
        public DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentClientsLookUpEdit;
        public DevExpress.XtraBars.BarButtonItem createMatterBarButtonItem;
        public DevExpress.XtraBars.BarEditItem recentMattersBarEditItem;       
        public DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentMattersLookUpEdit;
        private System.Windows.Forms.BindingSource clientsBindingSource;
        private System.Windows.Forms.BindingSource mattersBindingSource;
        private DevExpress.XtraBars.BarEditItem entitiesBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentEntitiesLookUpEdit;
        private DevExpress.XtraBars.BarEditItem employeesBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentEmployeesLookUpEdit;
        private System.Windows.Forms.BindingSource employeesBindingSource;
        private System.Windows.Forms.BindingSource entitiesBindingSource;
        public DevExpress.XtraBars.BarButtonItem createEmployeeBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem createEntityBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem customiseReportBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        public DevExpress.XtraBars.BarButtonItem manageTasksBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup commonRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem manageAppointmentsBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem manageSafeCustodiesButton;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup safeCustodiesPageGroup;
        #endregion
    }
}
