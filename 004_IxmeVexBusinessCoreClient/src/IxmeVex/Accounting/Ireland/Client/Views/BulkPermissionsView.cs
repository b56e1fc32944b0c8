/*
 * Lets the user pick entities by running a report, choose users and groups to allow or deny, and
 * apply those permissions in bulk through the presenter. The presenter is injected through the
 * Presenter setter and owns the Entities and Users lists. The view rebinds its two grids to those
 * lists after each button click. Select Entities retrieves entities on a worker thread while a
 * modal progress window is open. Apply Permissions is enabled only when both lists are non-empty.
 * The ribbon group is added to an extension site when the page activates and removed when it
 * deactivates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Ui.Util;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Accounting.Ireland.Client.Views.BulkPermissions;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using ContextMenuEventArgs = LANBEREX.SmartClient.Infrastructure.Interface.ContextMenuEventArgs;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    ///     View class for bulk permissions object.
    ///     Uses grid control and user maintenance control.
    /// </summary>
    [SmartPart]
    public partial class BulkPermissionsView : ItemListView, IBulkPermissionsView, IRibbonTabPageView
    {
        /// <summary>
        /// Passed to SelectUsersAndGroups by the Allow Users and Deny Users buttons.
        /// </summary>
        public const string ALLOW = "Allow";
        public const string DENY = "Deny";
        private string Context = string.Empty;
        /// <summary>
        /// Dereferenced without a null check by OnLoad and every click handler, so the Presenter
        /// setter must run before any of them.
        /// </summary>
        private BulkPermissionsViewPresenter _presenter;

        /// <summary>
        ///     Default constructor
        /// </summary>
        public BulkPermissionsView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the grid view does not exist before it;
            // from here the base ItemListView works on the entities grid.
            ItemXtraGridView = bulkPermissionsEntitiesGridView;
            ItemXtraGridView.OptionsNavigation.UseTabKey = true;
            ResultSummaryVisible = false;
        }

        #region events

        protected override void OnLoad(EventArgs e)
        {
            // Makes a repeated load a no-op, so OnViewReady is not called twice and the ribbon
            // page is not added twice.
            if (HasLoaded)
            {
                return;
            }
            base.OnLoad(e);

            _presenter.OnViewReady();
            ResultSummaryVisible = false;
            //itemBindingSource just needs to be set to something in the Designer.
            //It is actually set to the entity list in the presenter.  It is
            //displayed in the grid                
            itemBindingSource.DataSource = _presenter.Entities;
            // The whole page goes into ContextualMainMenu only when there is no
            // ContextualRibbonTabPage site; otherwise nothing is added here and OnPageActivate
            // adds just the group.
            if (!WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(bulkPermissionsRibbonPage);
            }
        }

        public void OnPageLoad()
        {
        }

        #endregion

        #region properties

        /// <summary>
        ///     Mutator that sets the local reference to the presenter.
        /// </summary>
        [CreateNew]
        public BulkPermissionsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The back-reference lets the presenter call this view.
                _presenter.View = this;
            }
        }


        public BarCheckItem TabBarItem
        {
            // This view supplies no tab bar item.
            get { return null; }
        }

        #endregion

        public void OnPageActivate()
        {
            // Picks the same site as OnPageDeactivate does, so each Add is matched by a Remove on
            // the same site.
            if (WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(bulkPermissionsRibbonPageGroup);
            }
            else
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(bulkPermissionsRibbonPageGroup);
            }
        }

        public void OnPageDeactivate()
        {
            if (WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(bulkPermissionsRibbonPageGroup);
            }
            else
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(bulkPermissionsRibbonPageGroup);
            }
        }

        #region UI Event Handlers

        /// <summary>
        ///     Runs the selected report.
        /// </summary>
        private void runReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<IReportRow> rows = _presenter.RunReport();
            setRows(rows);                        
            itemBindingSource.DataSource = _presenter.Entities;
            // For example, with 3 entities and no users chosen yet, the button stays disabled.
            applyPermissionsButton.Enabled = ShowApplyPermissions();
        }

        private void allowUsersButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Replaces the whole users list with the presenter's selection for Allow. RefreshData
            // then redraws the grid.
            usersBindingSource.DataSource = _presenter.SelectUsersAndGroups(ALLOW);
            bulkPermissionsUsersGridView.RefreshData();
            applyPermissionsButton.Enabled = ShowApplyPermissions();
        }
        private void denyUsersButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            usersBindingSource.DataSource = _presenter.SelectUsersAndGroups(DENY);
            bulkPermissionsUsersGridView.RefreshData();
            applyPermissionsButton.Enabled = ShowApplyPermissions();
        }

        private void applyPermissionsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // No local checks are made here; this relies on the button being enabled only when
            // entities and users are both present.
            _presenter.ApplyBulkPermissions();
        }

        /// <summary>
        ///     Handles the Delete key pressed event in the grid control.
        /// </summary>
        private void BulkPermissionsEntitiesGridControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Delete removes the focused row from the focused view and its bound list; other keys
            // are ignored.
            var bulkPermissionsGridView = (GridView)((GridControl)sender).FocusedView;
            if (e.KeyCode == Keys.Delete)
            {
                bulkPermissionsGridView.DeleteRow(bulkPermissionsGridView.FocusedRowHandle);
            }
        }

        private void BulkPermissionsUsersGridControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            var userGridView = (GridView)((GridControl)sender).FocusedView;
            if (e.KeyCode == Keys.Delete)
            {
                userGridView.DeleteRow(userGridView.FocusedRowHandle);
            }
        }

        private void bulkPermissionsGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            var view = sender as GridView;
            SecurityTemplate bulkPermissions = getSelectedBulkPermissions();
            // Builds a fresh menu each time, tied to the ribbon's bar manager, with the focused
            // row as its context.
            var args = new ContextMenuEventArgs(new PopupMenu(contextualRibbonControl.Manager), view.GetRow(view.FocusedRowHandle));

            args.PopupMenu.ItemLinks.Clear();

            // Do not show the mouse right click menu unless there is something for it to show
            if (bulkPermissions != null && args.PopupMenu != null && args.PopupMenu.ItemLinks.Count > 0)
            {
                Point point = Cursor.Position;
                args.PopupMenu.ShowPopup(point);
            }
        }

        private void viewBulkPermissionsSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
        }


        /// <summary>
        ///     Returns the first selected BulkPermission or null if there isn't one
        /// </summary>
        /// <returns>The first selected BulkPermission or null if there isn't one</returns>
        private SecurityTemplate getSelectedBulkPermissions()
        {
            // Zero or several selected rows both give null.
            if (bulkPermissionsEntitiesGridView.SelectedRowsCount != 1)
            {
                return null;
            }
            // With one selected row, the as-cast returns null if that row is not a
            // SecurityTemplate.
            return bulkPermissionsEntitiesGridView.GetSelectedRows().
                   Select(handle => bulkPermissionsEntitiesGridView.GetRow(handle) as SecurityTemplate).
                   FirstOrDefault();
        }   

        private void setRows(List<IReportRow> value)
        {
            var progressWindow = new ProgressWindow();
            progressWindow.Text = string.Format("Retrieving " + DomainManager.Instance.CasePlural, new object[0]);
            var onlyIds = new List<string>();
            // The worker gets one object array holding the progress window, the report rows and an
            // empty id list, in that order.
            var worker = new Thread(new ParameterizedThreadStart(_presenter.AsyncRetrieveEntities));
            worker.Start(new object[] { progressWindow, value, onlyIds });
            progressWindow.StartPosition = FormStartPosition.CenterScreen;
            // Start runs before the window is shown, so the worker may begin before the dialog
            // appears. ShowDialog blocks this UI thread and makes the view the window's owner.
            progressWindow.ShowDialog(this);
        }

        private bool ShowApplyPermissions()
        {
            // A null list makes its Count comparison false. For example, Entities.Count 2 with
            // Users null gives false.
            return _presenter.Entities?.Count > 0 && _presenter.Users?.Count > 0;
        }

        #endregion

        #region Services

        /// <summary>
        /// Filled by the CompositeUI container through the ServiceDependency attribute.
        /// </summary>
        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        #endregion
    }
}
