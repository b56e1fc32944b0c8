/*
 * Shows a set of permissions in a tree list and, depending on the mode, either lets the user add
 * and remove entries or pick several and return them. The presenter is injected through the
 * Presenter setter, which links back to this view. OnUpdateData binds the editable list, and
 * OnUpdatePossiblePermissions stores the pool of candidates offered by the add dialog. Adding
 * opens a second instance of this view in multi-select mode as a modal window, then reads its
 * SelectedPermissions once Show returns. Focusing a node shows that permission's name and
 * description and, where the registry supplies one, its configuration view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    [SmartPart]
    public partial class PermissionListView : BaseView, IPermissionListView
    {
        #region Private Member Variables

        private PermissionListViewPresenter _presenter;

        private ListViewModes _listViewMode;
        /// <summary>
        /// The same list object that OnUpdateData received, so adding and removing here changes the
        /// caller's list.
        /// </summary>
        private IList<UIBDPrincipalPermission> _permissions;
        private IList<UIBDPrincipalPermission> _allPermissions;
        /// <summary>
        /// Result of the select dialog: null after Cancel or before any button is pressed, an empty
        /// list when nothing was bound, otherwise new wrappers for the selected rows.
        /// </summary>
        private IList<UIBDPrincipalPermission> _selectedPermissions;

        #endregion

        #region Constructors

        public PermissionListView()
        {
            InitializeComponent();

            // Both buttons stay disabled until OnUpdateData supplies a list, because add and
            // remove both write to _permissions.
            addPermissionsButton.Enabled = removePermissionsButton.Enabled = false;
        }

        #endregion

        #region IPermissionListView Members

        [CreateNew]
        public PermissionListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view; [CreateNew] makes the container build a
                // separate presenter for each view instance.
                _presenter.View = this;
            }
        }

        public void OnUpdateData(IList<UIBDPrincipalPermission> permissions)
        {
            // Binds the list and keeps the same reference, so Add and Remove on _permissions act
            // on the bound data.
            permissionsBindingSource.DataSource = _permissions = permissions;

            addPermissionsButton.Enabled = removePermissionsButton.Enabled = true;
        }

        public void OnUpdatePossiblePermissions(IList<UIBDPrincipalPermission> allPermissions)
        {
            _allPermissions = allPermissions;
        }

        public IList<UIBDPrincipalPermission> SelectedPermissions
        {
            get { return _selectedPermissions; }
        }

        public ListViewModes ListViewMode
        {
            get { return _listViewMode; }
            // Values other than Manage and MultiSelect are only stored and leave panel visibility
            // unchanged.
            set
            {
                _listViewMode = value;

                if (_listViewMode == ListViewModes.Manage)
                {
                    SetManageMode();
                }
                else if (_listViewMode == ListViewModes.MultiSelect)
                {
                    SetSelectMultipleMode();
                }
            }
        }

        #endregion

        #region Private Methods

        private void SetManageMode()
        {
            addPanelControl.Visible = true;
            selectPanelControl.Visible = false;
            _listViewMode = ListViewModes.Manage;
        }

        private void SetSelectMultipleMode()
        {
            addPanelControl.Visible = false;
            selectPanelControl.Visible = true;
            _listViewMode = ListViewModes.MultiSelect;
        }

        #endregion

        #region Control Events

        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var uiP = (UIBDPrincipalPermission)permissionsTreeList.GetDataRecordByNode(e.Node);

            // working with null UiBDPA
            if (uiP == null)
            {
                // With no record behind the focused node there is nothing to describe, so the
                // whole details panel is hidden.
                permissionInfoPanelControl.Visible = false;
                return;
            }

            permissionInfoPanelControl.Visible = true;

            // Only a UIPermissionInfo can carry a config view; for any other result the customise
            // panel keeps its previous content.
            var pi = _presenter.PermissionsRegistry.GetPermission(uiP.PermissionName);

            if (pi is UIPermissionInfo)
            {
                var uipi = (UIPermissionInfo)pi;

                if (uipi.ConfigView != null)
                {
                    // Creates the registered config view type through the WorkItem, fills the
                    // customise panel with it in place of the old content, and loads the focused
                    // permission's inner object into it.
                    var customisingView = (IPermissionConfigView)WorkItem.SmartParts.AddNew(uipi.ConfigView);
                    ((Control)customisingView).Dock = DockStyle.Fill;
                    customisePanelControl.Controls.Clear();
                    customisePanelControl.Controls.Add((Control)customisingView);
                    customisingView.LoadData(uiP.Inner);
                }
                else
                {
                    customisePanelControl.Controls.Clear();
                }
            }
        }

        private void addPermissionsButton_Click(object sender, EventArgs e)
        {
            // Opens a fresh instance of this view, seeded with the full candidate pool and
            // switched to multi-select, so the user picks from every possible permission.
            var pv = _presenter.WorkItem.SmartParts.AddNew<PermissionListView>();

            pv.OnUpdateData(_allPermissions);
            pv.SetSelectMultipleMode();

            var ws = _presenter.WorkItem.Workspaces["ModalWindows"];
            ws.Show(pv, new WindowSmartPartInfo
            {
                Title = "Select Permissions...",
                Modal = true,
                Width = Width,
                Height = Height
            });

            // Null means the dialog was cancelled; otherwise each picked entry is appended as
            // returned.
            if (pv.SelectedPermissions != null)
            {
                foreach (var pp in pv.SelectedPermissions)
                {
                    _permissions.Add(pp);
                }
            }
        }

        private void selectedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void removePermissionsButton_Click(object sender, EventArgs e)
        {
            // ToList takes a snapshot of the selected records first, since removing from the bound
            // list changes the tree's nodes during the loop.
            foreach (var up in (from TreeListNode tn in permissionsTreeList.Selection select (UIBDPrincipalPermission)permissionsTreeList.GetDataRecordByNode(tn)).ToList())
            {
                _permissions.Remove(up);
            }
        }

        private void selectButton_Click(object sender, EventArgs e)
        {
            if (_permissions == null)
            {
                _selectedPermissions = new List<UIBDPrincipalPermission>();
            }
            else
            {
                var selectedUipp = (from TreeListNode tn in permissionsTreeList.Selection select (UIBDPrincipalPermission)permissionsTreeList.GetDataRecordByNode(tn)).ToList();

                // A row is kept only if the presenter finds a UIPermissionInfo for its name; each
                // kept row is rebuilt from Inner.Copy() and that info.
                _selectedPermissions = (from pp in selectedUipp where _presenter.GetPermissionInfo(pp.PermissionName) != null select new UIBDPrincipalPermission((BDPrincipalPermission)pp.Inner.Copy(), _presenter.GetPermissionInfo(pp.PermissionName))).ToList();
            }

            // The presenter closes the view; the caller in addPermissionsButton_Click then reads
            // SelectedPermissions.
            _presenter.OnCloseView();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Null tells the caller to add nothing.
            _selectedPermissions = null;
            _presenter.OnCloseView();
        }

        #endregion
    }
}
