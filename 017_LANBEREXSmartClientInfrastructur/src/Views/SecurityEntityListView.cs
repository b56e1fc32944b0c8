/*
 * Lists users and groups from the profile service in a grid, and fills in each non-system user's
 * MFA email from the "Work Email" contact of the employee with the same UserID. When MFA is active
 * for a user whose address is missing or rejected by MailAddress, that user's MFA status is
 * cleared. ReloadData is the single refresh path: searches, the create, edit and delete actions,
 * and the committed-entities event all end there and rebuild the bound list from the current
 * _criteria. In select modes used for ACLs, two fixed entries are placed at the top. A ribbon
 * button flips MFA globally after confirmation, and the cached _IsGlobalMFAOn decides whether the
 * MFA column is drawn black or light grey.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.Data;
using DevExpress.XtraTreeList;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// Grid view of security entities that reuses the ItemListView search, selection and ribbon
    /// plumbing, pointing it at this class's own two grid views.
    /// </summary>
    [SmartPart]
    public class SecurityEntityListView : ItemListView
    {
        #region Class variables

        /// <summary>
        /// Bound list of UISecurityEntity wrappers, replaced on every reload; in ACL select mode it
        /// also holds the two fixed entries at indexes 0 and 1.
        /// </summary>
        private DecoratedItemTrackingList<ISecurityEntity, UISecurityEntity> entities;
        /// <summary>
        /// Set through SetContextMode and copied into each new criteria; it is also compared with
        /// User to decide whether the ACL entries are added.
        /// </summary>
        private SecurityEntityType? _contextEntityType;
        /// <summary>
        /// Makes Dispose idempotent, so a second call returns before touching components or the
        /// base class again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Replaced by each search and reused by ReloadData, so reloads after create, edit or
        /// delete repeat the last search's keywords.
        /// </summary>
        private SecurityEntityCriteria _criteria;

        private bool _membershipMode = false;
        /// <summary>
        /// Cached result of the last global MFA query; read by the cell-drawing handler so painting
        /// makes no service calls.
        /// </summary>
        private bool _IsGlobalMFAOn = false;

        #endregion

        /// <summary>
        /// ShowInactive starts true, so inactive entities are listed unless a caller turns it off
        /// before the next reload.
        /// </summary>
        public SecurityEntityListView()
        {
            InitializeComponent();
            ShowInactive = true;
            ItemXtraGridView = entityGridView;
            SelectionXtraGridView = selectionGridView;
        }

        /// <summary>
        /// Creates the criteria with the context type, so SetContextMode must be called before load
        /// for the initial criteria to carry it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SearchBar = WorkItem.SmartParts.AddNew<SecurityEntitySearchBarView>();

            SearchBar.AdvancedOptionsVisible = false;

            _criteria = new SecurityEntityCriteria();
            _criteria.EntityType = _contextEntityType;

            // Queries the service once so the button caption, image and column colour match the
            // global MFA state before the first paint.
            UpdateMFASwitchButton();
        }

        /// <summary>
        /// Releases designer components only on an explicit dispose, and only the first time this
        /// is called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposed = true;
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Indicates if the view is being used to select Security 
        /// Entities in an ACL.
        /// </summary>
        public bool ACLSelectMode
        {
            get;
            set;
        }

        /// <summary>
        /// The Security Entities ribbon page is shown only in Browse mode; the Contains check stops
        /// it from being added twice when the view is re-activated.
        /// </summary>
        protected override void OnShowContextualMainMenu()
        {
            if (ListViewMode == ListViewModes.Browse)
            {
                UIExtensionSite contextualMenuSite =
                    WorkItem.UIExtensionSites["ContextualMainMenu"];
                if (!contextualMenuSite.Contains(securityRibbonPage))
                {
                    contextualMenuSite.Add<RibbonPage>(securityRibbonPage);
                }
            }
        }

        /// <summary>
        /// Any exception while looking up or removing the page is swallowed, so hiding the menu
        /// never throws to the caller.
        /// </summary>
        protected override void OnHideContextualMainMenu()
        {
            try
            {
                UIExtensionSite contextualMenuSite =
                    WorkItem.UIExtensionSites["ContextualMainMenu"];
                if (contextualMenuSite != null && contextualMenuSite.Contains(securityRibbonPage))
                {
                    contextualMenuSite.Remove(securityRibbonPage);
                }
            }
            catch
            {
            }
        }

        public void SetContextMode(SecurityEntityType? entityType)
        {
            _contextEntityType = entityType;
        }

        /// <summary>
        /// Read by ReloadData on every reload, so a change takes effect at the next search or
        /// refresh without needing a new criteria.
        /// </summary>
        public bool ShowInactive { get; set; }

        /// <summary>
        /// Searches with empty text, which builds criteria with empty keywords and the current
        /// context type.
        /// </summary>
        public void RunDefaultSearch()
        {
            OnPerformSearch(new SearchEventArgs(new SearchCriteria("")));
        }

        /// <summary>
        /// Shared by both grid views. Each sender is matched by its icon column and gets the user
        /// or group icon editor; rows that are neither keep the column's designer editor, which is
        /// groupIconButtonEdit.
        /// </summary>
        private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            UISecurityEntity row = null;

            if (e.Column == colIcon1)
            {
                row = (UISecurityEntity)selectionGridView.GetRow(e.RowHandle);
            }
            else if (e.Column == colIcon)
            {
                row = (UISecurityEntity)entityGridView.GetRow(e.RowHandle);
            }

            if (row == null)
                return;

            if (row.Inner is User)
                e.RepositoryItem = userIconButtonEdit;
            else if (row.Inner is Group)
                e.RepositoryItem = groupIconButtonEdit;
        }

        /// <summary>
        /// A fresh criteria object drops any earlier settings, keeping only the new keywords and
        /// the context type.
        /// </summary>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            _criteria = new SecurityEntityCriteria();
            _criteria.Keywords = e.SearchText;
            _criteria.EntityType = _contextEntityType;

            ReloadData();
        }

        /// <summary>
        /// Rebuilds the whole list: it fetches entities, patches MFA fields on users, translates,
        /// optionally adds the ACL entries, then rebinds.
        /// </summary>
        private void ReloadData()
        {
            _criteria.ShowInactive = ShowInactive;

            // Loaded with empty search criteria and a default PageInfo; users with no matching
            // UserID in this list get no email.
            List<EmployeeSimpleAggregate> employeeList = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria(), new PageInfo()).ToList();
            IList<SecurityEntityAggregate> aggregates = ProfileService.FindSecurityEntities(_criteria);

            // Changes the User objects inside the aggregates before translation, so the translated
            // entities show the patched MFAEmail and MFAStatus.
            foreach (SecurityEntityAggregate SecurityEntity in aggregates)
            {
                // System users are skipped, which keeps their stored MFA fields; their MFA column
                // shows "N/A" instead.
                if (SecurityEntity.SecurityEntity is User && (SecurityEntity.SecurityEntity as User).IsSystem == false)
                {
                    //Get the email contact from the employee
                    string email = employeeList.FirstOrDefault(e => e.UserID == (SecurityEntity.SecurityEntity as User).UserID)?
                        .EntityAggregate?.Contacts?.FirstOrDefault(c => c.ContactType == "Work Email")?.Value;

                    // For example, a found work email that MailAddress rejects is still shown as
                    // MFAEmail, but if MFA is active for that user, MFAStatus becomes null.
                    if (email != null)
                    {
                        (SecurityEntity.SecurityEntity as User).MFAEmail = email;

                        //if it is globally enabled and the user is not valid, set the MFAStatus to null (not set/disabled)
                        if (UserMFAExtension.IsMFAActive(SecurityEntity.SecurityEntity as User)
                            && !IsEmailValid(email))
                        {
                            (SecurityEntity.SecurityEntity as User).MFAStatus = null;
                        }
                    }
                    else
                    {
                        //if there's no email associated with this user, disable it by setting the status to null
                        if (UserMFAExtension.IsMFAActive(SecurityEntity.SecurityEntity as User))
                        {
                            (SecurityEntity.SecurityEntity as User).MFAStatus = null;
                        }
                    }
                }
            }

            // Translation happens only after the MFA patching above, so the grid sees the changed
            // values.
            List<ISecurityEntity> translatedSecurityEntities = aggregates.Select(sa => EntityTranslator.Translate<ISecurityEntity>(sa)).ToList();

            entities = new DecoratedItemTrackingList<ISecurityEntity, UISecurityEntity>(
                translatedSecurityEntities, en => new UISecurityEntity(en));

            /*
             * For ACL mode (i.e. news wizard or related action), we add employees and web-users on top.
            */
            if (ListViewMode == ListViewModes.SingleSelect || ListViewMode == ListViewModes.MultiSelect)
            {
                // A null context type also differs from User, so an unfiltered ACL picker gets the
                // Employees and WebUsers entries.
                if (_contextEntityType != SecurityEntityType.User && ACLSelectMode)
                {
                    entities.Insert(0, UISecurityEntity.Employees);
                    entities.Insert(1, UISecurityEntity.WebUsers);
                }
            }

            // Counts only the translated entities; with the ACL entries, 5 results show a count of
            // 5 while the grid holds 7 rows.
            SetResultCount(translatedSecurityEntities.Count);

            // Rebinding replaces the previous list, so grid selections made before the reload are
            // not carried over.
            itemBindingSource.DataSource = entities;
        }

        /// <summary>
        /// Null or empty input returns false. Otherwise validity is whether MailAddress can parse
        /// the string; only FormatException is caught, so any other exception reaches the caller.
        /// </summary>
        internal bool IsEmailValid(string emailaddress)
        {
            if (string.IsNullOrEmpty(emailaddress))
            {
                return false;
            }

            try
            {
                MailAddress m = new MailAddress(emailaddress);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Used to update the MFA Switch button's caption and image.
        /// </summary>
        private void UpdateMFASwitchButton()
        {
            // Asks the service each time rather than trusting the cache, then refreshes the cache
            // used by cell drawing.
            bool isOn = AuthenticationService.UsingGlobalMFA();
            _IsGlobalMFAOn = isOn;

            globalMFASwitchButton.Caption = isOn ? "Disable MFA" : "Enable MFA";
            globalMFASwitchButton.ImageOptions.Image = isOn ? Properties.Resources.MFA_On : Properties.Resources.MFA_Off;

            // Wrapping the appearance change in BeginUpdate and EndUpdate lets the grid repaint
            // once.
            entityGridControl.BeginUpdate();
            colMFAStatus.AppearanceCell.ForeColor = _IsGlobalMFAOn ? System.Drawing.Color.Black : System.Drawing.Color.LightGray;
            entityGridControl.EndUpdate();
        }

        /// <summary>
        /// Reads the live state rather than _IsGlobalMFAOn, so the confirmation text and the
        /// requested value follow the server even if the cache is stale.
        /// </summary>
        private void globalMFASwitchButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bool isOn = AuthenticationService.UsingGlobalMFA();

            //confirm the change
            if (System.Windows.Forms.MessageBox.Show(isOn ? 
                "Do you want to disable 'Multi-factor Authentication'?\nThis will stop MFA during all user's login process."
                : "Do you want to enable 'Multi-factor Authentication' for all users?",
                "Global MFA Switch",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                bool status = ProfileService.ToggleGlobalMFA(!isOn);

                // The button is refreshed only when the returned status differs from the prior
                // state; an unchanged result leaves the caption as it was.
                if (isOn != status)
                {
                    UpdateMFASwitchButton();
                }
            }
        }

        /// <summary>
        /// Only the MFA column is custom drawn: default drawing runs, the foreground colour is set
        /// from the cached global flag, and Handled stops further drawing.
        /// </summary>
        private void entityGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column == colMFAStatus)
            {
                e.DefaultDraw();
                e.Appearance.ForeColor = _IsGlobalMFAOn ? System.Drawing.Color.Black : System.Drawing.Color.LightGray;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Row lookup goes through the list source index because this event reports that index
        /// rather than a row handle.
        /// </summary>
        private void EntityGridView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == colMFAStatus)
            {
                int rowHandle = entityGridView.GetRowHandle(e.ListSourceRowIndex);
                UISecurityEntity row = (UISecurityEntity)entityGridView.GetRow(rowHandle);
                if (row == null)
                    return;

                // Only system users get "N/A"; every other row keeps the normal display text of
                // MFAStatus.
                if (row.Inner is User && (row.Inner as User).IsSystem) //mfa status is n/a for system users
                {
                    e.DisplayText = "N/A";
                }
            }
        }

        /// <summary>
        /// Reloads right after the action returns, whatever the action did.
        /// </summary>
        private void createUserBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActionCatalog.Execute("O:Infrastructure.CreateUser", WorkItem, this, null);
            ReloadData();
        }

        private void createGroupBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActionCatalog.Execute("O:Infrastructure.CreateGroup", WorkItem, this, null);
            ReloadData();
        }


        /// <summary>
        /// Deletion is refused for the whole selection if any row is a system user, a system group,
        /// or the protected group under a Closed template config; only then does it ask to confirm,
        /// with No as the default button.
        /// </summary>
        private void deleteBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This query is deferred, so each Any, foreach and Select below reads the current grid
            // selection again.
            var selectedEntities = entityGridView.GetSelectedRows().Select(h => entityGridView.GetRow(h)).Cast<UISecurityEntity>();

            if (selectedEntities.Any(se => se.Inner is User && (((User)se.Inner).IsSystem)))
            {
                System.Windows.Forms.MessageBox.Show("You cannot delete system users", "Warning", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (selectedEntities.Any(se => se.Inner is Group && ((Group)se.Inner).IsSystem))
            {
                MessageBoxService.Show("You cannot delete system groups.", "Delete Entities", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            //check security template config,
            ConfigurationSetting configSetting = ConfigService.GetConfig(
                ConfigScopeType.IndividualUser,
                "config://SelbeRa/Accounting/SecurityTemplatesConfig",
                "Global",
                BDIdentity.GetCurrent().UserID);

            // Without a stored config setting, the protected-group check is skipped.
            if (configSetting != null)
            {
                SecurityTemplateConfig securityTemplateConfig = ConfigurationUtils.Unpack
                    <SecurityTemplateConfig>(configSetting.ConfigData);
                foreach (UISecurityEntity se in selectedEntities)
                {
                    // The match is by display name, so any selected row whose Name equals the
                    // protected group name blocks the delete.
                    if (securityTemplateConfig.Mode == SecurityTemplateConfig.Modes.Closed
                        && securityTemplateConfig.ProtectedUserGroup == se.Name)
                    {
                        string message = @"User Group '" + se.Name + "' is the Protected User Group and cannot be delete "
                        + System.Environment.NewLine + "when the Security Template Mode is set to 'Closed.";

                        MessageBoxService.Show(message, "Delete Entities", System.Windows.Forms.MessageBoxButtons.OK,
                                               System.Windows.Forms.MessageBoxIcon.Warning);

                        return;
                    }
                }
            }

            if (System.Windows.Forms.DialogResult.Yes == MessageBoxService.Show(
                    "Are you sure you want to delete the selected users or groups?",
                    "Delete Entities",
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2))
            {
                // The GUIDs of all selected rows are passed as the second argument, with null as
                // the first, and the list is reloaded afterwards.
                Guid[] guids = selectedEntities.Select(se => se.SecurityGuid).ToArray();

                ProfileService.SaveSecurityEntities(null, guids);

                ReloadData();
            }
        }

        /// <summary>
        /// A null selection does nothing; a system user needs OK on a warning before the edit
        /// action runs.
        /// </summary>
        protected override void OnItemOpen(SelectEventArgs e)
        {
            UISecurityEntity se = (UISecurityEntity)e.SelectedItem;

            if (se != null)
            {
                if (se.Inner is User && ((User)se.Inner).IsSystem)
                {
                    if (System.Windows.Forms.MessageBox.Show(
                        "This is a critical system user."
                        + System.Environment.NewLine
                        + "Editing this user will cause serious errors in IxmeVex.",
                        "Warning",
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // The edit action gets the wrapped inner entity, not the UI wrapper; the list is
                // reloaded when the action returns.
                ActionCatalog.Execute("O:Infrastructure.EditSecurityEntity", WorkItem, this, new EditSecurityEntityTarget()
                {
                    Entity = se.Inner
                });
                ReloadData();
            }
        }

        /// <summary>
        /// Reloads on the UI thread whenever this event is published, so the list reflects commits
        /// made by other views.
        /// </summary>
        [EventSubscription("event://LANBEREX.Infrastructure/SecurityEntitiesCommitted", ThreadOption.UserInterface)]
        public void OnSecurityEntitiesCommitted(object sender, LANBEREX.Infrastructure.Security.DataTypes.SecurityEntitiesCommittedEventArgs e)
        {
            ReloadData();
        }

        #region Service dependencies

        /// <summary>
        /// Injected by the CompositeUI container; the handlers and ReloadData call these without
        /// null checks.
        /// </summary>
        [ServiceDependency]
        public IProfileService ProfileService
        {
            get;
            set;
        }

        /// <summary>
        /// Used to check whether global MFA is switched on.
        /// </summary>
        [ServiceDependency]
        public IAuthenticationService AuthenticationService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslator { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog
        {
            get;
            set;
        }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IConfigurationService ConfigService
        {
            get;
            set;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl entityGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView entityGridView;
        /// <summary>
        /// Second view on the same grid control, showing only an icon and a name; it is the view
        /// used for the selected items.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView selectionGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIcon1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit groupIconButtonEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colName1;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colIcon;
        private DevExpress.XtraBars.BarButtonItem createUserBarButton;
        private DevExpress.XtraBars.BarButtonItem createGroupBarButton;
        /// <summary>
        /// Caption and image are replaced at load by UpdateMFASwitchButton, so the designer values
        /// show only until then.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem globalMFASwitchButton;
        private DevExpress.XtraBars.Ribbon.RibbonPage securityRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup securityEntitiesRibbonPageGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit userIconButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraBars.BarButtonItem deleteBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityType;
        private DevExpress.XtraGrid.Columns.GridColumn colWindowsUPN;
        private DevExpress.XtraGrid.Columns.GridColumn colMFAEmail;
        private DevExpress.XtraGrid.Columns.GridColumn colMFAStatus;

        /// <summary>
        /// Designer layout. Because GroupCount is 1, the first sort column, EntityType, groups the
        /// rows, which are then sorted by Name within each group; the Create User button is set
        /// never to be visible.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityEntityListView));
            entityGridControl = new DevExpress.XtraGrid.GridControl();
            entityGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            groupIconButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            colName = new DevExpress.XtraGrid.Columns.GridColumn();
            colEntityType = new DevExpress.XtraGrid.Columns.GridColumn();
            colWindowsUPN = new DevExpress.XtraGrid.Columns.GridColumn();
            colMFAEmail = new DevExpress.XtraGrid.Columns.GridColumn();
            colMFAStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            userIconButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            selectionGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            colIcon1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            colName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            securityRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            securityEntitiesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            createUserBarButton = new DevExpress.XtraBars.BarButtonItem();
            createGroupBarButton = new DevExpress.XtraBars.BarButtonItem();
            deleteBarButton = new DevExpress.XtraBars.BarButtonItem();
            globalMFASwitchButton = new DevExpress.XtraBars.BarButtonItem();
            repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            ((System.ComponentModel.ISupportInitialize)(itemBindingSource)).BeginInit();
            dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(selectionBindingSource)).BeginInit();
            entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(xtraTabControl1)).BeginInit();
            xtraTabControl1.SuspendLayout();
            searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(entityGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(entityGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupIconButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(userIconButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(selectionGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemPictureEdit1)).BeginInit();
            SuspendLayout();
            // 
            // itemBindingSource
            // 
            itemBindingSource.DataSource = typeof(UISecurityEntity);
            // 
            // dataGridViewPanel
            // 
            dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            dataGridViewPanel.Controls.Add(entityGridControl);
            dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridViewPanel.Size = new System.Drawing.Size(518, 257);
            // 
            // contextualRibbonControl
            // 
            contextualRibbonControl.ExpandCollapseItem.Id = 0;
            contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                createUserBarButton,
                createGroupBarButton,
                globalMFASwitchButton,
                deleteBarButton});
            contextualRibbonControl.MaxItemId = 8;
            contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
                securityRibbonPage});
            contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            contextualRibbonControl.SearchEditItem.EditWidth = 150;
            contextualRibbonControl.SearchEditItem.Id = -5000;
            contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            contextualRibbonControl.Size = new System.Drawing.Size(524, 95);
            // 
            // buttonPanel
            // 
            buttonPanel.Location = new System.Drawing.Point(3, 390);
            buttonPanel.Size = new System.Drawing.Size(524, 26);
            // 
            // entityListPanel
            // 
            entityListPanel.Location = new System.Drawing.Point(3, 121);
            entityListPanel.Size = new System.Drawing.Size(524, 269);
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.SelectedTabPage = searchTabPage;
            xtraTabControl1.Size = new System.Drawing.Size(524, 263);
            // 
            // searchTabPage
            // 
            searchTabPage.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("searchTabPage.ImageOptions.Image");
            searchTabPage.Size = new System.Drawing.Size(518, 257);
            searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            selectedTabPage.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("selectedTabPage.ImageOptions.Image");
            selectedTabPage.Size = new System.Drawing.Size(715, 259);
            // 
            // entityGridControl
            // 
            entityGridControl.DataSource = itemBindingSource;
            entityGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            entityGridControl.Location = new System.Drawing.Point(0, 0);
            entityGridControl.MainView = entityGridView;
            entityGridControl.MenuManager = contextualRibbonControl;
            entityGridControl.Name = "entityGridControl";
            entityGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                groupIconButtonEdit,
                userIconButtonEdit});
            entityGridControl.Size = new System.Drawing.Size(518, 257);
            entityGridControl.TabIndex = 0;
            entityGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                entityGridView,
                selectionGridView});
            // 
            // entityGridView
            // 
            entityGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                colIcon,
                colName,
                colEntityType,
                colWindowsUPN,
                colMFAEmail,
                colMFAStatus});
            entityGridView.GridControl = entityGridControl;
            entityGridView.GroupCount = 1;
            entityGridView.Name = "entityGridView";
            entityGridView.OptionsBehavior.AutoExpandAllGroups = true;
            entityGridView.OptionsCustomization.AllowFilter = false;
            entityGridView.OptionsCustomization.AllowGroup = false;
            entityGridView.OptionsDetail.EnableMasterViewMode = false;
            entityGridView.OptionsDetail.ShowDetailTabs = false;
            entityGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            entityGridView.OptionsFilter.AllowMRUFilterList = false;
            entityGridView.OptionsMenu.EnableColumnMenu = false;
            entityGridView.OptionsMenu.EnableFooterMenu = false;
            entityGridView.OptionsMenu.EnableGroupPanelMenu = false;
            entityGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            entityGridView.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            entityGridView.OptionsView.ShowDetailButtons = false;
            entityGridView.OptionsView.ShowGroupPanel = false;
            entityGridView.OptionsView.ShowIndicator = false;
            entityGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            entityGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colEntityType, DevExpress.Data.ColumnSortOrder.Ascending),
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colName, DevExpress.Data.ColumnSortOrder.Ascending)});
            entityGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(entityGridView_CustomDrawCell);
            entityGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(gridView_CustomRowCellEdit);
            entityGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(EntityGridView_CustomColumnDisplayText);
            // 
            // colIcon
            // 
            colIcon.ColumnEdit = groupIconButtonEdit;
            colIcon.Name = "colIcon";
            colIcon.OptionsColumn.AllowSize = false;
            colIcon.OptionsColumn.FixedWidth = true;
            colIcon.Visible = true;
            colIcon.VisibleIndex = 0;
            colIcon.Width = 25;
            // 
            // groupIconButtonEdit
            // 
            groupIconButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            groupIconButtonEdit.Name = "groupIconButtonEdit";
            groupIconButtonEdit.ReadOnly = true;
            groupIconButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colName
            // 
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.OptionsColumn.AllowEdit = false;
            colName.Visible = true;
            colName.VisibleIndex = 1;
            colName.Width = 485;
            // 
            // colEntityType
            // 
            colEntityType.FieldName = "EntityType";
            colEntityType.Name = "colEntityType";
            // 
            // colWindowsUPN
            // 
            colWindowsUPN.Caption = "Windows UPN";
            colWindowsUPN.FieldName = "WindowsUPN";
            colWindowsUPN.Name = "colWindowsUPN";
            colWindowsUPN.OptionsColumn.AllowEdit = false;
            colWindowsUPN.Visible = true;
            colWindowsUPN.VisibleIndex = 2;
            // 
            // colMFAEmail
            // 
            colMFAEmail.Caption = "MFA Email";
            colMFAEmail.FieldName = "MFAEmail";
            colMFAEmail.Name = "colMFAEmail";
            colMFAEmail.OptionsColumn.AllowEdit = false;
            colMFAEmail.Visible = true;
            colMFAEmail.VisibleIndex = 3;
            // 
            // colMFAStatus
            // 
            colMFAStatus.Caption = "MFA";
            colMFAStatus.FieldName = "MFAStatus";
            colMFAStatus.Name = "colMFAStatus";
            colMFAStatus.OptionsColumn.AllowEdit = false;
            colMFAStatus.Visible = true;
            colMFAStatus.VisibleIndex = 4;
            // 
            // userIconButtonEdit
            // 
            userIconButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            userIconButtonEdit.Name = "userIconButtonEdit";
            userIconButtonEdit.ReadOnly = true;
            userIconButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // selectionGridView
            // 
            selectionGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
                gridBand1});
            selectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
                colIcon1,
                colName1});
            selectionGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            selectionGridView.GridControl = entityGridControl;
            selectionGridView.Name = "selectionGridView";
            selectionGridView.OptionsCustomization.AllowFilter = false;
            selectionGridView.OptionsCustomization.ShowBandsInCustomizationForm = false;
            selectionGridView.OptionsDetail.EnableMasterViewMode = false;
            selectionGridView.OptionsDetail.ShowDetailTabs = false;
            selectionGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            selectionGridView.OptionsFilter.AllowMRUFilterList = false;
            selectionGridView.OptionsHint.ShowCellHints = false;
            selectionGridView.OptionsHint.ShowColumnHeaderHints = false;
            selectionGridView.OptionsMenu.EnableColumnMenu = false;
            selectionGridView.OptionsMenu.EnableFooterMenu = false;
            selectionGridView.OptionsMenu.EnableGroupPanelMenu = false;
            selectionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            selectionGridView.OptionsView.ColumnAutoWidth = true;
            selectionGridView.OptionsView.ShowBands = false;
            selectionGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            selectionGridView.OptionsView.ShowColumnHeaders = false;
            selectionGridView.OptionsView.ShowDetailButtons = false;
            selectionGridView.OptionsView.ShowGroupPanel = false;
            selectionGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            selectionGridView.OptionsView.ShowIndicator = false;
            selectionGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            selectionGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(gridView_CustomRowCellEdit);
            // 
            // gridBand1
            // 
            gridBand1.Caption = "gridBand1";
            gridBand1.Columns.Add(colIcon1);
            gridBand1.Columns.Add(colName1);
            gridBand1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            gridBand1.Name = "gridBand1";
            gridBand1.VisibleIndex = 0;
            gridBand1.Width = 508;
            // 
            // colIcon1
            // 
            colIcon1.ColumnEdit = groupIconButtonEdit;
            colIcon1.Name = "colIcon1";
            colIcon1.OptionsColumn.FixedWidth = true;
            colIcon1.Visible = true;
            colIcon1.Width = 28;
            // 
            // colName1
            // 
            colName1.FieldName = "Name";
            colName1.Name = "colName1";
            colName1.OptionsColumn.AllowEdit = false;
            colName1.OptionsColumn.ReadOnly = true;
            colName1.Visible = true;
            colName1.Width = 480;
            // 
            // securityRibbonPage
            // 
            securityRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                securityEntitiesRibbonPageGroup});
            securityRibbonPage.Name = "securityRibbonPage";
            securityRibbonPage.Text = "Security Entities";
            // 
            // securityEntitiesRibbonPageGroup
            // 
            securityEntitiesRibbonPageGroup.ItemLinks.Add(createUserBarButton);
            securityEntitiesRibbonPageGroup.ItemLinks.Add(createGroupBarButton);
            securityEntitiesRibbonPageGroup.ItemLinks.Add(deleteBarButton);
            securityEntitiesRibbonPageGroup.ItemLinks.Add(globalMFASwitchButton);
            securityEntitiesRibbonPageGroup.Name = "securityEntitiesRibbonPageGroup";
            securityEntitiesRibbonPageGroup.ShowCaptionButton = false;
            securityEntitiesRibbonPageGroup.Text = "Tasks";
            // 
            // createUserBarButton
            // 
            createUserBarButton.Caption = "Create User";
            createUserBarButton.Id = 5;
            createUserBarButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("createUserBarButton.ImageOptions.Image");
            createUserBarButton.Name = "createUserBarButton";
            createUserBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            createUserBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            createUserBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(createUserBarButton_ItemClick);
            // 
            // createGroupBarButton
            // 
            createGroupBarButton.Caption = "Create Group";
            createGroupBarButton.Id = 6;
            createGroupBarButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("createGroupBarButton.ImageOptions.Image");
            createGroupBarButton.Name = "createGroupBarButton";
            createGroupBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            createGroupBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(createGroupBarButton_ItemClick);
            // 
            // deleteBarButton
            // 
            deleteBarButton.Caption = "Delete Entity";
            deleteBarButton.Id = 7;
            deleteBarButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("deleteBarButton.ImageOptions.Image");
            deleteBarButton.Name = "deleteBarButton";
            deleteBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            deleteBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(deleteBarButton_ItemClick);
            // 
            // globalMFASwitchButton
            // 
            globalMFASwitchButton.Caption = "Enable MFA";
            globalMFASwitchButton.Id = 6;
            globalMFASwitchButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("globalMFASwitchButton.ImageOptions.Image");
            globalMFASwitchButton.Name = "globalMFASwitchButton";
            globalMFASwitchButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            globalMFASwitchButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(globalMFASwitchButton_ItemClick);
            // 
            // repositoryItemPictureEdit1
            // 
            repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // SecurityEntityListView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Name = "SecurityEntityListView";
            ShowBottomButtons = true;
            Size = new System.Drawing.Size(530, 419);
            ((System.ComponentModel.ISupportInitialize)(itemBindingSource)).EndInit();
            dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(selectionBindingSource)).EndInit();
            entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xtraTabControl1)).EndInit();
            xtraTabControl1.ResumeLayout(false);
            searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(entityGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(entityGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupIconButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(userIconButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(selectionGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemPictureEdit1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
