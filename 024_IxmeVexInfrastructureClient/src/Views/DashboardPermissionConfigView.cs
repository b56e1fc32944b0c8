/*
 * Edits a DashboardPermission in place. LoadData binds the "Access All Widgets" check box to the
 * permission's AllWidgets and fills the checked list with every widget from the dashboard
 * registry, checked when its id is already in the permission's Widgets. Each check or uncheck adds
 * or removes that widget id directly on the permission, so Commit has nothing left to apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Interface.Security;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Security;

namespace IxmeVex.Infrastructure.Client.Views
{
    [SmartPart]
    public partial class DashboardPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        #region Dependency Injection

        /// <summary>
        /// Injected registry; it must be set before LoadData, which reads its widget list.
        /// </summary>
        [ServiceDependency]
        public IDashboardRegistry Registry { get; set; }

        #endregion

        #region Private
        private DashboardPermission _permission;

        #endregion

        #region Constructor
        public DashboardPermissionConfigView()
        {
            InitializeComponent();
        }

        #endregion

        #region Interface Handler
        public void LoadData(BDPrincipalPermission permission)
        {
            // The cast throws InvalidCastException for any permission that is not a
            // DashboardPermission.
            _permission = (DashboardPermission)permission;

            permissionBindingSource.DataSource = _permission;

            // Each registry widget becomes an item whose Allowed reflects the stored permission.
            // For example, with Widgets holding only "A", widget "A" starts checked and "B" starts
            // unchecked.
            var permissionItems = Registry.FindWidgets().Select(rp => new WidgetPermissionItem(rp.Id, rp.DisplayName)
            {
                Allowed = _permission.Widgets.Contains(rp.Id)

            });

            foreach (var item in permissionItems)
            {
                widgetsCheckedListBox.Items.Add(item, item.Allowed ? CheckState.Checked : CheckState.Unchecked);
            }
        }

        public void Commit()
        {
        }
        #endregion

        #region Helper Class

        /// <summary>
        /// List entry that pairs a widget id with its display name; ToString returns the name,
        /// which the list shows. Allowed carries only the initial check state, and the handler
        /// below does not update it.
        /// </summary>
        class WidgetPermissionItem
        {
            public WidgetPermissionItem(string widgetId, string displayName)
            {
                WidgetID = widgetId;
                DisplayName = displayName;
            }

            public string WidgetID { get; private set; }
            public string DisplayName { get; private set; }

            private bool _allowed;

            public bool Allowed
            {
                get { return _allowed; }
                set
                {
                    _allowed = value;
                }
            }

            public override string ToString()
            {
                return DisplayName;
            }
        }

        #endregion

        #region Event Handlers
        private void allowedReportsCheckedListBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // The list stores each entry as the Value of a ListBoxItem, so it is unwrapped here.
            // e.Index refers to the list's own order, which is sorted ascending.
            var item = (WidgetPermissionItem)(((DevExpress.XtraEditors.Controls.ListBoxItem)(widgetsCheckedListBox.Items[e.Index])).Value);

            if (e.State == CheckState.Checked)
            {
                _permission.Widgets.Add(item.WidgetID);
            }
            else
            {
                _permission.Widgets.Remove(item.WidgetID);
            }
        }
        #endregion

    }
}
