/*
 * Shows the security templates in a grid with ribbon and right-click actions, plus an options
 * panel for the template mode, protected user group and default client and matter templates. The
 * view holds no data of its own: each action calls the presenter and then rebinds the grid and
 * both look-up lists through RefreshScreenData. On load, the user's rights are read once into
 * _canModifyAll and _canView. These flags then decide which controls are enabled and which items
 * the context menu offers. Every edit in the options panel re-runs ValidateOptions, which sets the
 * errors and enables Save only when the whole set is consistent.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    [SmartPart]
    public partial class SecurityTemplateView : ItemListView, ISecurityTemplateView, IRibbonTabPageView
    {
        #region Public Properties

        /// <summary>
        /// CompositeUI fills this service when it builds the view.
        /// </summary>
        [ServiceDependency]
        public IActionCatalogService ActionCatalog
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// The designer builds the controls, and then the inherited grid hooks are pointed at the
        /// security template grid.
        /// </summary>
        public SecurityTemplateView()
        {
            InitializeComponent();

            // Inherited list-view code works through ItemXtraGridView, so it must refer to this
            // grid before the view loads.
            ItemXtraGridView = securityTemplatesGridView;
            // Lets the Tab key move between grid cells instead of leaving the grid.
            ItemXtraGridView.OptionsNavigation.UseTabKey = true;

            ResultSummaryVisible = false;
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// Order matters here. The rights flags must be read before RefreshScreenData and
        /// SetEnableStatusForControls, and the presenter must be told the view is ready before it
        /// is asked for templates.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The view can be loaded more than once, and this guard stops the ribbon page from
            // being added twice.
            if (HasLoaded)
            {
                return;
            }

            base.OnLoad(e);

            _canModifyAll = new SecurityTemplatePermission { CanModifyAll = true }.IsGranted();
            _canView = new SecurityTemplatePermission { CanView = true }.IsGranted();

            _presenter.OnViewReady();
            ResultSummaryVisible = false;

            // true also reloads the saved options, so the panel starts from the stored config
            // rather than from the designer's empty values.
            RefreshScreenData(true);

            SetEnableStatusForControls();

            // Without a contextual tab site, the whole ribbon page is placed in the main menu
            // instead.
            if (!WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add<RibbonPage>(securityTemplatesRibbonPage);

            }
            _presenter.LoadUserAttributes();
        }

        public void OnPageLoad()
        {
        }

        /// <summary>
        /// Set once through the Presenter property. Every handler assumes it is not null.
        /// </summary>
        private SecurityTemplateViewPresenter _presenter;
        private bool _canModifyAll, _canView;
        /// <summary>
        /// The align check box value as last loaded or accepted by Save. SaveOptionsButton_Click
        /// puts it back when validation fails.
        /// </summary>
        private bool _savedAlignEntityClientsPermissions;

        /// <summary>
        /// CompositeUI creates a new presenter for each view. The setter gives the presenter a
        /// back-reference, so both sides can call each other.
        /// </summary>
        [CreateNew]
        public SecurityTemplateViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Returning null means this view supplies no tab check item of its own.
        /// </summary>
        public DevExpress.XtraBars.BarCheckItem TabBarItem
        {
            get { return null; }
        }

        /// <summary>
        /// Chooses its site with the same test as OnPageDeactivate, so a group added here is
        /// removed from the same site.
        /// </summary>
        public void OnPageActivate()
        {
            if (WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add<RibbonPageGroup>(securityTemplatesRibbonPageGroup);
            }
            else
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add<RibbonPageGroup>(securityTemplatesRibbonPageGroup);
            }
        }

        public void OnPageDeactivate()
        {
            if (WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(securityTemplatesRibbonPageGroup);
            }
            else
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(securityTemplatesRibbonPageGroup);
            }
        }

        /// <summary>
        /// Does nothing when no row or more than one row is selected, because
        /// getSelectedSecurityTemplate returns null then.
        /// </summary>
        private void createPermissionsSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var securityTemplate = getSelectedSecurityTemplate();
            if (securityTemplate != null)
            {
                createPermissions(securityTemplate);
            }
        }

        /// <summary>
        /// The ribbon button and the context menu item share one path.
        /// </summary>
        private void createTemplateButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            createTemplateSubItem_ItemClick(sender, e);
        }

        private void createTemplateSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreateSecurityTemplate();

            _presenter.LoadSecurityTemplates();

            // false keeps the user's current default template choices by name instead of reloading
            // the saved config.
            RefreshScreenData(false);
        }

        private void deleteSecurityTemplateButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            deleteTemplateSubItem_ItemClick(sender, e);
        }

        /// <summary>
        /// Also reached from the ribbon Delete button, so the same default-template guard applies
        /// to both.
        /// </summary>
        private void deleteTemplateSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var template = getSelectedSecurityTemplate();
            if (template != null)
            {
                // The lookups display SecurityTemplateName, so this compares the template's
                // ResourceName against the shown default names. A template that is a default,
                // saved or not yet saved, is refused.
                if (template.ResourceName == clientSecurityTemplateLookUpEdit.Text || template.ResourceName == matterSecurityTemplateLookUpEdit.Text)
                {
                    MessageBox.Show("You can't delete a Security Template that is a Default Security Template", "Delete Security Template", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                _presenter.DeleteSecurityTemplate(template);
                // The rows are removed locally at once, and the following refresh reloads the list
                // from the presenter.
                securityTemplatesGridView.DeleteSelectedRows();

                RefreshScreenData(false);
            }
        }

        private void modifyTemplateSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var template = getSelectedSecurityTemplate();
            if (template != null)
            {
                // Any type other than "Matter" is compared with the client default. The presenter
                // receives the default name that matches the template's type.
                string defaultST = clientSecurityTemplateLookUpEdit.Text;

                if (template.SecurityTemplateACL.Type == "Matter")
                {
                    defaultST = matterSecurityTemplateLookUpEdit.Text;
                }
                //the securityTemplate can be the same object or different object
                template = _presenter.ModifySecurityTemplate(template, defaultST);// this must assign before next if
                // A null return means nothing changed, so the grid is not refreshed.
                if (template != null)
                {
                    RefreshScreenData(false);
                }
            }
        }

        private void modifyPermissionsSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var securityTemplate = getSelectedSecurityTemplate();
            if (securityTemplate != null)
            { 
               // Templates without an ACL have nothing to modify. Those offer Create Permissions
               // in the context menu instead.
               if (securityTemplate.ACLGuid.HasValue)
                { 
                    _presenter.ModifySecurityPermissions(securityTemplate);
                }
            }
        }

        private void modifySecurityTemplateButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            modifyTemplateSubItem_ItemClick(sender, e);
        }

        /// <summary>
        /// Double-click behaves like Modify Permissions. The same ACLGuid and single-selection
        /// rules apply, and the modify-all right is required.
        /// </summary>
        private void securityTemplatesGridView_DoubleClick(object sender, EventArgs e)
        {
            if (_canModifyAll)
            {
                modifyPermissionsSubItem_ItemClick(sender, null);
            }
        }

        /// <summary>
        /// A new PopupMenu is built on every right-click, and the designer's
        /// securityTemplatePopupMenu is not used here. No menu appears when nothing, or more than
        /// one row, is selected.
        /// </summary>
        private void securityTemplatesGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            var gridView = sender as GridView;
            var securityTemplate = getSelectedSecurityTemplate();
            var menu = new ContextMenuEventArgs(new PopupMenu(contextualRibbonControl.Manager), gridView.GetRow(gridView.FocusedRowHandle));

            menu.PopupMenu.ItemLinks.Clear();

            if (securityTemplate != null)
            {
                // View-only users get just the two view items. A user with both rights gets only
                // the modify-all set below, so View Template is not listed twice.
                if (_canView && !_canModifyAll)
                {
                    menu.PopupMenu.AddItem(viewTemplateSubItem);
                    menu.PopupMenu.AddItem(viewPermissionsSubItem);
                }

                if (_canModifyAll)
                {
                    menu.PopupMenu.AddItem(viewTemplateSubItem);
                    menu.PopupMenu.AddItem(createTemplateSubItem);
                    menu.PopupMenu.AddItem(modifyTemplateSubItem);
                    menu.PopupMenu.AddItem(deleteTemplateSubItem);

                    // Permissions are either viewed and modified or created, never both.
                    // BeginGroup draws a separator before the permission items.
                    if (securityTemplate.HasPermissions)
                    {
                        menu.PopupMenu.AddItem(viewPermissionsSubItem).BeginGroup = true;
                        menu.PopupMenu.AddItem(modifyPermissionsSubItem);
                    }
                    else
                    {
                        menu.PopupMenu.AddItem(createPermissionsSubItem).BeginGroup = true;
                    }
                }

                if (menu.PopupMenu != null && menu.PopupMenu.ItemLinks.Count > 0)
                {
                    // Shown at the mouse position rather than at the focused row.
                    var mousePosition = Cursor.Position;
                    menu.PopupMenu.ShowPopup(mousePosition);
                }
            }
        }

        private void viewTemplateSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.ViewSecurityTemplate(getSelectedSecurityTemplate());
        }

        private void viewPermissionsSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.ViewSecurityPermissions(getSelectedSecurityTemplate());
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Discards unsaved option edits by reloading the stored config into the panel.
        /// </summary>
        private void CancelOptionsButton_Click(object sender, EventArgs e)
        {
            ShowSecurityTemplateOptions();
        }

        private void SaveOptionsButton_Click(object sender, EventArgs e)
        {
            // The check box value is recorded before validation and restored if validation fails.
            // This leaves _savedAlignEntityClientsPermissions at the last accepted value.
            var savedAlignEntityClientsPermissionsOptions = _savedAlignEntityClientsPermissions;
            _savedAlignEntityClientsPermissions = alignEntityClientsPermissionsCheckEdit.Checked;

            if (ValidateOptions())
            {
                SecurityTemplateConfig.Modes mode;
                // ValidateOptions has already parsed this text as a mode name, so the parse
                // succeeds here. The combo box items are "Open" and "Closed".
                Enum.TryParse(securityTemplateModeComboBox.Text, true, out mode);
                // Defaults are saved by their display text, which ShowSecurityTemplateOptions
                // later matches against SecurityTemplateName.
                var securityTemplateSettings = new SecurityTemplateConfig
                {
                    Mode = mode,
                    AlignEntityClientsPermissions = alignEntityClientsPermissionsCheckEdit.Checked,
                    ProtectedUserGroup = protectedUserGroupTextEdit.Text,
                    ClientSecurityTemplate = clientSecurityTemplateLookUpEdit.Text,
                    MatterSecurityTemplate = matterSecurityTemplateLookUpEdit.Text
                };

                _presenter.SaveSecurityTemplateConfig(securityTemplateSettings);
            }
            else
            {
                _savedAlignEntityClientsPermissions = savedAlignEntityClientsPermissionsOptions;
            }
        }

        private void selectGroupButton_Click(object sender, EventArgs e)
        {
            // The text box is read-only, so this button and the stored config are the only ways to
            // set the group. Setting Text also raises EditValueChanged, which validates as well.
            protectedUserGroupTextEdit.Text = _presenter.ShowSecurityEntity();
            ValidateOptions();
        }

        private void protectedUserGroupTextEdit_Properties_EditValueChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        /// <summary>
        /// Validation runs before the check box is changed below. Open forces alignment on and
        /// locks it, and Closed only unlocks it and keeps its value.
        /// </summary>
        private void securityTemplateModeComboBox_Properties_SelectedValueChanged(object sender, EventArgs e)
        {
            ValidateOptions();
            if (securityTemplateModeComboBox.Text == SecurityTemplateConfig.Modes.Open.ToString())
            {
                alignEntityClientsPermissionsCheckEdit.Checked = true;
                alignEntityClientsPermissionsCheckEdit.Enabled = false;
            }
            else
            {
                alignEntityClientsPermissionsCheckEdit.Enabled = true;
            }

        }

        private void matterSecurityTemplateLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        private void clientSecurityTemplateLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        private void createPermissions(SecurityTemplateACLAggregate securityTemplate)
        {
            // The presenter returns the template it worked on. Only one that now has an ACL needs
            // the grid redrawn to show it.
            securityTemplate = _presenter.CreateSecurityPermissions(securityTemplate);
            if (securityTemplate.ACLGuid.HasValue)
            {
                securityTemplatesGridView.RefreshData();
            }
        }

        /// <summary>
        /// Returns null for zero or several selected rows, or when the row is not a
        /// SecurityTemplateACLAggregate.
        /// </summary>
        private SecurityTemplateACLAggregate getSelectedSecurityTemplate()
        {
            if (securityTemplatesGridView.SelectedRowsCount > 1)
            {
                return null;
            }

            return securityTemplatesGridView.GetSelectedRows().Select(handle => securityTemplatesGridView.GetRow(handle) as SecurityTemplateACLAggregate).FirstOrDefault();
        }

        private void ShowSecurityTemplateOptions()
        {
            // A null config means none is stored. Only the mode is then set, to Closed, and the
            // other fields keep their current values.
            var securityTemplateConfig = _presenter.GetSecurityTemplateConfig();

            if (securityTemplateConfig != null)
            {
                alignEntityClientsPermissionsCheckEdit.Checked = _savedAlignEntityClientsPermissions = securityTemplateConfig.AlignEntityClientsPermissions;
                securityTemplateModeComboBox.Text = securityTemplateConfig.Mode.ToString();
                protectedUserGroupTextEdit.Text = securityTemplateConfig.ProtectedUserGroup;
                // Finds the template whose name matches the stored default. If none matches, for
                // example after a rename, EditValue becomes null and the look-up shows its
                // NullText prompt.
                clientSecurityTemplateLookUpEdit.EditValue = _presenter.ClientSecurityTemplates.Where(a => a.SecurityTemplateName == securityTemplateConfig.ClientSecurityTemplate).FirstOrDefault();
                matterSecurityTemplateLookUpEdit.EditValue = _presenter.MatterSecurityTemplates.Where(a => a.SecurityTemplateName == securityTemplateConfig.MatterSecurityTemplate).FirstOrDefault();
            }
            else
            {
                securityTemplateModeComboBox.Text = SecurityTemplateConfig.Modes.Closed.ToString();
            }

            // Runs even with no config, so the Save button state always matches the loaded values.
            ValidateOptions();
        }

        /// <summary>
        /// Sets Save's enabled state and returns it. For example, in Open mode with alignment off,
        /// a group with zero members and valid defaults, the member check fails and Save is
        /// disabled.
        /// </summary>
        public bool ValidateOptions()
        {
            bool isValidated = true;

            // Errors are rebuilt from scratch on every call, so fixed fields lose their old icons.
            ErrorProvider.ClearErrors();

            SecurityTemplateConfig.Modes mode;
            // Any text that is not a mode name stops validation at once with Save disabled.
            // isValidated is set to false here, so the Save state is set from it and then
            // returned.
            if(!Enum.TryParse(securityTemplateModeComboBox.Text, out mode))
            {
                ErrorProvider.SetError(securityTemplateModeComboBox, "Not a valid value for Security Template Mode.");
                isValidated = false;
                saveOptionsButton.Enabled = isValidated;
                return saveOptionsButton.Enabled;
            }

            // When alignment is on, a group and a client default are required in either mode. A
            // failure returns here, before any Open-mode message is added.
            if (alignEntityClientsPermissionsCheckEdit.Checked)
            {
                if (string.IsNullOrEmpty(protectedUserGroupTextEdit.Text))
                {
                    ErrorProvider.SetError(protectedUserGroupTextEdit, "Protected User Group cannot be empty when align Entities and Clients permissions is set.");
                    isValidated = false;
                }

                if (!CheckTextValue(clientSecurityTemplateLookUpEdit, "Default Client Security Template cannot be empty when align Entities and Clients permissions is set."))
                {
                    isValidated = false;
                }

                if (!isValidated)
                {
                    saveOptionsButton.Enabled = isValidated;
                    return saveOptionsButton.Enabled;
                }
            }

            if (mode == SecurityTemplateConfig.Modes.Open)
           {
                // isValidated is still true here, because each earlier failure returned.
                if (isValidated)
                {
                    isValidated = CheckTextValue(protectedUserGroupTextEdit, "Protected User Group cannot be blank.");

                    // A result below 1 fails. This check runs even when the group text is blank.
                    if (_presenter.ValidProtectedUserGroup(protectedUserGroupTextEdit.Text) < 1)
                    {
                        ErrorProvider.SetError(protectedUserGroupTextEdit, "Protected User Group must have at least one member");
                        isValidated = false;
                    }
                }

                // In Open mode both defaults must be set and must not be 'Removable'. Both checks
                // always run, so every bad field gets its icon.
                if (CheckTextValue(clientSecurityTemplateLookUpEdit, "Default Client Security Template cannot be blank."))
                {
                    if (CheckSecurityTemplateIsRemovable(clientSecurityTemplateLookUpEdit))
                    {
                        isValidated = false;
                    }
                }
                else
                {
                    isValidated = false;
                }

                if (CheckTextValue(matterSecurityTemplateLookUpEdit, "Default Matter Security Template cannot be blank."))
                {
                    if (CheckSecurityTemplateIsRemovable(matterSecurityTemplateLookUpEdit))
                    {
                        isValidated = false;
                    }
                }
                else
                {
                    isValidated = false;
                }

                saveOptionsButton.Enabled = isValidated;
                return saveOptionsButton.Enabled;
            }

            // In Closed mode with alignment off, no field is required.
            saveOptionsButton.Enabled = isValidated;
            return saveOptionsButton.Enabled;
        }

        /// <summary>
        /// Reads EditValue, not the display text. LookUpEdit is tested first because it derives
        /// from TextEdit. Any other control type counts as empty and gets the error.
        /// </summary>
        private bool CheckTextValue(Control control, string msg)
        {
            var strText = string.Empty;
            if (control is LookUpEdit)
            {
                strText = ((LookUpEdit)control).EditValue?.ToString();
            }
            else if (control is TextEdit)
            {
                strText = ((TextEdit)control).EditValue?.ToString();
            }

            if (string.IsNullOrEmpty(strText))
            {
                ErrorProvider.SetError(control, msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the selected template is removable, which is the failing case. Callers
        /// run it only after CheckTextValue has found a non-empty EditValue.
        /// </summary>
        private bool CheckSecurityTemplateIsRemovable(LookUpEdit control)
        {
            if ((control.EditValue as SecurityTemplateACL).Removable)
            {
                ErrorProvider.SetError(control, "Can't use 'Removable' Security Template as a Default");
                return true;
            }

            return false;
        }

        /// <summary>
        /// true rebinds everything and reloads the saved options, discarding panel edits. false
        /// rebinds the look-up lists and reselects the previous choices by display name, so unsaved
        /// option edits remain.
        /// </summary>
        private void RefreshScreenData(bool refreshAll)
        {
            _presenter.LoadSecurityTemplates();
            itemBindingSource.DataSource = _presenter.SecurityTemplates;
            securityTemplatesGridView.RefreshData();

            if (refreshAll)
            {
                clientSecurityTemplateBindingSource.DataSource = _presenter.ClientSecurityTemplates;
                matterSecurityTemplateBindingSource.DataSource = _presenter.MatterSecurityTemplates;
                ShowSecurityTemplateOptions();
            }
            else
            {
                // The name is read before rebinding, because replacing the DataSource can clear
                // the look-up's text.
                var currentST = clientSecurityTemplateLookUpEdit.Text;
                clientSecurityTemplateBindingSource.DataSource = _presenter.ClientSecurityTemplates;
                clientSecurityTemplateLookUpEdit.EditValue = _presenter.ClientSecurityTemplates.Where(a => a.SecurityTemplateName == currentST).FirstOrDefault();
                currentST = matterSecurityTemplateLookUpEdit.Text;
                matterSecurityTemplateBindingSource.DataSource = _presenter.MatterSecurityTemplates;
                matterSecurityTemplateLookUpEdit.EditValue = _presenter.MatterSecurityTemplates.Where(a => a.SecurityTemplateName == currentST).FirstOrDefault();
            }
        }

        /// <summary>
        /// Save is left out because ValidateOptions controls it. The align check box is left out
        /// because the mode handler controls it.
        /// </summary>
        private void SetEnableStatusForControls()
        {
            securityTemplateModeComboBox.Enabled = _canModifyAll;
            modifySecurityTemplateButton.Enabled = _canModifyAll;
            deleteSecurityTemplateButton.Enabled = _canModifyAll;
            createSecurityTemplateButton.Enabled = _canModifyAll;
            protectedUserGroupTextEdit.Enabled = _canModifyAll;
            selectGroupButton.Enabled = _canModifyAll;
            clientSecurityTemplateLookUpEdit.Enabled = _canModifyAll;
            matterSecurityTemplateLookUpEdit.Enabled = _canModifyAll;
            cancelOptionsButton.Enabled = _canModifyAll;
        }

        #endregion Private Methods
    }
}
