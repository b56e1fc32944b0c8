/*
 * Shows lodgements in a paged grid grouped by status and passes ribbon commands to the presenter.
 * The Presenter setter links the presenter to this view and creates the search bar. OnLoad then
 * readies the presenter, adds the ribbon page, restores the saved grid layout and runs the first
 * search. Each search stores its criteria and page info and calls ReloadData, and the loaded page
 * comes back through ILodgementListView.OnUpdateData into the binding source. Each change of
 * current row recomputes which action buttons are visible from permissions and the lodgement's
 * state and type. OnLoad and OnSaveSettings both read config, which OnApplySettings sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class LodgementListView
        : SmartClient.Infrastructure.Library.Views.ItemListView, ILodgementListView
    {
        public LodgementListView()
        {
            InitializeComponent();

            // Hands the designer-built grid view to the base list view; this has to follow
            // InitializeComponent, because before that call lodgementGridView is still null.
            ItemXtraGridView = lodgementGridView;
        }

        /// <summary>
        /// [CreateNew] makes ObjectBuilder build a fresh presenter and inject it here, so this
        /// setter is the only place _presenter is set.
        /// </summary>
        [CreateNew]
        public LodgementListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The back-link is set before the search bar is created, so the presenter already
                // knows its view; the bar comes from the presenter's WorkItem and is kept both in
                // _searchBar and in the base SearchBar.
                _presenter.View = this;
                SearchBar = _searchBar = _presenter.WorkItem.SmartParts.AddNew<LodgementSearchBarView>();
            }
        }

        protected override void OnApplySettings()
        {
            config = GetViewConfig<LodgementListViewConfig>();

            // With no stored settings an empty config is used, so later code can read
            // config.ManageViewLayout, which is then null, and OnSaveSettings can write into it.
            if (config == null)
                config = new LodgementListViewConfig
                {
                };
        }

        protected override void OnSaveSettings()
        {
            var viewMemoryStream = new MemoryStream();
            // The whole current grid layout is serialized and stored as a byte array in config
            // before the config is saved.
            lodgementGridView.SaveLayoutToStream(viewMemoryStream);
            config.ManageViewLayout = viewMemoryStream.ToArray();

            SaveViewConfig(config);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Everything here goes through _presenter, which only the Presenter setter assigns, so
            // this block is skipped in the designer.
            if (!DesignMode)
            {
                _presenter.OnViewReady();

                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(lodgementRibbonPage);

                // The Create button is checked only once at load, unlike the other action buttons,
                // which are re-evaluated on every change of current row.
                var lodgePermission = new LodgementPermission {CanCreate = true};
                createBarButtonItem.Visibility = lodgePermission.IsGranted()
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                // The designer's layout is captured first, so a saved layout that fails to restore
                // can be replaced by the default.
                var defaultLayoutStream = new MemoryStream();
                try
                {
                    lodgementGridView.SaveLayoutToStream(defaultLayoutStream);
                    if (config.ManageViewLayout != null)
                        lodgementGridView.RestoreLayoutFromStream(new MemoryStream(config.ManageViewLayout));
                }
                catch
                {
                    // Writing left the stream at its end; rewinding lets the default layout be
                    // read back from the start.
                    defaultLayoutStream.Position = 0;
                    lodgementGridView.RestoreLayoutFromStream(defaultLayoutStream);
                }

                // Clicking an attachment link forwards its Uri to the presenter.
                attachmentItemHyperLinkEdit.OpenAttachment += (s, c) => _presenter.OpenAttachment(c.Uri);

                // The first search flows through OnPerformSearch into ReloadData, which fills the
                // grid.
                SearchBar.PerformSearch();
            }
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // Criteria and paging are kept so the Reload button and the post-action reloads repeat
            // the same query.
            _criteria = (LodgementSearchCriteria) e.SearchCriteria;
            _pageInfo = e.PageInfo;

            ReloadData();
        }

        private void ReloadData()
        {
            // The continuation only reports a fault. A successful load reaches the grid through
            // OnUpdateData. It runs on the synchronization context current when ReloadData is
            // called, so the message box opens on the UI thread when a UI handler triggered the
            // reload.
            _presenter.LoadData(_criteria, _pageInfo)
                .ContinueWith(t =>
                {
                    if (t.Exception == null)
                        return;

                    _presenter.MessageBoxService.Show(
                        t.Exception.InnerExceptions.FirstOrDefault()?.Message,
                        "Lodgement List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }, SynchronizationContext.Current != null
                    ? TaskScheduler.FromCurrentSynchronizationContext()
                    : TaskScheduler.Current);
        }

        #region ILodgementListView Members

        /// <summary>
        /// Lets the presenter ask for a reload using the criteria last stored by a search.
        /// </summary>
        void ILodgementListView.ReloadData()
        {
            ReloadData();
        }
        #endregion
        #region Protected Members

        protected override void OnItemOpen(SelectEventArgs e)
        {
            // Opening with nothing selected does nothing; otherwise the presenter's Modify runs
            // before the base handling.
            if (e.SelectedItem == null)
                return;
            _presenter.Modify((UILodgement)e.SelectedItem);
            base.OnItemOpen(e);
        }

        #endregion

        void ILodgementListView.OnUpdateData(IPagedList<UILodgement> lodgements)
        {
            itemBindingSource.DataSource = lodgements;
            // Paging is rebuilt from the returned list rather than from the request, e.g.
            // PageIndex 2, PageSize 50, Count 50 and TotalCount 180 show the service's actual
            // page.
            _pageInfo = new PageInfo(lodgements.PageIndex, lodgements.PageSize);
            SetPageInfo(_pageInfo, lodgements.Count, lodgements.TotalCount);
        }

        /// <summary>
        /// Journal lookups are not used by this view.
        /// </summary>
        void ILodgementListView.OnUpdateLookUp(IList<FormattedJournal> journals)
        {
        }

        private void refreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReloadData();
        }

        private async void modifyButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The button stays disabled while the presenter works, so a second click cannot
                // start a parallel call; finally enables it again even when the call throws.
                modifyButtonItem.Enabled = false;
                // The `as` cast gives null when the focused row is not a lodgement, and that null
                // is passed on to the presenter as it is.
                var lodgement = lodgementGridView.GetFocusedRow() as UILodgement;
                await _presenter.Modify(lodgement);
            }
            finally
            {
                modifyButtonItem.Enabled = true;
            }
        }

        private async void postBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                postBarButtonItem.Enabled = false;
                var lodgement = lodgementGridView.GetFocusedRow() as UILodgement;
                await _presenter.Process(lodgement);
                // The reload runs only after Process completes without throwing, so the grid then
                // shows the lodgement's new state.
                ReloadData();
            }
            finally
            {
                postBarButtonItem.Enabled = true;
            }
        }

        private void advancedBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var lodgement = lodgementGridView.GetFocusedRow() as UILodgement;
            _presenter.AdvancedProcess(lodgement);
        }

        private async void relodgeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                relodgeBarButtonItem.Enabled = false;
                var lodgement = lodgementGridView.GetFocusedRow() as UILodgement;
                await _presenter.ReLodge(lodgement);
                ReloadData();
            }
            finally
            {
                relodgeBarButtonItem.Enabled = true;
            }
        }

        private async void lodgeBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                lodgeBarButton.Enabled = false;
                var lodgement = lodgementGridView.GetFocusedRow() as UILodgement;
                await _presenter.Lodge(lodgement);
                ReloadData();
            }
            finally
            {
                lodgeBarButton.Enabled = true;
            }
        }

        private async void deleteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                deleteBarButtonItem.Enabled = false;
                var lodgement = lodgementGridView.GetFocusedRow() as UILodgement;
                // Returning here still runs the finally block, so the button is enabled again
                // after the user declines.
                if (DialogResult.Yes !=
                    _presenter.ShowMessageDialog("Are you sure you want to delete the selected lodgement", "Lodgement",
                        MessageBoxButtons.YesNo))
                    return;

                await _presenter.Delete(lodgement);
                ReloadData();
            }
            finally
            {
                deleteBarButtonItem.Enabled = true;
            }
        }

        private void createBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreateLodgement();
        }

        private void itemBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var lodgePermission = new LodgementPermission {CanLodge = true};
            var modifyPermission = new LodgementPermission {CanModifyAll = true};
            var officePostPermission = new PostingPermission("P:Accounting.OfficePosting");
            var trustPostPermission = new PostingPermission("P:Accounting.TrustPosting");

            // All state-dependent buttons are hidden first, so when the current item is not a
            // lodgement (for example an empty list) none of them stay visible.
            modifyButtonItem.Visibility = deleteBarButtonItem.Visibility =
                relodgeBarButtonItem.Visibility = postBarButtonItem.Visibility = lodgeBarButton.Visibility =
                    BarItemVisibility.Never;

            if (!(itemBindingSource.Current is UILodgement lodgement))
                return;

            // Lodge needs the CanLodge permission, a Received or NotApproved state and the
            // lodgement's own CanLodge check.
            lodgeBarButton.Visibility = lodgePermission.IsGranted() &&
                                        (lodgement.State == (short)LodgementState.Received ||
                                         lodgement.State == (short)LodgementState.NotApproved) && lodgement.CanLodge()
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;

            // Re-Lodge uses the same permission and CanLodge check, but only in the ReLodge state.
            relodgeBarButtonItem.Visibility = lodgePermission.IsGranted() &&
                                              lodgement.State == (short)LodgementState.ReLodge && lodgement.CanLodge()
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;

            // && binds tighter than ||, so this reads (Deposit or MoneyIn with office posting) or
            // (Trust or InTransfer with trust posting), and all of it also requires the Lodged
            // state; for example a Lodged Trust lodgement seen by a user who has only office
            // posting keeps the button hidden.
            postBarButtonItem.Visibility =
                ((lodgement.Type == (short)LodgementType.Deposit || lodgement.Type == (short)LodgementType.MoneyIn) &&
                 officePostPermission.IsGranted() ||
                 new[] {LodgementType.Trust, LodgementType.InTransfer}.Contains((LodgementType)lodgement.Type) &&
                 trustPostPermission.IsGranted()) && lodgement.State == (short)LodgementState.Lodged
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

            // Modify and Delete depend only on the state: they show for every state except
            // Processed, with no permission check.
            modifyButtonItem.Visibility = deleteBarButtonItem.Visibility =
                lodgement.State != (short)LodgementState.Processed ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void lodgementGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Only rows with a non-empty StorageID get the attachment link editor; other rows get
            // no custom editor for that cell.
            if (e.Column == colStorageID)
            {
                // Get current row handle.
                if (lodgementGridView.GetRow(e.RowHandle) is UILodgement lodgement && !String.IsNullOrEmpty(lodgement.StorageID))
                {
                    e.RepositoryItem = attachmentItemHyperLinkEdit;
                }
                else
                {
                    e.RepositoryItem = null;
                }
            }
        }

        private void LodgementGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Editors open only in the attachment column, so its link can be clicked while every
            // other cell stays read-only.
            e.Cancel = lodgementGridView.FocusedColumn != colStorageID;
        }
    }
}
