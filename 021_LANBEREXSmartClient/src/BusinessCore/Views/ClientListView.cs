/*
 * A paged client list that shows either a read-only management grid or a banded selector grid with
 * a pick button on each row, and swaps them when the list mode changes. A presenter is injected
 * first; it supplies the search bar and is told when the view has loaded. Searches, opening,
 * creating, deleting, refreshing and closing are all passed to that presenter. Paged results come
 * back through OnUpdateView and are bound to the grid. Committing a selection also records the
 * client as recently used. The management grid's layout is stored as bytes in a per-view config:
 * loaded in OnApplySettings, restored on mode change and written back in OnSaveSettings.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.BusinessCore.Resources;

#endregion

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public class ClientListView : ItemListView, IClientListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientListView"/> class.
        /// </summary>
        public ClientListView()
        {
            // The base class reads rows through ItemXtraGridView, so it is pointed at the
            // management grid here; it stays there until OnViewModeChanged switches to Select
            // mode.
            this.InitializeComponent();
            this.LoadDefaultData = true;
            this.ItemXtraGridView = this.clientGridView;
            this.ListViewMode = Infrastructure.Interface.Constants.ListViewModes.Manage;
        }

        /// <summary>
        /// The setter links the view back to the presenter and adds a ClientSearchBarView from the
        /// presenter's WorkItem, so that WorkItem must exist when the presenter is injected; OnLoad
        /// and every handler below use _presenter.
        /// </summary>
        [CreateNew]
        public ClientListViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
                this.SearchBar = this._presenter.WorkItem.SmartParts.AddNew<ClientSearchBarView>();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Skipped at design time.
            if (!this.DesignMode)
            {
                this._presenter.OnViewReady();
            }
        }

        /// <summary>
        /// Set to true by the constructor and not read anywhere else in this class.
        /// </summary>
        public bool LoadDefaultData
        {
            get;
            set;
        }

        protected override void OnAllowCreateChanged(bool allow)
        {
            base.OnAllowCreateChanged(allow);
            // When creation is not allowed the Add button is hidden outright, not just disabled.
            this.addClientBarButton.Visibility = allow ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        protected override void OnAllowDeleteChanged(bool allow)
        {
            base.OnAllowDeleteChanged(allow);
            this.deleteClientBarButton.Visibility = allow ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public override DevExpress.XtraBars.Ribbon.RibbonPageCategory ContextualRibbonPageCategory
        {
            get
            {
                return clientRibbonPageCategory;
            }
        }

        /// <summary>
        /// Method called when the ViewMode is changed in <see cref="BaseView"/>.
        /// </summary>
        protected override void OnViewModeChanged(Infrastructure.Interface.Constants.ListViewModes currentMode)
        {
            // Select mode shows the banded selector grid with its pick buttons. Every other mode
            // shows the management grid and reapplies its saved layout. The layout exists only
            // after OnApplySettings has filled _config.
            base.OnViewModeChanged(currentMode);

            if (currentMode == Infrastructure.Interface.Constants.ListViewModes.Select)
            {
                this.clientGridControl.MainView = this.clientSelectorGridView;
                this.ItemXtraGridView = this.clientSelectorGridView;
            }
            else
            {
                this.clientGridControl.MainView = this.clientGridView;
                this.ItemXtraGridView = this.clientGridView;
                if (this._config != null && this._config.ManageViewLayout != null)
                {
                    // A layout that cannot be read leaves the grid in its designer layout rather
                    // than stopping the mode change.
                    try
                    {
                        this.clientGridView.RestoreLayoutFromStream(new MemoryStream(this._config.ManageViewLayout));
                    }
                    catch
                    {
                        // If something goes wrong with retrieving the settings, just ignore.
                    }
                }
            }
        }

        public Client SelectedClient
        {
            get
            {
                // Yields null when nothing is selected; a selected row that is not a
                // FormattedClient makes the cast throw.
                return ((FormattedClient)this.GetSelectedEntity())?.Inner;
            }
        }

        public void OnUpdateView(LANBEREX.Infrastructure.Interface.IPagedList<FormattedClient> clients)
        {
            this.clientBindingSource.DataSource = clients;
            // The page index and size come from the list itself, and are passed with the list's
            // Count and its TotalCount; for example, index 2, size 50, 50 rows, 230 in total.
            this.SetPageInfo(new LANBEREX.Infrastructure.Interface.PageInfo(clients.PageIndex, clients.PageSize),
                             clients.Count,
                             clients.TotalCount);
        }

        /// <summary>
        /// Event sent by the presenter when the client has been selected for this view.
        /// </summary>
        /// <param name="client"></param>
        public void OnClientCommitted(FormattedClient client)
        {
            // Sent through the OnItemSelectionCommit override below, so a selection committed by
            // the presenter is also recorded as recently used.
            OnItemSelectionCommit(new SelectEventArgs(client));
        }

        /// <summary>
        /// Method called when the Main Menu needs to be updated.
        /// </summary>
        protected override void OnShowContextualMainMenu()
        {
            UIExtensionSite uiExtensionSite = this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

            // The Contains check keeps the Client page from being added to the shared
            // ContextualMainMenu site twice when the menu is shown again.
            if (!uiExtensionSite.Contains(this.clientRibbonPage))
            {
                uiExtensionSite.Add<RibbonPage>(this.clientRibbonPage);
            }
        }

        /// <summary>
        /// Method called when the Main Menus needs to be hidden.
        /// </summary>
        protected override void OnHideContextualMainMenu()
        {
            UIExtensionSite uiExtensionSite = this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

            // The page is removed only when it is present, so hiding twice does nothing.
            if (uiExtensionSite != null &&
                uiExtensionSite.Contains(this.clientRibbonPage))
            {
                uiExtensionSite.Remove(this.clientRibbonPage);
            }
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // The cast needs the search bar to supply UIClientSearchCriteria.
            this._presenter.Search((UIClientSearchCriteria)e.SearchCriteria, e.PageInfo);
        }

        protected override void OnItemOpen(SelectEventArgs e)
        {
            // Opening needs a selected row; the event is then passed to the base select handler
            // whether or not a client was opened.
            FormattedClient client = (FormattedClient)e.SelectedItem;
            if (client != null)
            {
                this._presenter.OpenClient(client);
            }

            base.OnItemSelect(e);
        }

        protected override void OnItemCreate()
        {
            base.OnItemCreate();
            this._presenter.CreateClient();
        }

        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            base.OnItemSelectionCommit(e);
            // The committed client's Inner entity is translated to a ClientSimpleAggregate and
            // recorded, with ClientID as the key selector; a null SelectedItem would throw here.
            this._presenter.SmartClientService.RecordRecentlyUsed<ClientSimpleAggregate>(this._presenter.EntityTranslatorService.Translate<ClientSimpleAggregate>(((FormattedClient)e.SelectedItem).Inner), ca => ca.Client.ClientID);
        }

        protected override void OnShowContextMenu(ContextMenuEventArgs e)
        {
            // Cancel starts as true, so no menu appears when no row was right-clicked.
            e.Cancel = true;
            if (e.SelectedItem == null)
            {
                return;
            }

            e.PopupMenu.AddItems(new BarItem[] {
			this.openClientBarButton
			});

            FormattedClient formattedClient = ((SelectEventArgs)e).SelectedItem != null ? ((FormattedClient)((SelectEventArgs)e).SelectedItem) : null;

            if (formattedClient != null)
            {
                ContextMenuEventArgs newMenu = new ContextMenuEventArgs(e.PopupMenu, formattedClient);
                // The same popup menu is raised on a global event topic so other modules can add
                // their own items; the subscribers' Cancel decides whether the menu appears.
                this.WorkItem.EventTopics["BusinessCore.ClientContextMenuRequested"].Fire(this, newMenu, null, PublicationScope.Global);
                e.Cancel = newMenu.Cancel;
            }
            base.OnShowContextMenu(e);
        }

        private void clientSelectorView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Picks the editor for each row in the select column. Individuals get the person
            // button and every other entity type gets the organisation button. Rows that are not
            // FormattedClient keep the column's default, selectIndividualButtonEdit.
            if (e.Column == this.colSelectClient)
            {
                FormattedClient formattedClient = this.clientSelectorGridView.GetRow(e.RowHandle) as FormattedClient;
                if (formattedClient == null)
                {
                    return;
                }

                if (formattedClient.Entity.EntityTypeID == (byte)Constants.EntityTypes.Individual)
                {
                    e.RepositoryItem = this.selectIndividualButtonEdit;
                }
                else
                {
                    e.RepositoryItem = this.selectOrganisationButtonEdit;
                }
            }
        }

        private void selectClientButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Both pick buttons share this handler; it commits whatever GetSelectedEntity returns,
            // not a row taken from the button event.
            OnItemSelectionCommit(new SelectEventArgs(this.GetSelectedEntity()));
        }

        private void addClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Calls the presenter directly instead of going through OnItemCreate.
            this._presenter.CreateClient();
        }

        private void openClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedClient client = (FormattedClient)this.GetSelectedEntity();
            if (client != null)
            {
                this._presenter.OpenClient(client);
            }
        }

        private void refreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.Reload();
        }

        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.OnCloseView();
        }

        private void deleteClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var client = (FormattedClient)this.GetSelectedEntity();
            // Button2 makes No the default answer, so pressing Enter does not delete. After a
            // confirmed delete the list is reloaded so the removed row disappears.
            if (client != null && this._presenter.ShowMessageDialog(string.Format("Are you sure you want to delete the client \"{0}\"", client.FullName), "Delete Client", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this._presenter.DeleteClient(client);
                this._presenter.Reload();
            }
        }

        protected override void OnApplySettings()
        {
            // Leaves _config non-null even when nothing was stored, so OnViewModeChanged and
            // OnSaveSettings can use it.
            this._config = GetViewConfig<ClientListViewConfig>();
            if (this._config == null)
            {
                this._config = new ClientListViewConfig();
            }
        }

        protected override void OnSaveSettings()
        {
            // The layout is captured only while the management grid is active; otherwise the
            // previously stored bytes are saved again unchanged. The selector grid's layout is
            // never saved.
            if (this.ItemXtraGridView == this.clientGridView)
            {
                MemoryStream stream = new MemoryStream();
                this.clientGridView.SaveLayoutToStream(stream);
                this._config.ManageViewLayout = stream.ToArray();
            }

            SaveViewConfig(this._config);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view disposes of the presenter it was given, along with the designer
                // components.
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Private Fields

        /// <summary>
        /// Settings stored for this view; ManageViewLayout holds the raw bytes written by
        /// SaveLayoutToStream and read back by RestoreLayoutFromStream.
        /// </summary>
        [DataContract]
        private class ClientListViewConfig : BaseConfig
        {
            [DataMember]
            public byte[] ManageViewLayout
            {
                get;
                set;
            }
        }

        private ClientListViewConfig _config;
        private ClientListViewPresenter _presenter;

        #endregion

        #region Designer generated Code

        private System.ComponentModel.IContainer components;
        private BindingSource clientBindingSource;
        private System.Windows.Forms.ToolTip ttpDefault;
        private DevExpress.XtraGrid.GridControl clientGridControl;
        private GridView clientGridView;
        private GridColumn colSortName;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.BarButtonItem addClientBarButton;
        private DevExpress.XtraBars.BarButtonItem openClientBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory clientRibbonPageCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPage clientRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private GridColumn colPrimaryAssociateFullName;
        private GridColumn colPrimaryAssociateContact;
        private AdvBandedGridView clientSelectorGridView;
        private BandedGridColumn colSelectClient;
        private RepositoryItemButtonEdit selectIndividualButtonEdit;
        private BandedGridColumn colSortName2;
        private BandedGridColumn colFullName1;
        private RepositoryItemButtonEdit selectOrganisationButtonEdit;
        private BarButtonItem closeBarButtonItem;
        private BarButtonItem refreshBarButtonItem;
        private GridColumn colFullName;
        private GridColumn colClientNumber;
        private GridColumn colPreferredName;
        private GridColumn colExternalID;
        private GridColumn colPrimaryAddress;
        private BarButtonItem deleteClientBarButton;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private BandedGridColumn colClientNumber1;
        private GridColumn colClientLabelNames;

        #region Component Designer generated code
        /// <summary>
        /// One grid control holds both views, and both button editors are registered as its
        /// repository items so CustomRowCellEdit can swap them per row. The ribbon category and
        /// page group the add, open, delete and refresh buttons, which OnShowContextualMainMenu
        /// places in the main menu. Only the Sort Name and two primary contact columns are visible
        /// in the management grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientListView));
            this.clientBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ttpDefault = new System.Windows.Forms.ToolTip(this.components);
            this.clientGridControl = new DevExpress.XtraGrid.GridControl();
            this.clientGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSortName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryAssociateFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryAssociateContact = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPreferredName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExternalID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientLabelNames = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectIndividualButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.selectOrganisationButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.clientSelectorGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colSelectClient = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSortName2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colClientNumber1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFullName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.clientRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.clientRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.addClientBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.openClientBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteClientBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectIndividualButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectOrganisationButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientSelectorGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.clientGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(686, 313);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addClientBarButton,
            this.openClientBarButton,
            this.closeBarButtonItem,
            this.refreshBarButtonItem,
            this.deleteClientBarButton});
            this.contextualRibbonControl.MaxItemId = 10;
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.clientRibbonPageCategory});
            this.contextualRibbonControl.Size = new System.Drawing.Size(692, 95);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 121);
            this.entityListPanel.Size = new System.Drawing.Size(692, 325);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(692, 319);
            // 
            // searchTabPage
            // 
            this.searchTabPage.Size = new System.Drawing.Size(686, 313);
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Size = new System.Drawing.Size(715, 259);
            // 
            // clientBindingSource
            // 
            this.clientBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient);
            // 
            // ttpDefault
            // 
            this.ttpDefault.IsBalloon = true;
            // 
            // clientGridControl
            // 
            this.clientGridControl.DataSource = this.clientBindingSource;
            this.clientGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clientGridControl.Location = new System.Drawing.Point(0, 0);
            this.clientGridControl.MainView = this.clientGridView;
            this.clientGridControl.Name = "clientGridControl";
            this.clientGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.selectIndividualButtonEdit,
            this.selectOrganisationButtonEdit});
            this.clientGridControl.Size = new System.Drawing.Size(686, 313);
            this.clientGridControl.TabIndex = 2;
            this.clientGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.clientGridView,
            this.clientSelectorGridView});
            // 
            // clientGridView
            // 
            this.clientGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.clientGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.clientGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSortName,
            this.colPrimaryAssociateFullName,
            this.colPrimaryAssociateContact,
            this.colFullName,
            this.colClientNumber,
            this.colPreferredName,
            this.colExternalID,
            this.colPrimaryAddress,
            this.colClientLabelNames});
            this.clientGridView.GridControl = this.clientGridControl;
            this.clientGridView.Name = "clientGridView";
            this.clientGridView.OptionsBehavior.Editable = false;
            this.clientGridView.OptionsCustomization.AllowGroup = false;
            this.clientGridView.OptionsDetail.EnableMasterViewMode = false;
            this.clientGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.clientGridView.OptionsView.ShowDetailButtons = false;
            this.clientGridView.OptionsView.ShowGroupPanel = false;
            this.clientGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSortName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colSortName
            // 
            this.colSortName.Caption = "Sort Name";
            this.colSortName.FieldName = "SortName";
            this.colSortName.Name = "colSortName";
            this.colSortName.OptionsColumn.AllowEdit = false;
            this.colSortName.OptionsColumn.ReadOnly = true;
            this.colSortName.Visible = true;
            this.colSortName.VisibleIndex = 0;
            this.colSortName.Width = 452;
            // 
            // colPrimaryAssociateFullName
            // 
            this.colPrimaryAssociateFullName.Caption = "Primary Contact";
            this.colPrimaryAssociateFullName.FieldName = "PrimaryAssociateName";
            this.colPrimaryAssociateFullName.Name = "colPrimaryAssociateFullName";
            this.colPrimaryAssociateFullName.Visible = true;
            this.colPrimaryAssociateFullName.VisibleIndex = 1;
            this.colPrimaryAssociateFullName.Width = 150;
            // 
            // colPrimaryAssociateContact
            // 
            this.colPrimaryAssociateContact.Caption = "Primary Contact Details";
            this.colPrimaryAssociateContact.FieldName = "PrimaryAssociateContact";
            this.colPrimaryAssociateContact.Name = "colPrimaryAssociateContact";
            this.colPrimaryAssociateContact.Visible = true;
            this.colPrimaryAssociateContact.VisibleIndex = 2;
            this.colPrimaryAssociateContact.Width = 200;
            // 
            // colFullName
            // 
            this.colFullName.FieldName = "FullName";
            this.colFullName.Name = "colFullName";
            // 
            // colClientNumber
            // 
            this.colClientNumber.FieldName = "ClientNumber";
            this.colClientNumber.Name = "colClientNumber";
            this.colClientNumber.OptionsColumn.AllowEdit = false;
            // 
            // colPreferredName
            // 
            this.colPreferredName.FieldName = "PreferredName";
            this.colPreferredName.Name = "colPreferredName";
            // 
            // colExternalID
            // 
            this.colExternalID.FieldName = "ExternalID";
            this.colExternalID.Name = "colExternalID";
            // 
            // colPrimaryAddress
            // 
            this.colPrimaryAddress.FieldName = "PrimaryAddress";
            this.colPrimaryAddress.Name = "colPrimaryAddress";
            // 
            // colClientLabelNames
            // 
            this.colClientLabelNames.Caption = "Client Labels";
            this.colClientLabelNames.FieldName = "ClientLabelNames";
            this.colClientLabelNames.Name = "colClientLabelNames";
            // 
            // selectIndividualButtonEdit
            // 
            this.selectIndividualButtonEdit.AutoHeight = false;
            this.selectIndividualButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.user1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.selectIndividualButtonEdit.Name = "selectIndividualButtonEdit";
            this.selectIndividualButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.selectIndividualButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectClientButtonEdit_ButtonClick);
            // 
            // selectOrganisationButtonEdit
            // 
            this.selectOrganisationButtonEdit.AutoHeight = false;
            this.selectOrganisationButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.Entity_Organisation_16, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, true)});
            this.selectOrganisationButtonEdit.Name = "selectOrganisationButtonEdit";
            this.selectOrganisationButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.selectOrganisationButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectClientButtonEdit_ButtonClick);
            // 
            // clientSelectorGridView
            // 
            this.clientSelectorGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.clientSelectorGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colSelectClient,
            this.colSortName2,
            this.colFullName1,
            this.colClientNumber1});
            this.clientSelectorGridView.GridControl = this.clientGridControl;
            this.clientSelectorGridView.Name = "clientSelectorGridView";
            this.clientSelectorGridView.OptionsCustomization.AllowGroup = false;
            this.clientSelectorGridView.OptionsDetail.EnableMasterViewMode = false;
            this.clientSelectorGridView.OptionsView.ColumnAutoWidth = true;
            this.clientSelectorGridView.OptionsView.ShowBands = false;
            this.clientSelectorGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.clientSelectorGridView.OptionsView.ShowDetailButtons = false;
            this.clientSelectorGridView.OptionsView.ShowGroupPanel = false;
            this.clientSelectorGridView.OptionsView.ShowIndicator = false;
            this.clientSelectorGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSortName2, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.clientSelectorGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.clientSelectorView_CustomRowCellEdit);
            // 
            // gridBand1
            // 
            this.gridBand1.Columns.Add(this.colSelectClient);
            this.gridBand1.Columns.Add(this.colSortName2);
            this.gridBand1.Columns.Add(this.colClientNumber1);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 746;
            // 
            // colSelectClient
            // 
            this.colSelectClient.ColumnEdit = this.selectIndividualButtonEdit;
            this.colSelectClient.Name = "colSelectClient";
            this.colSelectClient.OptionsColumn.FixedWidth = true;
            this.colSelectClient.Visible = true;
            this.colSelectClient.Width = 30;
            // 
            // colSortName2
            // 
            this.colSortName2.Caption = "Sort Name";
            this.colSortName2.FieldName = "SortName";
            this.colSortName2.Name = "colSortName2";
            this.colSortName2.OptionsColumn.AllowEdit = false;
            this.colSortName2.OptionsColumn.ReadOnly = true;
            this.colSortName2.Visible = true;
            this.colSortName2.Width = 559;
            // 
            // colClientNumber1
            // 
            this.colClientNumber1.FieldName = "ClientNumber";
            this.colClientNumber1.Name = "colClientNumber1";
            this.colClientNumber1.OptionsColumn.AllowEdit = false;
            this.colClientNumber1.Visible = true;
            this.colClientNumber1.Width = 157;
            // 
            // colFullName1
            // 
            this.colFullName1.FieldName = "FullName";
            this.colFullName1.Name = "colFullName1";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // clientRibbonPageCategory
            // 
            this.clientRibbonPageCategory.Name = "clientRibbonPageCategory";
            this.clientRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.clientRibbonPage});
            this.clientRibbonPageCategory.Text = "Client";
            // 
            // clientRibbonPage
            // 
            this.clientRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.clientRibbonPage.Name = "clientRibbonPage";
            this.clientRibbonPage.Text = "Client";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.addClientBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.openClientBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.deleteClientBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.refreshBarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Client";
            // 
            // addClientBarButton
            // 
            this.addClientBarButton.Caption = "Add Client";
            this.addClientBarButton.Glyph = IconResources.Client_New_32;
            this.addClientBarButton.Id = 5;
            this.addClientBarButton.Name = "addClientBarButton";
            this.addClientBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            this.addClientBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addClientBarButton_ItemClick);
            // 
            // openClientBarButton
            // 
            this.openClientBarButton.Caption = "Open Client";
            this.openClientBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("openClientBarButton.Glyph")));
            this.openClientBarButton.Id = 6;
            this.openClientBarButton.LargeGlyph = IconResources.Client_Open_32;
            this.openClientBarButton.Name = "openClientBarButton";
            this.openClientBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            this.openClientBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openClientBarButton_ItemClick);
            // 
            // deleteClientBarButton
            // 
            this.deleteClientBarButton.Caption = "Delete Client";
            this.deleteClientBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("deleteClientBarButton.Glyph")));
            this.deleteClientBarButton.Id = 9;
            this.deleteClientBarButton.Name = "deleteClientBarButton";
            this.deleteClientBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            this.deleteClientBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteClientBarButton_ItemClick);
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.Caption = "Refresh";
            this.refreshBarButtonItem.Glyph = IconResources.Refresh_32;
            this.refreshBarButtonItem.Id = 8;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            this.refreshBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Glyph = IconResources.Close_32;
            this.closeBarButtonItem.Id = 7;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // ClientListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ClientListView";
            this.Size = new System.Drawing.Size(698, 475);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectIndividualButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectOrganisationButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientSelectorGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
