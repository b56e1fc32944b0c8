/*
 * Provides the client edit screen on top of the integrated entity edit view, adding ribbon buttons
 * for permissions and for creating a matter. The create-matter button gets a drop-down of
 * data-driven case models grouped by category. Loading, committing and permission management go to
 * the presenter injected through the property setter. When the base view asks for smart parts, it
 * shows a client cover tab plus lazily created Matters and, if permitted, Safe Custody tabs; those
 * two are hidden while the client ID is 0. Alerts and a warning fill a tile list inside a beak
 * flyout that opens when the mouse enters a warning icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.DataDriven.MenuCommands;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.BusinessCore.Client.Interface;
using IxmeVex.BusinessCore.Client.Properties;
using IxmeVex.Jalravel.Interface.Services;
using SelbeRa.Client.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;


namespace IxmeVex.BusinessCore.Client.Views
{
	[SmartPart]
	public class IntegratedClientEditView : IntegratedEntityEditView, IIntegratedClientEditView
	{
        private IntegratedClientEditViewPresenter _presenter;
		private FormattedClient formattedClient;
		private IClientInfoDescriptor clientDes;
		private ViewMode viewMode;
        private IWorkspace workspace;
        /// <summary>
        /// Holds only the Matters and Safe Custody placeholders with the tab infos they were shown
        /// with, so OnClientEditClientChanged can toggle those tabs; the Client cover tab is not
        /// stored and stays visible.
        /// </summary>
        private readonly Dictionary<object, XtraTabSmartPartInfo> existingClientSpInfos;
        private BarButtonItem permissionsBarButtonItem;
        private BarButtonItem createMatterBarButtonItem;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PictureEdit alertPictureEdit;
        private IntegratedMatterEditView.MyFlyoutPanel alertFlyoutPanel;
        private DevExpress.Utils.FlyoutPanelControl warningFlyoutPanelControl;
        private DevExpress.XtraGrid.GridControl alertGridControl;
        private DevExpress.XtraGrid.Views.Tile.TileView alertTileView;
        private DevExpress.XtraGrid.Columns.TileViewColumn colGroupDescription;
        private DevExpress.XtraGrid.Columns.TileViewColumn colMessage;
        private DevExpress.XtraGrid.Columns.TileViewColumn colIsWarning;
        private System.Windows.Forms.BindingSource alertBindingSource;
        private enum ViewMode { CreateMode, EditMode, ReadOnlyMode }

        public IntegratedClientEditView()
        {
            InitializeComponent();

            // Built in the constructor, so it exists before load; Id 2 stays below the ribbon's
            // MaxItemId of 4, and the button's Id 3 does too.
            permissionsBarButtonItem = new BarButtonItem();
            permissionsBarButtonItem.Caption = "Permissions";
            permissionsBarButtonItem.Id = 2;
            permissionsBarButtonItem.ImageOptions.Image = Resources.ACL_32;
            permissionsBarButtonItem.ImageOptions.LargeImage = Resources.ACL_32;
            permissionsBarButtonItem.Name = "permissionsBarButtonItem";
            permissionsBarButtonItem.ItemClick += permissionsBarButtonItem_ItemClick;
            generalRibbonPageGroup.ItemLinks.Add(permissionsBarButtonItem);
            existingClientSpInfos = new Dictionary<object, XtraTabSmartPartInfo>();
        }

      

        /// <summary>
        /// Runs from OnLoad only after the HasLoaded and DesignMode checks, so
        /// createMatterBarButtonItem stays null until the view has loaded at run time, and code
        /// that touches it must run after that.
        /// </summary>
        private void CreateMatterRibbon()
        {
            createMatterBarButtonItem = new BarButtonItem();
            createMatterBarButtonItem.ButtonStyle = BarButtonStyle.DropDown;
            createMatterBarButtonItem.Caption = "Create Matter";
            createMatterBarButtonItem.Id = 3;
            createMatterBarButtonItem.ImageOptions.Image = IconResources.Matter_New_16;
            createMatterBarButtonItem.ImageOptions.LargeImage = IconResources.Matter_New_32;
            createMatterBarButtonItem.Name = "createMatterBarButtonItem";
            generalRibbonPageGroup.ItemLinks.Add(createMatterBarButtonItem);   
        }

        /// <summary>
        /// ObjectBuilder supplies a new presenter here; setting its View lets the presenter call
        /// back into this view, for example through OnUpdateData.
        /// </summary>
        [CreateNew]
        public IntegratedClientEditViewPresenter ClientEditViewPresenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    

        protected override void OnLoad(EventArgs e)
        {
            // OnLoad can be raised more than once, and this guard keeps the ribbon button and menu
            // from being added twice.
            if (HasLoaded)
                return;
            SupportsUser = false;
            base.OnLoad(e);

            if(DesignMode)
                return;
            
            CreateMatterRibbon();

            PopupMenu popupMenu = new PopupMenu();
            BarManager barManager = new BarManager();

            var matterModels = DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true);
            var modls = matterModels.Values.ToList();
            // Since && binds tighter than ||, a model is dropped if it has a parent model, is
            // obsolete, or has an allowCreate attribute equal to "false" in any case; "FALSE" is
            // dropped, while "true" or a missing attribute keeps the model.
            modls.RemoveAll(model => model.ParentModel != null || model.Obsolete || model.Attributes.ContainsKey("allowCreate") && String.Compare(model.Attributes["allowCreate"], Boolean.FalseString, true) == 0);

            //Group them by the category first
            var categories = modls.GroupBy(mdl => mdl.Category).ToDictionary(mdl => mdl.Key, mdl => mdl.ToList()).OrderBy(mdl => mdl.Key);
            // Categories come out in ascending key order, and each one becomes a submenu holding
            // its models.
            foreach (var category in categories)
            {
                var categoryItem = new BarSubItem(barManager, category.Key);
                popupMenu.AddItem(categoryItem);

                foreach (var model in category.Value)
                {
                    // Image index -1 gives the item no image; its caption is the model's Instance,
                    // and the model is kept on the item so OnInstanceMenuClick can read it back.
                    var linkItem = new DDModelBarItemLink(barManager, model.Instance, -1) { Model = model };

                    categoryItem.AddItem(linkItem).Item.ItemClick += OnInstanceMenuClick;
                }
            }

            createMatterBarButtonItem.DropDownControl = popupMenu;

            // Called only after the drop-down menu is attached, so the presenter starts work on a
            // fully built ribbon.
            _presenter.OnViewReady();
        }

        /// <summary>
        /// Uses clientDes.ID, so a client must already have been passed in through OnUpdateData
        /// before a menu item is clicked.
        /// </summary>
        void OnInstanceMenuClick(Object sender, ItemClickEventArgs e)
        {
            var model = (e.Item as DDModelBarItemLink).Model;

            var action = new CreateMatterAction();

            action.Execute(clientDes.ID, model.Category, model.Instance, null);
        }
        

		protected override void OnContributeSmartParts(IWorkspace workspace)
		{
		    // Kept for DisplayTab and for ApplySmartPartInfo when the client changes.
		    this.workspace = workspace;

            // Fired globally before any tab is shown, passing the work item and workspace so that
            // subscribers can add their own smart parts to the same workspace.
            _presenter.WorkItem.EventTopics["BusinessCore.ClientEditViewOpened"].Fire(this, new ViewExtensionEventArgs(_presenter.WorkItem, workspace), null, PublicationScope.Global);

            IClientCoverView clientCoverView = _presenter.WorkItem.SmartParts.Get<IClientCoverView>("LANBEREX.SmartClient.BusinessCore.Views.IClientCoverView");

            // Reuses a cover view already registered under this ID and creates one only if none
            // exists.
            if(clientCoverView == null) clientCoverView = _presenter.WorkItem.SmartParts.AddNew<ClientCoverView>("LANBEREX.SmartClient.BusinessCore.Views.IClientCoverView");
            workspace.Show(clientCoverView, new XtraTabSmartPartInfo { Title = "Client", Image = IconResources.Information_16, ActivateTab = false });

            var matterListDemandAddPlaceHolder = new DemandAddPlaceholderControl(typeof(MatterListView));
            _presenter.WorkItem.SmartParts.Add(matterListDemandAddPlaceHolder);
            // The Matters list is built only when its tab is first activated; the created view
            // arrives in e.Data and is switched to grouping by case, with creation turned off.
            matterListDemandAddPlaceHolder.DemandActivated += (s, e) =>
            {
                var matterListView = (MatterListView)e.Data;
                matterListView.ListViewMode = ListViewModes.GroupByModeCase;
                matterListView.AllowCreate = false;
            };
            // The assignment inside the call stores the very info instance shown, so later
            // PageVisible changes reach this tab.
            workspace.Show(matterListDemandAddPlaceHolder, existingClientSpInfos[matterListDemandAddPlaceHolder] = new XtraTabSmartPartInfo { Title = "Matters", Image = IconResources.Matters_16, ActivateTab = false });

            // The Safe Custody tab is added only when the permission is granted, and then it is
            // also tracked in existingClientSpInfos.
            if (new SafeCustodyPermission().IsGranted())
            {
                var safecustodyListDemandAddPlaceHolder = new DemandAddPlaceholderControl(typeof(SafeCustodyListView));
                _presenter.WorkItem.SmartParts.Add(safecustodyListDemandAddPlaceHolder);
                workspace.Show(safecustodyListDemandAddPlaceHolder,
                    existingClientSpInfos[safecustodyListDemandAddPlaceHolder] =
                        new XtraTabSmartPartInfo { Title = "Safe Custody", ActivateTab = false, Image = IconResources.SafeCustody_16 });
            }
        }



        protected override void OnClosing(CancelEventArgs e)
        {
            // Fired before base.OnClosing with the same CancelEventArgs, so subscribers in this
            // work item can set Cancel before the base handles the close.
            WorkItem.EventTopics["BusinessCore.ClientEditQueryClose"].Fire(this, e, WorkItem, PublicationScope.WorkItem);
            base.OnClosing(e);
        }

		private void permissionsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			_presenter.ManagePermission();
		}

        public void UpdateAlert(AlertResult alertResult, string warning)
        {
            var uiAlerts = new List<UIAlert>();

            // A null result or a null Alerts list skips this block, leaving only the optional
            // warning.
            if (alertResult?.Alerts != null && alertResult.Alerts.Any())
            {
                // Conditions are flagged as warnings and restrictions are not, each de-duplicated
                // by text; for example, two alerts both with condition "A" and one restriction "B"
                // give two rows, "A" under conditions and "B" under restrictions.
                uiAlerts.AddRange(alertResult.Alerts
                    .SelectMany(al => al.Conditions)
                    .Distinct()
                    .Select(al => new UIAlert { Message = al, GroupDescription = "The following conditions are met:", IsWarning = true })
                    .Union(alertResult.Alerts
                        .SelectMany(al => al.Restrictions)
                        .Distinct()
                        .Select(al => new UIAlert { Message = al, GroupDescription = "The following restrictions are in effect:" })));
            }

            if (!string.IsNullOrWhiteSpace(warning))
            {
                uiAlerts.Add(new UIAlert { Message = warning, GroupDescription = "Set warning:", IsWarning = true });
            }

            // With no rows the icon is hidden, which also stops ShowBeakForm from opening the
            // flyout.
            if (uiAlerts.Count > 0)
            {
                alertBindingSource.DataSource = uiAlerts;
                alertPictureEdit.Visible = true;
            }
            else
            {
                alertPictureEdit.Visible = false;
            }
        }

        private void alertPictureEdit_MouseEnter(object sender, EventArgs e)
        {
            ShowBeakForm();
        }

        private void alertFlyoutPanel_ButtonClick(object sender, FlyoutPanelButtonClickEventArgs e)
        {
            // The "close" tag belongs to the single button added to the flyout in
            // InitializeComponent.
            if (string.Equals(e.Button.Tag as string, "close", StringComparison.OrdinalIgnoreCase))
            {
                alertFlyoutPanel.HideBeakForm();
            }
        }

        private void ShowBeakForm()
        {
            // Skips when the flyout is already open or no alerts are shown.
            if (alertFlyoutPanel.FlyoutPanelState.IsActive || !alertPictureEdit.Visible) return;

            // Bottom centre of the icon; with its 40x44 size that is (20, 44) in icon coordinates,
            // converted to the screen point where the beak sits.
            Point beakAnchorPoint = new Point(
                alertPictureEdit.Width / 2,
                alertPictureEdit.Height);

            Point screenPoint = alertPictureEdit.PointToScreen(beakAnchorPoint);
            alertFlyoutPanel.ShowBeakForm(screenPoint);
        }

        private void alertPictureEdit_LocationChanged(object sender, EventArgs e)
        {
            // Moves an open flyout along with the icon, and does nothing while it is closed.
            if (alertFlyoutPanel.FlyoutPanelState.IsActive)
            {
                ToolFormObjectInfo whiteToolOutInfo = alertFlyoutPanel.GetCurrentObjectInfo();

                if (whiteToolOutInfo.Form != null)
                {
                    // The x offset also subtracts half the flyout width; with the icon at 40 and
                    // the flyout at 514 wide this is 20 - 257 = -237, which centres the form under
                    // the icon.
                    Point beakAnchorPoint = new Point(
                        (alertPictureEdit.Width / 2) - (alertFlyoutPanel.Width / 2),
                        alertPictureEdit.Height);
                    Point screenPoint = alertPictureEdit.PointToScreen(beakAnchorPoint);
                    whiteToolOutInfo.Form.Location = screenPoint;
                }
            }
        }

        #region IIntegratedClientEditView Members

        /// <summary>
        /// Raised by OnClientEditClientCommitted whenever the broker publishes a committed client.
        /// </summary>
        public event EventHandler<EventArgs<FormattedClient>> ClientCommitted;

		public void CreateClient()
		{
			viewMode = ViewMode.CreateMode;
			CreateEntity();
        }

		public void EditClient(long c1ClientId, IClientInfoDescriptor oeClientDes)
		{
			viewMode = ViewMode.EditMode;

			// LoadEntity below reads formattedClient, which only OnUpdateData sets, so that must
			// have happened by the time LoadClient returns.
			_presenter.LoadClient(c1ClientId, oeClientDes);

            // A closed client cannot have matters created from this screen.
            if (oeClientDes.Closed)
            {
                createMatterBarButtonItem.Visibility = BarItemVisibility.Never;
            }

			LoadEntity(formattedClient.Entity);
		}

		public void ViewClient(int c1ClientId, IClientInfoDescriptor oeClientDes)
		{
			viewMode = ViewMode.ReadOnlyMode;

			_presenter.LoadClient(c1ClientId, oeClientDes);

			LoadEntity(formattedClient.Entity);
		}

		protected override void OnEntityCommit(CommitEventArgs<FormattedEntity> args)
		{
			// The presenter commits first; the entity it leaves in formattedClient then becomes
			// the commit state, and Handled marks the commit as done here.
			_presenter.Commit();

			args.State = formattedClient.Entity;
			args.Handled = true;
		}

		/// <summary>
		/// Implemented explicitly, so it is reachable only through the interface; it is the only
		/// place formattedClient and clientDes are set.
		/// </summary>
		void IIntegratedClientEditView.OnUpdateData(FormattedClient formattedClient, IClientInfoDescriptor clientDes)
		{
			this.formattedClient = formattedClient;
			this.clientDes = clientDes;
		}

        public void DisplayTab(string tabName)
        {
            // Matches tab text without regard to case and selects the first match, changing
            // nothing when there is none. The cast expects the workspace stored by
            // OnContributeSmartParts to be an ExtendedTabbedWorkspace.
            var tabPage = (workspace as LANBEREX.SmartClient.Infrastructure.Layout.Workspaces.ExtendedTabbedWorkspace).TabPages.Where(t => String.Compare(t.Text, tabName, true) == 0).FirstOrDefault();
            if (tabPage != null)
                ( workspace as LANBEREX.SmartClient.Infrastructure.Layout.Workspaces.ExtendedTabbedWorkspace).SelectedTabPage = tabPage;
        }

		[EventSubscription("BusinessCore.ClientEditClientCommitted")]
		public void OnClientEditClientCommitted(object sender, EventArgs<FormattedClient> e)
		{
			// Passes the broker event on to ClientCommitted listeners with fresh arguments
			// wrapping the same client.
			if (ClientCommitted != null)
				ClientCommitted(sender, new EventArgs<FormattedClient>(e.Data));
		}

        [EventSubscription("BusinessCore.ClientEditClientChanged")]
        public void OnClientEditClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            foreach (var kvp in existingClientSpInfos)
            {
                // A client ID of 0 hides the tracked tabs and any other ID shows them, and each
                // change is reapplied to the workspace.
                kvp.Value.PageVisible = e.Data.ClientID != 0;
                workspace.ApplySmartPartInfo(kvp.Key, kvp.Value);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns alertBindingSource, before the base view
            // cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the alert UI. The warning icon starts hidden and anchored top-right, and the
        /// flyout is owned by the icon. The tile list shows one 28-pixel-high row per alert,
        /// grouped and sorted ascending by GroupDescription, with the message in a wide column and
        /// IsWarning in a 10-pixel strip.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegratedClientEditView));
            DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition1 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
            DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition2 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition1 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement1 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement2 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            colMessage = new DevExpress.XtraGrid.Columns.TileViewColumn();
            colIsWarning = new DevExpress.XtraGrid.Columns.TileViewColumn();
            alertPictureEdit = new DevExpress.XtraEditors.PictureEdit();
            alertFlyoutPanel = new IntegratedMatterEditView.MyFlyoutPanel();
            warningFlyoutPanelControl = new DevExpress.Utils.FlyoutPanelControl();
            alertGridControl = new DevExpress.XtraGrid.GridControl();
            alertTileView = new DevExpress.XtraGrid.Views.Tile.TileView();
            colGroupDescription = new DevExpress.XtraGrid.Columns.TileViewColumn();
            alertBindingSource = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)ribbonControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)entityGroupControl).BeginInit();
            entityGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)alertPictureEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)alertFlyoutPanel).BeginInit();
            alertFlyoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)warningFlyoutPanelControl).BeginInit();
            warningFlyoutPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)alertGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)alertTileView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)alertBindingSource).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl
            // 
            ribbonControl.ExpandCollapseItem.Id = 0;
            ribbonControl.MaxItemId = 4;
            ribbonControl.SearchEditItem.AccessibleName = "Search Item";
            ribbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            ribbonControl.SearchEditItem.EditWidth = 150;
            ribbonControl.SearchEditItem.Id = -5000;
            ribbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl.Size = new System.Drawing.Size(720, 100);
            ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // entityGroupControl
            // 
            entityGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            entityGroupControl.AppearanceCaption.Options.UseFont = true;
            entityGroupControl.Controls.Add(alertFlyoutPanel);
            entityGroupControl.Controls.Add(alertPictureEdit);
            entityGroupControl.Size = new System.Drawing.Size(744, 72);
            entityGroupControl.Controls.SetChildIndex(alertPictureEdit, 0);
            entityGroupControl.Controls.SetChildIndex(alertFlyoutPanel, 0);
            // 
            // colMessage
            // 
            colMessage.FieldName = "Message";
            colMessage.Name = "colMessage";
            colMessage.Visible = true;
            colMessage.VisibleIndex = 1;
            // 
            // colIsWarning
            // 
            colIsWarning.FieldName = "IsWarning";
            colIsWarning.Name = "colIsWarning";
            colIsWarning.Visible = true;
            colIsWarning.VisibleIndex = 2;
            // 
            // alertPictureEdit
            // 
            alertPictureEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            alertPictureEdit.EditValue = Resources.Warning_32;
            alertPictureEdit.Location = new System.Drawing.Point(680, 10);
            alertPictureEdit.Name = "alertPictureEdit";
            alertPictureEdit.Properties.AllowFocused = false;
            alertPictureEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            alertPictureEdit.Properties.Appearance.Options.UseBackColor = true;
            alertPictureEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            alertPictureEdit.Properties.ReadOnly = true;
            alertPictureEdit.Properties.ShowMenu = false;
            alertPictureEdit.Size = new System.Drawing.Size(40, 44);
            alertPictureEdit.TabIndex = 8;
            alertPictureEdit.Visible = false;
            alertPictureEdit.LocationChanged += new System.EventHandler(alertPictureEdit_LocationChanged);
            alertPictureEdit.MouseEnter += new System.EventHandler(alertPictureEdit_MouseEnter);
            // 
            // alertFlyoutPanel
            // 
            alertFlyoutPanel.AnimationRate = 100;
            alertFlyoutPanel.Controls.Add(warningFlyoutPanelControl);
            alertFlyoutPanel.Location = new System.Drawing.Point(185, 60);
            alertFlyoutPanel.Name = "alertFlyoutPanel";
            alertFlyoutPanel.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Manual;
            alertFlyoutPanel.OptionsBeakPanel.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.Fade;
            alertFlyoutPanel.OptionsBeakPanel.BeakLocation = DevExpress.Utils.BeakPanelBeakLocation.Top;
            alertFlyoutPanel.OptionsButtonPanel.ButtonPanelLocation = DevExpress.Utils.FlyoutPanelButtonPanelLocation.Bottom;
            buttonImageOptions1.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("buttonImageOptions1.SvgImage");
            buttonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            alertFlyoutPanel.OptionsButtonPanel.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
                new DevExpress.Utils.PeekFormButton("Button", false, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "close", -1, false)});
            alertFlyoutPanel.OwnerControl = alertPictureEdit;
            alertFlyoutPanel.Size = new System.Drawing.Size(514, 250);
            alertFlyoutPanel.TabIndex = 9;
            alertFlyoutPanel.ButtonClick += new DevExpress.Utils.FlyoutPanelButtonClickEventHandler(alertFlyoutPanel_ButtonClick);
            // 
            // warningFlyoutPanelControl
            // 
            warningFlyoutPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            warningFlyoutPanelControl.Controls.Add(alertGridControl);
            warningFlyoutPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            warningFlyoutPanelControl.FlyoutPanel = alertFlyoutPanel;
            warningFlyoutPanelControl.Location = new System.Drawing.Point(0, 0);
            warningFlyoutPanelControl.Name = "warningFlyoutPanelControl";
            warningFlyoutPanelControl.Size = new System.Drawing.Size(514, 250);
            warningFlyoutPanelControl.TabIndex = 1;
            // 
            // alertGridControl
            // 
            alertGridControl.DataSource = alertBindingSource;
            alertGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            alertGridControl.Location = new System.Drawing.Point(0, 0);
            alertGridControl.MainView = alertTileView;
            alertGridControl.MenuManager = ribbonControl;
            alertGridControl.Name = "alertGridControl";
            alertGridControl.Size = new System.Drawing.Size(514, 250);
            alertGridControl.TabIndex = 0;
            alertGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                alertTileView});
            // 
            // alertBindingSource
            // 
            alertBindingSource.DataSource = typeof(IxmeVex.BusinessCore.Client.Interface.UIAlert);
            // 
            // alertTileView
            // 
            alertTileView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                colGroupDescription,
                colMessage,
                colIsWarning});
            alertTileView.ColumnSet.GroupColumn = colGroupDescription;
            alertTileView.GridControl = alertGridControl;
            alertTileView.Name = "alertTileView";
            alertTileView.OptionsBehavior.AllowSmoothScrolling = true;
            alertTileView.OptionsTiles.AllowPressAnimation = false;
            alertTileView.OptionsTiles.GroupTextPadding = new System.Windows.Forms.Padding(8, 8, 12, 8);
            alertTileView.OptionsTiles.HighlightFocusedTileStyle = DevExpress.XtraGrid.Views.Tile.HighlightFocusedTileStyle.None;
            alertTileView.OptionsTiles.IndentBetweenGroups = 0;
            alertTileView.OptionsTiles.IndentBetweenItems = 0;
            alertTileView.OptionsTiles.ItemPadding = new System.Windows.Forms.Padding(0);
            alertTileView.OptionsTiles.ItemSize = new System.Drawing.Size(512, 28);
            alertTileView.OptionsTiles.LayoutMode = DevExpress.XtraGrid.Views.Tile.TileViewLayoutMode.List;
            alertTileView.OptionsTiles.Orientation = System.Windows.Forms.Orientation.Vertical;
            alertTileView.OptionsTiles.Padding = new System.Windows.Forms.Padding(0);
            alertTileView.OptionsTiles.RowCount = 0;
            alertTileView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colGroupDescription, DevExpress.Data.ColumnSortOrder.Ascending)});
            tableColumnDefinition1.Length.Value = 11D;
            tableColumnDefinition2.Length.Value = 481D;
            tableColumnDefinition2.PaddingLeft = 3;
            alertTileView.TileColumns.Add(tableColumnDefinition1);
            alertTileView.TileColumns.Add(tableColumnDefinition2);
            tableRowDefinition1.Length.Value = 28D;
            alertTileView.TileRows.Add(tableRowDefinition1);
            tileViewItemElement1.Appearance.Normal.Font = new System.Drawing.Font("Tahoma", 12F);
            tileViewItemElement1.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement1.Column = colMessage;
            tileViewItemElement1.ColumnIndex = 1;
            tileViewItemElement1.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement1.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileViewItemElement1.Text = "colMessage";
            tileViewItemElement1.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
            tileViewItemElement1.TextLocation = new System.Drawing.Point(2, 0);
            tileViewItemElement2.Column = colIsWarning;
            tileViewItemElement2.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement2.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileViewItemElement2.StretchVertical = true;
            tileViewItemElement2.Text = "colIsWarning";
            tileViewItemElement2.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement2.TextVisible = false;
            tileViewItemElement2.Width = 10;
            alertTileView.TileTemplate.Add(tileViewItemElement1);
            alertTileView.TileTemplate.Add(tileViewItemElement2);
            // 
            // colGroupDescription
            // 
            colGroupDescription.FieldName = "GroupDescription";
            colGroupDescription.Name = "colGroupDescription";
            colGroupDescription.Visible = true;
            colGroupDescription.VisibleIndex = 0;
            // 
            // IntegratedClientEditView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "IntegratedClientEditView";
            Size = new System.Drawing.Size(720, 469);
            ((System.ComponentModel.ISupportInitialize)ribbonControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)entityGroupControl).EndInit();
            entityGroupControl.ResumeLayout(false);
            entityGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)alertPictureEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)alertFlyoutPanel).EndInit();
            alertFlyoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)warningFlyoutPanelControl).EndInit();
            warningFlyoutPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)alertGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)alertTileView).EndInit();
            ((System.ComponentModel.ISupportInitialize)alertBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// A ribbon button that carries the data-driven model it was created for, so the click
        /// handler needs no lookup.
        /// </summary>
        private class DDModelBarItemLink : BarButtonItem
        {
            public DDModelBarItemLink(BarManager barManager, string caption, int imageIndex)
                : base(barManager, caption, imageIndex)
            {
            }

            public IDataDrivenModel Model { get; set; }
        }
	}
}
