/*
 * Lists the users the profile service reports as logged in, in a read-only grid with a Refresh
 * button on top. The list loads when the control loads and again on each Refresh, each time
 * replacing the whole data source.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.Management.Client.Views
{
    /// <summary>
    /// The current users: who is logged on to the application server, since when, and what each
    /// last did; Refresh asks the server again.
    /// </summary>
    [SmartPart]
    public class UserListView : BaseView
    {
        private readonly BindingSource userBindingSource = new BindingSource();

        public UserListView()
        {
            var view = new GridView();
            var grid = new GridControl { Dock = DockStyle.Fill, MainView = view, DataSource = userBindingSource };
            // Columns bind by property name, so each must match a property of the items
            // FindLoggedInUsers returns.
            foreach (string field in new[] { "UserName", "FullName", "LoggedOnAt", "LastActivity", "LastActivityOn", "IsSystemAdmin" })
            {
                view.Columns.AddVisible(field);
            }
            view.OptionsBehavior.Editable = false;
            var refreshButton = new SimpleButton { Text = "Refresh", Dock = DockStyle.Top };
            refreshButton.Click += (s, e) => LoadUsers();
            // The grid is added before the top-docked button, so docking places the button first
            // and the grid fills what is left.
            Controls.AddRange(new Control[] { grid, refreshButton });
        }

        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The service is injected only at run time, so the designer skips the load.
            if (!DesignMode)
                LoadUsers();
        }

        private void LoadUsers()
        {
            // Replacing the data source rebinds the grid to the fresh result.
            userBindingSource.DataSource = ProfileService.FindLoggedInUsers();
        }
    }
}
