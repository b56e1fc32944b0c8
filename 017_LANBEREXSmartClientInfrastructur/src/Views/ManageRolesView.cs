/*
 * Lists roles in a grid bound through a BindingSource and pushes the focused role's permissions
 * into an embedded PermissionListView. The object builder injects both presenters through the
 * CreateNew setters, and the roles presenter gets this view back. All loading, saving, deleting
 * and closing go through that presenter. On load, the full set of possible permissions reaches the
 * permission list first; then the presenter loads the roles and calls OnUpdateData, which rebinds
 * the grid and refreshes the permission pane.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// The role manager: the roles (name, description) on the left, the focused role's permissions on the
    /// right; Save commits every change, Delete removes the focused role, Close asks before dropping changes.
    /// </summary>
    [SmartPart]
    public class ManageRolesView : BaseView, IManageRolesView
    {
        private ManageRolesViewPresenter _presenter;
        private readonly GridControl rolesGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView rolesGridView = new GridView();
        private readonly BindingSource rolesBindingSource = new BindingSource();
        private readonly PermissionListView permissionListView;
        private readonly SimpleButton saveButton = new SimpleButton { Text = "Save", Dock = DockStyle.Right };
        private readonly SimpleButton deleteButton = new SimpleButton { Text = "Delete", Dock = DockStyle.Left };
        private readonly SimpleButton closeButton = new SimpleButton { Text = "Close", Dock = DockStyle.Right };

        public ManageRolesView()
        {
            // Fixed width and docked right; the grid docked Fill takes whatever space remains.
            permissionListView = new PermissionListView { Dock = DockStyle.Right, Width = 360 };
            rolesGridControl.MainView = rolesGridView;
            rolesGridControl.DataSource = rolesBindingSource;
            rolesGridView.Columns.AddVisible("RoleName", "Role");
            rolesGridView.Columns.AddVisible("Description");
            // Each move of the focused row shows that row's permissions; rows that are not a
            // UIRole are ignored by ShowFocusedRolePermissions.
            rolesGridView.FocusedRowChanged += (s, e) => ShowFocusedRolePermissions();
            // These handlers read _presenter when clicked, which the Presenter setter assigns
            // after construction, so they work only once injection has happened.
            saveButton.Click += (s, e) => _presenter.Commit();
            deleteButton.Click += (s, e) => DeleteFocusedRole();
            closeButton.Click += (s, e) => _presenter.OnCloseView();
            PanelControl buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 26 };
            buttons.Controls.AddRange(new Control[] { saveButton, closeButton, deleteButton });
            // Docking is laid out from the last control in the collection backwards: the button
            // panel takes the bottom, the permission list the right, and the grid fills the rest.
            // Reordering this array changes the layout.
            Controls.AddRange(new Control[] { rolesGridControl, permissionListView, buttons });
        }

        [CreateNew]
        public ManageRolesViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its view so it can call OnUpdateData back.
                _presenter.View = this;
            }
        }

        [CreateNew]
        public PermissionListViewPresenter PermissionListPresenter
        {
            set { permissionListView.Presenter = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Possible permissions are set before LoadData, so they are in the permission pane
            // before the first role's permissions arrive.
            permissionListView.OnUpdatePossiblePermissions(_presenter.FindAllPermissions());
            _presenter.LoadData();
        }

        public void OnUpdateData(IList<UIRole> roles)
        {
            rolesBindingSource.DataSource = roles;
            // Refreshes the permission pane for whatever row is focused after rebinding, whether
            // or not the grid raised FocusedRowChanged.
            ShowFocusedRolePermissions();
        }

        private void ShowFocusedRolePermissions()
        {
            UIRole role = rolesGridView.GetFocusedRow() as UIRole;
            if (role != null)
            {
                permissionListView.OnUpdateData(role.Permissions);
            }
        }

        private void DeleteFocusedRole()
        {
            UIRole role = rolesGridView.GetFocusedRow() as UIRole;
            // A role whose RoleID is 0 is never passed to DeleteRole; after a deletion, ReloadData
            // refreshes the list.
            if (role != null && role.RoleID != 0)
            {
                _presenter.DeleteRole(role);
                _presenter.ReloadData();
            }
        }
    }
}
