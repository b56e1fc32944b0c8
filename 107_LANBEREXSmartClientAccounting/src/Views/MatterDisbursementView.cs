/*
 * Shows one matter's disbursements in a DevExpress grid and passes user actions to a presenter
 * that is injected through the Presenter setter. That setter links the presenter back to this view
 * and installs a DisbursementSearchBar, which every later cast of SearchBar depends on. Searches
 * run from OnPerformSearch, Find or the first page activation through the presenter's LoadData,
 * which calls back into UpdateView to fill the binding source. A change of current row recomputes
 * which ribbon buttons are enabled, and ApplyPermissions then hides buttons the user lacks
 * permission for. A quick-list mode swaps in a simpler selector grid, and the layouts of both
 * grids are saved to and restored from a view config.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraNavBar;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;

using DevExpress.XtraBars;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Interface;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.SmartClient.BusinessCore;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using LANBEREX.Accounting.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// View for MatterDisbursement
    /// </summary>
    [SmartPart]
    public class MatterDisbursementView : ItemListView, IMatterDisbursementView, IRibbonTabPageView
    {
        #region Fields
        /// <summary>
        /// Paging of the last loaded or requested page. It stays null until UpdateView or Find sets
        /// it, and the first search in OnPageActivate reuses it as it stands.
        /// </summary>
        PageInfo currentPage;
        /// <summary>
        /// Stays null until OnApplySettings runs, and OnLoad and OnSaveSettings dereference it, so
        /// settings must be applied before either of them.
        /// </summary>
        private MatterDisbursementViewConfig config = null;
        /// <summary>
        /// Changed only by OnViewModeChanged. QuickListSelectable mode skips ribbon integration and
        /// the automatic first search.
        /// </summary>
        private ListViewModes _viewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.Default;
        /// <summary>
        /// Set after the first OnPageActivate search so that later activations do not reload the
        /// list.
        /// </summary>
        private bool hasBeenActivated = false;

        /// <summary>
        /// holds a reference to the presenter
        /// </summary>
        private MatterDisbursementViewPresenter _presenter;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MatterDisbursementView"/> class.
        /// </summary>
        public MatterDisbursementView()
        {
            // The designer-built controls must exist before the base grid reference below is
            // assigned.
            this.InitializeComponent();
            // The base list view works through ItemXtraGridView, and OnViewModeChanged repoints it
            // when the selector grid is swapped in.
            this.ItemXtraGridView = disbursementsGridView;

            // Replaces the designer caption with one built from the resource text.
            clientTrustPaymentBarButtonItem.Caption = string.Format("Record From {0}", SelbeRa.Accounting.Resources.UIResources.TrustAccount);
        }
        #endregion

        #region Presenter
        /// <summary>
        /// Composite UI's ObjectBuilder supplies a new presenter through this write-only setter
        /// when the view is built.
        /// </summary>
        [CreateNew]
        public MatterDisbursementViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;

                // The search bar is created inside the presenter's WorkItem and becomes the base
                // SearchBar; every (DisbursementSearchBar)SearchBar cast in this class relies on
                // this assignment.
                DisbursementSearchBar deliverableSearchBar = this._presenter.WorkItem.SmartParts.AddNew<DisbursementSearchBar>();
                base.SearchBar = deliverableSearchBar;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Draws a warning icon only in Description cells whose matter carries a notification named
        /// "MatterApproachingDisbursementEstimate". For every other cell Handled stays false, so
        /// the grid draws it normally.
        /// </summary>
        private void disbursementsGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            e.Handled = false;
            if (e.Column == this.colDescription)
            {
                var disbursement = this.disbursementsGridView.GetRow(e.RowHandle) as FormattedDisbursement;
                if (disbursement == null)
                    return;

                // The null matter and empty notification list checks run before the Any scan
                // below, so rows with no matter draw normally.
                if(disbursement.Matter == null || disbursement.Matter.MatterNotifications.Count == 0)
                    return;

                if (!disbursement.Matter.MatterNotifications.Any(n => n.NotificationName == "MatterApproachingDisbursementEstimate"))
                    return;

                DrawWarningIcon(e, IconResources.Warning_16);
            }
        }

        /// <summary>
        /// Draws a 16x16 icon at the cell's top-left, moved 2 pixels right and 3 down, and draws
        /// the text in the bounds shrunk by 20 pixels on each side. For a cell at x=100 that is 150
        /// wide, the icon starts at x=102 and the text spans x=120 to 230. Setting Handled stops
        /// the grid from drawing the cell again over the icon.
        /// </summary>
        private static void DrawWarningIcon(DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e, Bitmap icon)
        {
            Rectangle rect = e.Bounds;
            Rectangle imageRect = new Rectangle(e.Bounds.Location, new Size(16, 16));
            imageRect.Offset(2, 3);
            e.Graphics.DrawImage(icon, imageRect);
            rect.Inflate(-20, 0);
            e.Appearance.DrawString(e.Cache, e.DisplayText, rect);
            e.Handled = true;
        }
        /// <summary>
        /// Builds a tooltip for the grid cell under the mouse, only when no other handler has
        /// supplied one. By default the tooltip repeats the cell's display text. Over a flagged
        /// Description cell it is replaced by the estimate notification messages under the title
        /// "Notifications".
        /// </summary>
        private void warningToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null && e.SelectedControl == disbursementsGridControl)
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = disbursementsGridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);

                // Points over headers, the footer or empty space produce no tooltip.
                if (!info.InRowCell)
                    return;

                string text = view.GetRowCellDisplayText(info.RowHandle, info.Column);
                // The key joins the row handle and the column, so each cell counts as a separate
                // tooltip object. For example, row 3 in the Description column gives a key
                // starting "3 - ".
                string objectid = info.RowHandle.ToString() + " - " + info.Column.ToString();
                e.Info = new ToolTipControlInfo(objectid, text);

                // The generic text tooltip is already set at this point, so an early return below
                // still leaves the cell text as the tooltip.
                var disbursement = this.disbursementsGridView.GetRow(info.RowHandle) as FormattedDisbursement;
                if (disbursement == null)
                    return;

                if (info.Column == this.colDescription)
                {
                    if (disbursement.Matter == null || disbursement.Matter.MatterNotifications.Count == 0)
                        return;

                    if (!disbursement.Matter.MatterNotifications.Any(n => n.NotificationName == "MatterApproachingDisbursementEstimate"))
                        return;

                    string notificationText = string.Empty;

                    // Distinct removes repeated notification objects as their own equality defines
                    // them. Each message is followed by a newline, so two messages give two lines.
                    foreach (var message in disbursement.Matter.MatterNotifications.Where(n => n.NotificationName == "MatterApproachingDisbursementEstimate").Distinct())
                    {
                        notificationText += message.Message + Environment.NewLine;
                    }

                    e.Info = new ToolTipControlInfo(objectid, notificationText, "Notifications", ToolTipIconType.Question);
                }
            }
        }

        #endregion

        #region OnLoad
        /// <summary>
        /// Runs once the control loads. It tells the presenter the view is ready, wires attachment
        /// opening, adds the ribbon page, disables the row actions, restores the saved grid layout
        /// and finally applies permissions.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Designer hosting has no presenter or WorkItem, so everything after this point is
            // skipped.
            if (this.DesignMode)
                return;

            this._presenter.OnViewReady();

            // Clicking an attachment link in the grid hands its URI to the presenter.
            attachmentItemHyperLinkEdit.OpenAttachment += (s, o) =>
            {
                _presenter.OpenAttachment(o.Uri);
            };

            // Quick-list selection mode keeps this view's ribbon page out of the contextual main
            // menu.
            if (_viewMode != LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.QuickListSelectable)
            {
                this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(disbursementRibbonPage);
            }

            // Every row action starts disabled. disbursementBindingSource_CurrentChanged enables
            // them once a current row exists.
            cancelDisbursementBarButtonItem.Enabled = editDisbursementBarButtonItem.Enabled = applyCreditBarButtonItem.Enabled = payDisbursementBarButtonItem.Enabled = receiveReceiptBarButton.Enabled = writeOffBarButtonItem.Enabled = directPaymentBarButton.Enabled = splitDisbursementBarButton.Enabled = false;

            // A layout is restored only when the main layout has been saved. Selector mode
            // restores the selector grid's layout instead, and any exception while reading a
            // stored layout is swallowed, so the designer layout stays in use.
            if (this.config.DisbursementViewLayout != null)
            {
                try
                {
                    if(this._viewMode == LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.QuickListSelectable)
                        this.disbursementsGridControl.MainView.RestoreLayoutFromStream(new System.IO.MemoryStream(this.config.DisbursementSelectorViewLayout));
                    else
                        this.disbursementsGridControl.MainView.RestoreLayoutFromStream(new System.IO.MemoryStream(this.config.DisbursementViewLayout));
                }
                catch { }
            }
            // Runs last so that permission hiding applies on top of the defaults set above.
            this.ApplyPermissions();
        }
        #endregion

        #region IMatterDisbursementView Members

        /// <summary>
        /// The binding source takes the list even when it is null, which empties the grid. Pager
        /// details are updated only for a real list. For example, PageIndex 2, PageSize 200, Count
        /// 37 and TotalCount 437 are passed on to the base pager.
        /// </summary>
        void IMatterDisbursementView.UpdateView(IPagedList<FormattedDisbursement> disbursements)
        {
            this.disbursementBindingSource.DataSource = disbursements;
            if (disbursements != null)
            {
                this.currentPage = new PageInfo(disbursements.PageIndex, disbursements.PageSize);
                base.SetPageInfo(this.currentPage, disbursements.Count, disbursements.TotalCount);
            }
        }

        /// <summary>
        /// The tab button is enabled only when the matter's MatterID is non-zero.
        /// </summary>
        void IMatterDisbursementView.UpdateView(FormattedMatter matter)
        {
            this.TabBarItem.Enabled = matter.MatterID != 0;
        }

        /// <summary>
        /// These lists feed the grid's lookup editors. The tax codes are also read back in the
        /// split handler, which casts the DataSource to TaxCodeDefinition[].
        /// </summary>
        void IMatterDisbursementView.UpdateLookUp(IList<TaxCodeDefinition> taxCodeDefns, IList<BillingStatusTypeInfo> billingStatuses, IList<PaymentStatusTypeInfo> paymentStatuses, IList<DisbursementTypeInfo> disbursementTypes)
        {
            billingStatusBindingSource.DataSource = billingStatuses;
            paymentStatusBindingSource.DataSource = paymentStatuses;
            disbursementTypeBindingSource.DataSource = disbursementTypes;
            taxCodesBindingSource.DataSource = taxCodeDefns;
        }

        /// <summary>
        /// This and the two methods below forward the supplier, disbursement type and context mode
        /// to the search bar that the Presenter setter installed.
        /// </summary>
        void IMatterDisbursementView.SetContextSupplier(long? supplierId)
        {
            ((DisbursementSearchBar)this.SearchBar).SetContextSupplier(supplierId);
        }

        void IMatterDisbursementView.SetContextDisbursementType(DisbursementType? type)
        {
            ((DisbursementSearchBar)this.SearchBar).SetContextType(type);
        }

        void IMatterDisbursementView.SetContextMode(DisbursementSearchBar.DisbursementListContextMode mode)
        {
            ((DisbursementSearchBar)this.SearchBar).ContextMode = mode;
        }

        /// <summary>
        /// Both grid views get the same setting, so it survives a switch between modes.
        /// </summary>
        void IMatterDisbursementView.SetMultiSelectOption(bool enable)
        {
            this.disbursementsGridView.OptionsSelection.MultiSelect = enable;
            this.selectorGridView.OptionsSelection.MultiSelect = enable;
        }

        #endregion

        #region IMatterDisbursementView Members

        /// <summary>
        /// The base list view raises this with its criteria and paging. The cast assumes the
        /// criteria come from the DisbursementSearchBar.
        /// </summary>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            DisbursementSearchCriteria criteria = (DisbursementSearchCriteria)e.SearchCriteria;

            this._presenter.LoadData(criteria, e.PageInfo);
        }

        #endregion

        #region IMatterDisbursementView Members

        /// <summary>
        /// Finds the specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public void Find(DisbursementSearchCriteria criteria)
        {
            // Find always starts at the first page of 200 rows and pushes the criteria into the
            // search bar so the bar shows what was searched.
            this.currentPage = new PageInfo(0, 200);
            ((DisbursementSearchBar)this.SearchBar).SetCriteria(criteria);
            this._presenter.LoadData(criteria, this.currentPage);
        }

        #endregion
        #region IRibbonTabPageView Members

        /// <summary>
        /// Gets the tab bar item.
        /// </summary>
        /// <value>The tab bar item.</value>
        public BarCheckItem TabBarItem
        {
            get { return this.tabBarCheckItem; }
        }

        /// <summary>
        /// Gets the page groups.
        /// </summary>
        /// <value>The page groups.</value>
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup[] PageGroups
        {
            // A new array is returned on each call, holding only the purchase group.
            get
            {
                return new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { purchaseRibbonPageGroup };
            }
        }

        /// <summary>
        /// Called when the page is activated.
        /// </summary>
        public void OnPageActivate()
        {
            // Does nothing in quick-list mode. On the first activation it runs an empty-criteria
            // search with currentPage. Every activation then makes sure the ribbon page is in
            // "ContextualMainMenu" and the supplier group is in "ContextualRibbonTabPage" when
            // that site is registered, and the Contains checks stop repeated activations from
            // adding them twice.
            if (_viewMode == LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.QuickListSelectable)
                return;

            if (!hasBeenActivated)
            {
                //Prevent multiple call to database if its already activated.
                var searchBar = (DisbursementSearchBar)SearchBar;
                OnPerformSearch(new SearchEventArgs(new DisbursementSearchCriteria())
                {
                    PageInfo = currentPage
                });

                hasBeenActivated = true;
            }
            var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (!site.Contains(disbursementRibbonPage))
                site.Add(disbursementRibbonPage);

            // The "ContextualRibbonTabPage" site is optional, so its existence is checked before
            // it is indexed.
            if(this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                var pageContextualSite = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if(pageContextualSite != null && !pageContextualSite.Contains(supplierRibbonPageGroup))
                    pageContextualSite.Add(supplierRibbonPageGroup);            
            }
        }

        /// <summary>
        /// Called when the page is deactivated.
        /// </summary>
        public void OnPageDeactivate()
        {
            // Reverses OnPageActivate by removing the ribbon page and the supplier group, but only
            // when they are present.
            var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (site.Contains(disbursementRibbonPage))
                site.Remove(disbursementRibbonPage);

            if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                var pageContextualSite = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if(pageContextualSite != null && pageContextualSite.Contains(supplierRibbonPageGroup))
                    pageContextualSite.Remove(supplierRibbonPageGroup);
            }
        }

        /// <summary>
        /// Called when the page is loaded.
        /// </summary>
        public void OnPageLoad()
        {
        }

        /// <summary>
        /// The base list view calls this to show the contextual menu. In quick-list mode the ribbon
        /// page stays hidden, matching OnLoad.
        /// </summary>
        protected override void OnShowContextualMainMenu()
        {
            if (_viewMode == LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.QuickListSelectable)
                return;

            var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (!site.Contains(disbursementRibbonPage))
                site.Add(disbursementRibbonPage);
        }

        /// <summary>
        /// Removal is guarded by both a null check and Contains, so calling this twice is harmless.
        /// </summary>
        protected override void OnHideContextualMainMenu()
        {
            var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (site != null && site.Contains(disbursementRibbonPage))
                site.Remove(disbursementRibbonPage);
        }

        /// <summary>
        /// Switches the grid control between the full grid and the banded selector grid and
        /// repoints the base ItemXtraGridView to match. Selector mode sets the AnticipatedSelector
        /// context unless the context is already InvoiceDisbursementSelector. Every other mode
        /// forces the Matter context.
        /// </summary>
        protected override void OnViewModeChanged(ListViewModes currentMode)
        {
            this._viewMode = currentMode;

            if (currentMode == LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.QuickListSelectable)
            {
                disbursementsGridControl.MainView = this.selectorGridView;
                base.ItemXtraGridView = selectorGridView;
                base.SearchBar.AdvancedOptionsVisible = false;

                if (((DisbursementSearchBar)this.SearchBar).ContextMode != DisbursementSearchBar.DisbursementListContextMode.InvoiceDisbursementSelector)
                {
                    ((DisbursementSearchBar)this.SearchBar).ContextMode = DisbursementSearchBar.DisbursementListContextMode.AnticipatedSelector;
                }
            }
            else
            {
                disbursementsGridControl.MainView = this.disbursementsGridView;
                base.ItemXtraGridView = disbursementsGridView;
                base.SearchBar.AdvancedOptionsVisible = false;
                ((DisbursementSearchBar)this.SearchBar).ContextMode = DisbursementSearchBar.DisbursementListContextMode.Matter;
            }
        }

        #endregion

        /// <summary>
        /// Handles the Click event of the viewDisbursementBarButton control.
        /// </summary>
        private void viewDisbursementBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes true to EditDisbursement, where the edit button passes false.
            FormattedDisbursement disbursement = (FormattedDisbursement)this.disbursementBindingSource.Current;

            if (disbursement == null)
                return;

            this._presenter.EditDisbursement(disbursement, true);
        }

        /// <summary>
        /// Recomputes button states from the current row's billing status, payment status, balance
        /// and disbursement set. Only Billable rows get cancel, edit and split, and the view button
        /// replaces edit for any other status. The pay button needs a set that is Unpaid. Apply
        /// credit and receipt need a positive balance and a Billable or PartBilled status, and
        /// receipt also needs a set. Write-off needs a set and a Billable or PartBilled status.
        /// </summary>
        private void disbursementBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            FormattedDisbursement disbursement = this.disbursementBindingSource.Current as FormattedDisbursement;
            if (disbursement != null)
            {
                this.cancelDisbursementBarButtonItem.Enabled = disbursement.BillingStatus == (short)BillingStatusType.Billable;
                
                this.editDisbursementBarButtonItem.Visibility = disbursement.BillingStatus == (short)BillingStatusType.Billable ? BarItemVisibility.Always : BarItemVisibility.Never;
                this.splitDisbursementBarButton.Visibility = disbursement.BillingStatus == (short)BillingStatusType.Billable ? BarItemVisibility.Always : BarItemVisibility.Never;
                this.viewDisbursementBarButtonItem.Visibility = disbursement.BillingStatus == (short)BillingStatusType.Billable ? BarItemVisibility.Never : BarItemVisibility.Always;

                bool enablePayment = (disbursement.DisbursementSet != null && disbursement.DisbursementSet.PaymentStatus == (short)PaymentStatusType.Unpaid);
                this.payDisbursementBarButtonItem.Enabled = enablePayment;
                this.editDisbursementBarButtonItem.Enabled = disbursement.BillingStatus == (short)BillingStatusType.Billable;
                this.splitDisbursementBarButton.Enabled = disbursement.BillingStatus == (short)BillingStatusType.Billable && disbursement.DisbursementSet != null;
                this.applyCreditBarButtonItem.Enabled = (disbursement.Balance > 0) &&
                    (disbursement.BillingStatus == (short)BillingStatusType.Billable || disbursement.BillingStatus == (short)BillingStatusType.PartBilled);

                this.writeOffBarButtonItem.Enabled = ((disbursement.BillingStatus == (short)BillingStatusType.Billable
                    || disbursement.BillingStatus == (short)BillingStatusType.PartBilled) && disbursement.DisbursementSet != null);

                this.receiveReceiptBarButton.Enabled = (disbursement.DisbursementSet != null &&
                    (disbursement.Balance > 0) &&
                    (disbursement.BillingStatus == (short)BillingStatusType.Billable ||
                     disbursement.BillingStatus == (short)BillingStatusType.PartBilled));

                // Direct payment needs a set that is absent or Unpaid, together with one of these:
                // status Billable; status PartBilled with a negative balance; or status Billed
                // where either a non-zero balance has no set or a zero balance has a set, and
                // InvoiceBalance is non-zero and at least -Balance. For example, a Billed row with
                // Balance 0, an Unpaid set and InvoiceBalance 50 is enabled. A Billed row with
                // Balance -30, no set and InvoiceBalance 20 is disabled, because 20 is less than
                // 30.
                this.directPaymentBarButton.Enabled =
                    ((disbursement.BillingStatus == (short)BillingStatusType.Billed &&
                      (!(disbursement.Balance == 0 || disbursement.DisbursementSet != null) || (disbursement.Balance == 0 && disbursement.DisbursementSet != null)) &&
                      (disbursement.InvoiceBalance >= -disbursement.Balance && disbursement.InvoiceBalance != 0))
                    ||
                      (disbursement.BillingStatus == (short)BillingStatusType.Billable || (disbursement.BillingStatus == (short)BillingStatusType.PartBilled && disbursement.Balance < 0)))
                    &&
                    (disbursement.DisbursementSet == null || disbursement.DisbursementSet.PaymentStatus == (short)PaymentStatusType.Unpaid);
            }
            else
            {
                // With no current row, every row action is disabled.
                this.cancelDisbursementBarButtonItem.Enabled = receiveReceiptBarButton.Enabled = directPaymentBarButton.Enabled = editDisbursementBarButtonItem.Enabled = splitDisbursementBarButton.Enabled = applyCreditBarButtonItem.Enabled = writeOffBarButtonItem.Enabled = payDisbursementBarButtonItem.Enabled = false;
            }
            // The presenter refreshes the main menu before permissions are applied, so hidden
            // buttons stay hidden.
            _presenter.RefreshMainMenu();
            this.ApplyPermissions();
        }

        /// <summary>
        /// Applies the permissions.
        /// </summary>
        private void ApplyPermissions()
        {
            // Builds both checks from the permission classes. Posting is checked against the
            // "P:Accounting.OfficePosting" key.
            bool hasAnticipatedDisbursementPermission = new AnticipatedDisbursementPermission(false).IsGranted();
            bool hasPostingPermission = new PostingPermission("P:Accounting.OfficePosting", false).IsGranted();

            // Anticipate and cancel stay visible only while the permission is granted and the
            // anticipate button is still visible. Because this reads its own earlier value, a
            // button hidden once stays hidden on later calls.
            this.recordAnticipatedDisbursementBarButton.Visibility =
            this.cancelDisbursementBarButtonItem.Visibility =
                hasAnticipatedDisbursementPermission && this.recordAnticipatedDisbursementBarButton.Visibility == BarItemVisibility.Always
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
            // Edit and split copy cancel's visibility, which replaces the visibility
            // CurrentChanged gave them from the billing status.
            this.splitDisbursementBarButton.Visibility = this.editDisbursementBarButtonItem.Visibility = this.cancelDisbursementBarButtonItem.Visibility;

            // All posting buttons follow the posting permission and the record purchase button's
            // current visibility, so one call without posting permission hides the whole group
            // from then on.
            this.recordPurchaseBarButtonItem.Visibility = this.payDisbursementBarButtonItem.Visibility = this.recordPaymentButton.Visibility =
                this.applyCreditBarButtonItem.Visibility = this.writeOffBarButtonItem.Visibility = this.directPaymentBarButton.Visibility = this.receiveReceiptBarButton.Visibility = hasPostingPermission && this.recordPurchaseBarButtonItem.Visibility == BarItemVisibility.Always
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
        }

        /// <summary>
        /// Handles the DoubleClick event of the disbursementsGridView control.
        /// </summary>
        private void disbursementsGridView_DoubleClick(object sender, EventArgs e)
        {
            // A double click edits when the edit button is visible and opens the view form
            // otherwise, as the two buttons do.
            FormattedDisbursement disbursement = (FormattedDisbursement)this.disbursementBindingSource.Current;

            if (disbursement == null)
                return;

            if (this.editDisbursementBarButtonItem.Visibility == BarItemVisibility.Always)
            {
                this._presenter.EditDisbursement(disbursement, false);
            }
            else
            {
                this._presenter.EditDisbursement(disbursement, true);
            }
        }

        /// <summary>
        /// Handles the Click event of the recordAnticipatedDisbursementBarButton control.
        /// </summary>
        private void recordAnticipatedDisbursementBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.AnticipateDisbursement();
        }

        /// <summary>
        /// Handles the Click event of the addBarButtonItem control.
        /// </summary>
        private void addBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.RecordPurchase();
        }

        /// <summary>
        /// Handles the ItemClick event of the payAnticipatedDisbursementBarButtonItem control.
        /// </summary>
        private void payAnticipatedDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Every selected row is collected, but the handler returns early when there is no
            // current row.
            FormattedDisbursement[] disbursements = this.disbursementsGridView.GetSelectedRows()
                .Select(hdl => (FormattedDisbursement)this.disbursementsGridView.GetRow(hdl)).ToArray();

            FormattedDisbursement d = (FormattedDisbursement)this.disbursementBindingSource.Current;

            if (d == null)
                return;

            this._presenter.PayDisbursements(disbursements);
        }

        /// <summary>
        /// Handles the Click event of the editDisbursementBarButtonItem control.
        /// </summary>
        private void editDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedDisbursement disbursement = (FormattedDisbursement)this.disbursementBindingSource.Current;

            if (disbursement == null)
                return;

            this._presenter.EditDisbursement(disbursement, false);
        }

        /// <summary>
        /// Handles the Click event of the deleteBarButtonItem control.
        /// </summary>
        private void deleteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Cancels every selected row after confirmation. The dialog's default button is the
            // second one, No, so only an explicit Yes cancels.
            FormattedDisbursement[] disbursements = this.disbursementsGridView.GetSelectedRows()
                .Select(hdl => (FormattedDisbursement)this.disbursementsGridView.GetRow(hdl)).ToArray();

            DialogResult result = this._presenter.MessageBoxService.Show(
                "Are you sure you want to cancel selected disbursements?" + Environment.NewLine + Environment.NewLine +
                "Warning: if the disbursement is part of a purchase or a payment that affects other matters, it will all be cancelled as a unit." + Environment.NewLine,
                    "Cancel Disbursement",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);
            if (DialogResult.Yes == result)
            {
                this._presenter.CancelDisbursement(disbursements);
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the printListBarButtonItem control.
        /// </summary>
        private void printListBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.PrintSummary();
        }

        /// <summary>
        /// Reloads the bar button item_ item click.
        /// </summary>
        private void reloadBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.ReloadData();
        }

        /// <summary>
        /// Directs the payment bar button_ item click.
        /// </summary>
        private void directPaymentBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedDisbursement current = (FormattedDisbursement)this.disbursementBindingSource.Current;

            this._presenter.RecordDirectPayment(current);
        }
        
        /// <summary>
        /// Handles the trust entry in the direct payment button's drop-down menu.
        /// </summary>
        private void clientTrustPaymentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedDisbursement current = (FormattedDisbursement)this.disbursementBindingSource.Current;

            this._presenter.RecordDirectPaymentFromTrust(current);
        }

        /// <summary>
        /// Receives the receipt bar button_ item click.
        /// </summary>
        private void receiveReceiptBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedDisbursement current = (FormattedDisbursement)this.disbursementBindingSource.Current;

            this._presenter.RecordDirectReceipt(current);
        }

        private void writeOffBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedDisbursement current = (FormattedDisbursement)this.disbursementBindingSource.Current;

            // Write-off is the only one of these single-row handlers that checks for a missing
            // current row.
            if (current != null)
                this._presenter.WriteOffDisbursement(current);
        }

        private void applyCreditBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedDisbursement current = (FormattedDisbursement)this.disbursementBindingSource.Current;

            // Passes false to ApplyCredits.
            this._presenter.ApplyCredits(current, false);
        }

        private void recordPaymentButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.RecordPayment();
        }

        /// <summary>
        /// Opens a modal split dialog for the current row and sends the parts to the presenter when
        /// the user confirms with OK.
        /// </summary>
        private void splitDisbursementBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.disbursementBindingSource.Current == null)
                return;

            FormattedDisbursement disbursement = (FormattedDisbursement)this.disbursementBindingSource.Current;

            // The split view is created inside a new child WorkItem of this view's WorkItem.
            DisbursementSplitView splitView = this.WorkItem.WorkItems.AddNew<WorkItem>().SmartParts.AddNew<DisbursementSplitView>();

            System.Drawing.Icon splitViewIcon = System.Drawing.Icon.FromHandle(IconResources.SplitInvoice_16.GetHicon());

            // The cast requires UpdateLookUp to have received a TaxCodeDefinition array. A list of
            // any other type would throw here.
            var taxCodeDefinitions = (TaxCodeDefinition[])this.taxCodesBindingSource.DataSource;
            // The tax expressions are attached to the disbursement before it is split so the split
            // has tax rules to work with.
            disbursement.TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions);
            disbursement.TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions);

            splitView.LoadData(disbursement.Description, disbursement.TotalAmountIncTax, disbursement.BalanceIncTax);

            this.WorkItem.SmartParts.Add(splitView);
            // Show is modal and does not return until the dialog closes. The dialog is centred on
            // the primary screen: for a 1920x1080 screen and a 600x400 view the location is (660,
            // 340).
            this.WorkItem.Workspaces["ModalWindows"].Show(splitView, new WindowSmartPartInfo
            {
                Title = "Split Disbursement",
                MinimizeBox = false,
                MaximizeBox = false,
                Modal = true,
                Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - splitView.Width) / 2,
                    (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - splitView.Height) / 2),
                Width = splitView.Width,
                Height = splitView.Height,
                Icon = splitViewIcon
            });

            // The icon is disposed only after the modal window has closed, because the window
            // shows it until then.
            splitViewIcon.Dispose();

            // Any result other than OK discards the split.
            if (splitView.DialogResult == DialogResult.OK)
            {
                DisbursementSplitInfo splitInfo = splitView.Splits;

                this._presenter.SplitDisbursement(disbursement, splitInfo.Parts);
            }
        }

        /// <summary>
        /// The attachment column uses the link editor only for rows with a non-empty StorageID. For
        /// other rows the link editor is removed, so no link appears.
        /// </summary>
        private void disbursementsGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == colStorageID)
            {
                FormattedDisbursement disbursement = this.disbursementsGridView.GetRow(e.RowHandle) as FormattedDisbursement;
                if (disbursement != null && !string.IsNullOrEmpty(disbursement.StorageID))
                {
                    e.RepositoryItem = this.attachmentItemHyperLinkEdit;
                }
                else
                {
                    e.RepositoryItem = null;
                }
            }
        }

        private void DisbursementsGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Editing is cancelled in every column except the attachment column, so opening links
            // is the only cell interaction.
            e.Cancel = disbursementsGridView.FocusedColumn != this.colStorageID;
        }

        #region Persist changes to view
        /// <summary>
        /// Loads the stored config, or falls back to a new default when none is stored. This must
        /// happen before OnLoad reads the config.
        /// </summary>
        protected override void OnApplySettings()
        {
            this.config = this.GetViewConfig<MatterDisbursementViewConfig>();

            if (this.config == null)
                this.config = new MatterDisbursementViewConfig();
        }

        /// <summary>
        /// Saves the layouts of both grids whatever the current mode is, so each mode restores its
        /// own layout on the next load.
        /// </summary>
        protected override void OnSaveSettings()
        {
            System.IO.MemoryStream layoutStream = new System.IO.MemoryStream();
            this.disbursementsGridView.SaveLayoutToStream(layoutStream);
            config.DisbursementViewLayout = layoutStream.ToArray();

            System.IO.MemoryStream selectorLayoutStream = new System.IO.MemoryStream();
            selectorGridView.SaveLayoutToStream(selectorLayoutStream);
            this.config.DisbursementSelectorViewLayout = selectorLayoutStream.ToArray();

            this.SaveViewConfig<MatterDisbursementViewConfig>(this.config);
        }
        #endregion

        /// <summary>
        /// Clean up object before deletion
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container holds the binding sources, popup menus and
            // tooltip controller, so it is disposed along with the view.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterDisbursementView));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.paymentStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.disbursementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.purchaseRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.recordAnticipatedDisbursementBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.editDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordPurchaseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.payDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.directPaymentBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.clientPaymentPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.clientTrustPaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.receiveReceiptBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cancelDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.reloadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printListBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.disbursementRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.disbursementsGridControl = new DevExpress.XtraGrid.GridControl();
            this.disbursementsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmountIncTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisbursementType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.disbursementTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.disbursementTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.taxCodeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.taxCodesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colBillingTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsReconciled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.standardCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSupplierBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingStage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisbursementID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new RepositoryItemAttachmentLink();
            this.paymentStatusTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.billingStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.paymentStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.selectorGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colMatterNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colEntryDate1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDescription1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTotalAmountIncTax1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSupplierReference1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSupplierDisplayName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.contextRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.recordPaymentButton = new DevExpress.XtraBars.BarButtonItem();
            this.viewDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.applyCreditBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.splitDisbursementBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.writeOffBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.applyCreditPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.applyCreditFundsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.warningToolTipController = new DevExpress.Utils.ToolTipController(this.components);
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
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPaymentPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyCreditPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.disbursementsGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridViewPanel.Size = new System.Drawing.Size(827, 359);

            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.recordPurchaseBarButtonItem,
            this.cancelDisbursementBarButtonItem,
            this.tabBarCheckItem,
            this.payDisbursementBarButtonItem,
            this.editDisbursementBarButtonItem,
            this.printListBarButtonItem,
            this.recordAnticipatedDisbursementBarButton,
            this.reloadBarButtonItem,
            this.directPaymentBarButton,
            this.receiveReceiptBarButton,
            this.writeOffBarButtonItem,
            this.applyCreditBarButtonItem,
            this.recordPaymentButton,
            this.viewDisbursementBarButtonItem,
            this.clientTrustPaymentBarButtonItem,
            this.applyCreditFundsBarButton,
            this.splitDisbursementBarButton});
            this.contextualRibbonControl.Location = new System.Drawing.Point(4, 4);
            this.contextualRibbonControl.Margin = new System.Windows.Forms.Padding(4);
            this.contextualRibbonControl.MaxItemId = 20;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.contextRibbonPage,
            this.disbursementRibbonPage});
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.ShowToolbarCustomizeItem = false;
            this.contextualRibbonControl.Size = new System.Drawing.Size(829, 100);
            this.contextualRibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(4, 496);
            this.buttonPanel.Size = new System.Drawing.Size(829, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(4, 127);
            this.entityListPanel.Margin = new System.Windows.Forms.Padding(4);
            this.entityListPanel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.entityListPanel.Size = new System.Drawing.Size(829, 369);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 4);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(829, 361);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.searchTabPage.Size = new System.Drawing.Size(827, 359);
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.selectedTabPage.Size = new System.Drawing.Size(719, 256);
            // 
            // paymentStatusBindingSource
            // 
            this.paymentStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentStatusTypeInfo);
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
            // 
            // disbursementBindingSource
            // 
            this.disbursementBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursement);
            this.disbursementBindingSource.CurrentChanged += new System.EventHandler(this.disbursementBindingSource_CurrentChanged);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = null;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Location = new System.Drawing.Point(0, 0);
            this.barDockControlRight.Manager = null;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 0);
            this.barDockControlBottom.Manager = null;
            this.barDockControlBottom.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControlTop
            //
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = null;
            this.barDockControlTop.Size = new System.Drawing.Size(0, 0);
            // 
            // purchaseRibbonPageGroup
            // 
            this.purchaseRibbonPageGroup.AllowTextClipping = false;
            this.purchaseRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.recordAnticipatedDisbursementBarButton);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.editDisbursementBarButtonItem);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.recordPurchaseBarButtonItem);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.payDisbursementBarButtonItem);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.directPaymentBarButton);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.receiveReceiptBarButton);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.cancelDisbursementBarButtonItem);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem, true);
            this.purchaseRibbonPageGroup.ItemLinks.Add(this.printListBarButtonItem);
            this.purchaseRibbonPageGroup.Name = "purchaseRibbonPageGroup";
            this.purchaseRibbonPageGroup.Text = "Purchase";
            // 
            // recordAnticipatedDisbursementBarButton
            // 
            this.recordAnticipatedDisbursementBarButton.Caption = "Anticipate Disbursement";
            this.recordAnticipatedDisbursementBarButton.Id = 8;
            this.recordAnticipatedDisbursementBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.RecordAnticipatedDisbursement_32;
            this.recordAnticipatedDisbursementBarButton.Name = "recordAnticipatedDisbursementBarButton";
            this.recordAnticipatedDisbursementBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.recordAnticipatedDisbursementBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordAnticipatedDisbursementBarButton_ItemClick);
            // 
            // editDisbursementBarButtonItem
            // 
            this.editDisbursementBarButtonItem.Caption = "Modify Disbursement";
            this.editDisbursementBarButtonItem.Id = 4;
            this.editDisbursementBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.AnticipatedDisbursement_Edit_32;
            this.editDisbursementBarButtonItem.Name = "editDisbursementBarButtonItem";
            this.editDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.editDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editDisbursementBarButtonItem_ItemClick);
            // 
            // recordPurchaseBarButtonItem
            //
            this.recordPurchaseBarButtonItem.Caption = "Record Purchase";
            this.recordPurchaseBarButtonItem.Id = 0;
            this.recordPurchaseBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Document_Receive_32;
            this.recordPurchaseBarButtonItem.Name = "recordPurchaseBarButtonItem";
            this.recordPurchaseBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.recordPurchaseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addBarButtonItem_ItemClick);
            // 
            // payDisbursementBarButtonItem
            // 
            this.payDisbursementBarButtonItem.Caption = "Pay\n Purchase";
            this.payDisbursementBarButtonItem.Id = 3;
            this.payDisbursementBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Document_Dispatch_32;
            this.payDisbursementBarButtonItem.Name = "payDisbursementBarButtonItem";
            this.payDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem1.Text = "Pay Purchase";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Make a payment to the supplier for the purchase related to the selected disbursemen" +
    "t.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.payDisbursementBarButtonItem.SuperTip = superToolTip1;
            this.payDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.payAnticipatedDisbursementBarButtonItem_ItemClick);
            // 
            // directPaymentBarButton
            // 
            this.directPaymentBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.directPaymentBarButton.Caption = "Record Client Payment";
            this.directPaymentBarButton.DropDownControl = this.clientPaymentPopupMenu;
            this.directPaymentBarButton.Id = 11;
            this.directPaymentBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficePayment_32;
            this.directPaymentBarButton.Name = "directPaymentBarButton";
            this.directPaymentBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem2.Text = "Direct Payment";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Record a payment made by the client directly to the supplier of the disbursement. " +
    " Absolving the firm from having to pay.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.directPaymentBarButton.SuperTip = superToolTip2;
            this.directPaymentBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.directPaymentBarButton_ItemClick);
            // 
            // clientPaymentPopupMenu
            // 
            this.clientPaymentPopupMenu.ItemLinks.Add(this.clientTrustPaymentBarButtonItem);
            this.clientPaymentPopupMenu.Name = "clientPaymentPopupMenu";
            this.clientPaymentPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // clientTrustPaymentBarButtonItem
            // 
            this.clientTrustPaymentBarButtonItem.Caption = "Record From Trust";
            this.clientTrustPaymentBarButtonItem.Id = 17;
            this.clientTrustPaymentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustPayment_16;
            this.clientTrustPaymentBarButtonItem.Name = "clientTrustPaymentBarButtonItem";
            this.clientTrustPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.clientTrustPaymentBarButtonItem_ItemClick);
            // 
            // receiveReceiptBarButton
            // 
            this.receiveReceiptBarButton.Caption = "Record Direct Receipt";
            this.receiveReceiptBarButton.Id = 12;
            this.receiveReceiptBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.receiveReceiptBarButton.Name = "receiveReceiptBarButton";
            this.receiveReceiptBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem3.Text = "Record Receipt";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Record a receipt directly reimbursing the firm for the selected disbursement. Use" +
    " this recording method only if the client have not, and will not, be invoiced fo" +
    "r the selected disbursement.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.receiveReceiptBarButton.SuperTip = superToolTip3;
            this.receiveReceiptBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.receiveReceiptBarButton_ItemClick);
            // 
            // cancelDisbursementBarButtonItem
            // 
            this.cancelDisbursementBarButtonItem.Caption = "Cancel Disbursement";
            this.cancelDisbursementBarButtonItem.Id = 1;
            this.cancelDisbursementBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.CancelAnticipatedDisbursement_32;
            this.cancelDisbursementBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.CancelAnticipatedDisbursement_32;
            this.cancelDisbursementBarButtonItem.Name = "cancelDisbursementBarButtonItem";
            this.cancelDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.cancelDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButtonItem_ItemClick);
            // 
            // reloadBarButtonItem
            // 
            this.reloadBarButtonItem.Caption = "Reload";
            this.reloadBarButtonItem.Id = 10;
            this.reloadBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_32;
            this.reloadBarButtonItem.Name = "reloadBarButtonItem";
            this.reloadBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.reloadBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButtonItem_ItemClick);
            // 
            // printListBarButtonItem
            // 
            this.printListBarButtonItem.Caption = "Print Listing";
            this.printListBarButtonItem.Id = 6;
            this.printListBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.PrintAll_32;
            this.printListBarButtonItem.Name = "printListBarButtonItem";
            this.printListBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.printListBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printListBarButtonItem_ItemClick);
            // 
            // disbursementRibbonPage
            // 
            this.disbursementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.purchaseRibbonPageGroup});
            this.disbursementRibbonPage.Name = "disbursementRibbonPage";
            this.disbursementRibbonPage.Text = "Disbursement";
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Disbursements";
            this.tabBarCheckItem.Id = 2;
            this.tabBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.AnticipatedDisbursement_32;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // disbursementsGridControl
            // 
            this.disbursementsGridControl.DataSource = this.disbursementBindingSource;
            this.disbursementsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.disbursementsGridControl.Location = new System.Drawing.Point(0, 0);
            this.disbursementsGridControl.MainView = this.disbursementsGridView;
            this.disbursementsGridControl.Name = "disbursementsGridControl";
            this.disbursementsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.paymentStatusTextEdit,
            this.billingStatusLookUpEdit,
            this.paymentStatusLookUpEdit,
            this.disbursementTypeLookUpEdit,
            this.taxCodeLookUpEdit,
            this.standardCheckEdit,
            this.attachmentItemHyperLinkEdit});
            this.disbursementsGridControl.ShowOnlyPredefinedDetails = true;
            this.disbursementsGridControl.Size = new System.Drawing.Size(827, 359);
            this.disbursementsGridControl.TabIndex = 3;
            this.disbursementsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.disbursementsGridView,
            this.selectorGridView});
            this.disbursementsGridControl.ToolTipController = this.warningToolTipController;
            // 
            // disbursementsGridView
            // 
            this.disbursementsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.disbursementsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.disbursementsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate,
            this.colReferenceNumber,
            this.colSupplier,
            this.colDescription,
            this.colSupplierReference,
            this.colAmount,
            this.colTax,
            this.colTotalAmountIncTax,
            this.colBalance,
            this.colBillingStatus,
            this.colPaymentStatus,
            this.colDisbursementType,
            this.colLastUpdatedBy,
            this.colLastUpdatedOn,
            this.colTaxCode,
            this.colBillingTaxCode,
            this.colCreatedBy,
            this.colCreatedOn,
            this.colIsReconciled,
            this.colSupplierBalance,
            this.colSupplierTotal,
            this.colCategory,
            this.colBillingStage,
            this.colDisbursementID,
            this.colStorageID});
            this.disbursementsGridView.GridControl = this.disbursementsGridControl;
            this.disbursementsGridView.Name = "disbursementsGridView";
            this.disbursementsGridView.OptionsSelection.MultiSelect = true;
            this.disbursementsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.disbursementsGridView.OptionsView.ShowFooter = true;
            this.disbursementsGridView.OptionsView.ShowGroupPanel = false;
            this.disbursementsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntryDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.disbursementsGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.disbursementsGridView_CustomRowCellEdit);
            this.disbursementsGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.disbursementsGridView_CustomDrawCell);
            this.disbursementsGridView.DoubleClick += new System.EventHandler(this.disbursementsGridView_DoubleClick);
            this.disbursementsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.DisbursementsGridView_ShowingEditor);
            warningToolTipController.GetActiveObjectInfo += warningToolTipController_GetActiveObjectInfo;

            // 
            // colEntryDate
            // 
            this.colEntryDate.Caption = "Entry Date";
            this.colEntryDate.FieldName = "EntryDate";
            this.colEntryDate.Name = "colEntryDate";
            this.colEntryDate.Visible = true;
            this.colEntryDate.VisibleIndex = 0;
            this.colEntryDate.Width = 74;
            // 
            // colReferenceNumber
            // 
            this.colReferenceNumber.Caption = "Reference";
            this.colReferenceNumber.FieldName = "ReferenceNumber";
            this.colReferenceNumber.Name = "colReferenceNumber";
            this.colReferenceNumber.Visible = true;
            this.colReferenceNumber.VisibleIndex = 1;
            // 
            // colSupplier
            // 
            this.colSupplier.Caption = "Supplier";
            this.colSupplier.FieldName = "SupplierDisplayName";
            this.colSupplier.Name = "colSupplier";
            this.colSupplier.Visible = true;
            this.colSupplier.VisibleIndex = 3;
            this.colSupplier.Width = 74;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 5;
            this.colDescription.Width = 150;
            // 
            // colSupplierReference
            // 
            this.colSupplierReference.Caption = "Supplier Reference";
            this.colSupplierReference.FieldName = "SupplierReference";
            this.colSupplierReference.Name = "colSupplierReference";
            this.colSupplierReference.Visible = true;
            this.colSupplierReference.VisibleIndex = 4;
            this.colSupplierReference.Width = 74;
            // 
            // colAmount
            // 
            this.colAmount.AppearanceCell.Options.UseTextOptions = true;
            this.colAmount.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount.Caption = "Total (ex. tax)";
            this.colAmount.DisplayFormat.FormatString = "c2";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Amount", "{0:c2}")});
            this.colAmount.Width = 55;
            // 
            // colTax
            // 
            this.colTax.AppearanceCell.Options.UseTextOptions = true;
            this.colTax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTax.Caption = "Tax";
            this.colTax.DisplayFormat.FormatString = "c2";
            this.colTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTax.FieldName = "Tax";
            this.colTax.Name = "colTax";
            this.colTax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Tax", "{0:c2}")});
            this.colTax.Width = 55;
            // 
            // colTotalAmountIncTax
            //
            this.colTotalAmountIncTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalAmountIncTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmountIncTax.Caption = "Total Amount";
            this.colTotalAmountIncTax.DisplayFormat.FormatString = "c2";
            this.colTotalAmountIncTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmountIncTax.FieldName = "TotalAmountIncTax";
            this.colTotalAmountIncTax.Name = "colTotalAmountIncTax";
            this.colTotalAmountIncTax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmountIncTax", "{0:c2}")});
            this.colTotalAmountIncTax.Visible = true;
            this.colTotalAmountIncTax.VisibleIndex = 8;
            // 
            // colBalance
            // 
            this.colBalance.Caption = "Client Balance";
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "Balance";
            this.colBalance.Name = "colBalance";
            this.colBalance.ToolTip = "The amount the client owes the firm for this disbursement";
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 9;
            // 
            // colBillingStatus
            // 
            this.colBillingStatus.Caption = "Billing Status";
            this.colBillingStatus.FieldName = "BillingStatusName";
            this.colBillingStatus.Name = "colBillingStatus";
            this.colBillingStatus.Visible = true;
            this.colBillingStatus.VisibleIndex = 10;
            this.colBillingStatus.Width = 55;
            // 
            // colPaymentStatus
            // 
            this.colPaymentStatus.Caption = "Payment Status";
            this.colPaymentStatus.FieldName = "PaymentStatusName";
            this.colPaymentStatus.Name = "colPaymentStatus";
            this.colPaymentStatus.Visible = true;
            this.colPaymentStatus.VisibleIndex = 11;
            this.colPaymentStatus.Width = 62;
            // 
            // colDisbursementType
            //
            this.colDisbursementType.Caption = "Type";
            this.colDisbursementType.ColumnEdit = this.disbursementTypeLookUpEdit;
            this.colDisbursementType.FieldName = "DisbursementType";
            this.colDisbursementType.Name = "colDisbursementType";
            this.colDisbursementType.Visible = true;
            this.colDisbursementType.VisibleIndex = 2;
            // 
            // disbursementTypeLookUpEdit
            // 
            this.disbursementTypeLookUpEdit.AutoHeight = false;
            this.disbursementTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.disbursementTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.disbursementTypeLookUpEdit.DataSource = this.disbursementTypeBindingSource;
            this.disbursementTypeLookUpEdit.DisplayMember = "DisplayName";
            this.disbursementTypeLookUpEdit.Name = "disbursementTypeLookUpEdit";
            this.disbursementTypeLookUpEdit.NullText = "-";
            this.disbursementTypeLookUpEdit.ShowFooter = false;
            this.disbursementTypeLookUpEdit.ShowHeader = false;
            this.disbursementTypeLookUpEdit.ValueMember = "Value";
            // 
            // disbursementTypeBindingSource
            // 
            this.disbursementTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.DisbursementTypeInfo);
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.Caption = "Last Updated By";
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 12;
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.Caption = "Last Updated On";
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 13;
            // 
            // colTaxCode
            // 
            this.colTaxCode.ColumnEdit = this.taxCodeLookUpEdit;
            this.colTaxCode.FieldName = "TaxCode";
            this.colTaxCode.Name = "colTaxCode";
            // 
            // taxCodeLookUpEdit
            // 
            this.taxCodeLookUpEdit.AutoHeight = false;
            this.taxCodeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.taxCodeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CodeName", "Code Name", 65, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.taxCodeLookUpEdit.DataSource = this.taxCodesBindingSource;
            this.taxCodeLookUpEdit.DisplayMember = "CodeName";
            this.taxCodeLookUpEdit.Name = "taxCodeLookUpEdit";
            this.taxCodeLookUpEdit.NullText = "-";
            this.taxCodeLookUpEdit.ReadOnly = true;
            this.taxCodeLookUpEdit.ShowFooter = false;
            this.taxCodeLookUpEdit.ShowHeader = false;
            this.taxCodeLookUpEdit.ValueMember = "TaxCodeDefinitionID";
            // 
            // taxCodesBindingSource
            // 
            this.taxCodesBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // colBillingTaxCode
            //
            this.colBillingTaxCode.ColumnEdit = this.taxCodeLookUpEdit;
            this.colBillingTaxCode.FieldName = "BillingTaxCode";
            this.colBillingTaxCode.Name = "colBillingTaxCode";
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // 
            // colIsReconciled
            // 
            this.colIsReconciled.Caption = "Reconciled";
            this.colIsReconciled.ColumnEdit = this.standardCheckEdit;
            this.colIsReconciled.FieldName = "IsReconciled";
            this.colIsReconciled.Name = "colIsReconciled";
            // 
            // standardCheckEdit
            // 
            this.standardCheckEdit.AutoHeight = false;
            this.standardCheckEdit.Name = "standardCheckEdit";
            // 
            // colSupplierBalance
            // 
            this.colSupplierBalance.Caption = "Supplier Balance";
            this.colSupplierBalance.DisplayFormat.FormatString = "c2";
            this.colSupplierBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colSupplierBalance.FieldName = "SupplierBalance";
            this.colSupplierBalance.Name = "colSupplierBalance";
            this.colSupplierBalance.ToolTip = "Supplier Balance";
            // 
            // colSupplierTotal
            // 
            this.colSupplierTotal.Caption = "Supplier Total";
            this.colSupplierTotal.DisplayFormat.FormatString = "c2";
            this.colSupplierTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colSupplierTotal.FieldName = "SupplierTotal";
            this.colSupplierTotal.Name = "colSupplierTotal";
            // 
            // colCategory
            // 
            this.colCategory.FieldName = "Category";
            this.colCategory.Name = "colCategory";
            this.colCategory.Visible = true;
            this.colCategory.VisibleIndex = 6;
            // 
            // colBillingStage
            // 
            this.colBillingStage.FieldName = "BillingStage";
            this.colBillingStage.Name = "colBillingStage";
            this.colBillingStage.Visible = true;
            this.colBillingStage.VisibleIndex = 7;
            // 
            // colDisbursementID
            // 
            this.colDisbursementID.FieldName = "DisbursementID";
            this.colDisbursementID.Name = "colDisbursementID";
            // 
            // colStorageID
            // 
            this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
            this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStorageID.Caption = "Attachment";
            this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
            this.colStorageID.FieldName = "StorageID";
            this.colStorageID.MinWidth = 25;
            this.colStorageID.Name = "colStorageID";
            this.colStorageID.Visible = true;
            this.colStorageID.VisibleIndex = 14;
            this.colStorageID.Width = 74;
            this.colStorageID.OptionsColumn.AllowEdit = true;
            // 
            // attachmentItemHyperLinkEdit
            // 
            this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
            // 
            // paymentStatusTextEdit
            // 
            this.paymentStatusTextEdit.Appearance.Options.UseTextOptions = true;
            this.paymentStatusTextEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.paymentStatusTextEdit.AutoHeight = false;
            this.paymentStatusTextEdit.Name = "paymentStatusTextEdit";
            // 
            // billingStatusLookUpEdit
            // 
            this.billingStatusLookUpEdit.AutoHeight = false;
            this.billingStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billingStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.billingStatusLookUpEdit.DataSource = this.billingStatusBindingSource;
            this.billingStatusLookUpEdit.DisplayMember = "DisplayName";
            this.billingStatusLookUpEdit.Name = "billingStatusLookUpEdit";
            this.billingStatusLookUpEdit.NullText = "";
            this.billingStatusLookUpEdit.ShowFooter = false;
            this.billingStatusLookUpEdit.ShowHeader = false;
            this.billingStatusLookUpEdit.ValueMember = "Value";
            // 
            // paymentStatusLookUpEdit
            // 
            this.paymentStatusLookUpEdit.AutoHeight = false;
            this.paymentStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.paymentStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.paymentStatusLookUpEdit.DataSource = this.paymentStatusBindingSource;
            this.paymentStatusLookUpEdit.DisplayMember = "DisplayName";
            this.paymentStatusLookUpEdit.Name = "paymentStatusLookUpEdit";
            this.paymentStatusLookUpEdit.ShowHeader = false;
            this.paymentStatusLookUpEdit.NullText = "";
            this.paymentStatusLookUpEdit.ShowFooter = false;
            this.paymentStatusLookUpEdit.ValueMember = "Value";
            // 
            // selectorGridView
            // 
            this.selectorGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.selectorGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectorGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.selectorGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colMatterNumber,
            this.colEntryDate1,
            this.colDescription1,
            this.colTotalAmountIncTax1,
            this.colSupplierReference1,
            this.colSupplierDisplayName1});
            this.selectorGridView.GridControl = this.disbursementsGridControl;
            this.selectorGridView.Name = "selectorGridView";
            this.selectorGridView.OptionsBehavior.Editable = false;
            this.selectorGridView.OptionsSelection.MultiSelect = true;
            this.selectorGridView.OptionsView.ColumnAutoWidth = true;
            this.selectorGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectorGridView.OptionsView.ShowBands = false;
            this.selectorGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.colMatterNumber);
            this.gridBand1.Columns.Add(this.colEntryDate1);
            this.gridBand1.Columns.Add(this.colDescription1);
            this.gridBand1.Columns.Add(this.colTotalAmountIncTax1);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 1167;
            // 
            // colMatterNumber
            //
            this.colMatterNumber.FieldName = "MatterNumber";
            this.colMatterNumber.Name = "colMatterNumber";
            this.colMatterNumber.Visible = true;
            this.colMatterNumber.Width = 238;
            // 
            // colEntryDate1
            // 
            this.colEntryDate1.Caption = "Entry Date";
            this.colEntryDate1.FieldName = "EntryDate";
            this.colEntryDate1.Name = "colEntryDate1";
            this.colEntryDate1.Visible = true;
            this.colEntryDate1.Width = 246;
            // 
            // colDescription1
            // 
            this.colDescription1.Caption = "Description";
            this.colDescription1.FieldName = "Description";
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.Visible = true;
            this.colDescription1.Width = 436;
            // 
            // colTotalAmountIncTax1
            // 
            this.colTotalAmountIncTax1.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalAmountIncTax1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmountIncTax1.Caption = "Total";
            this.colTotalAmountIncTax1.DisplayFormat.FormatString = "c2";
            this.colTotalAmountIncTax1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmountIncTax1.FieldName = "TotalAmountIncTax";
            this.colTotalAmountIncTax1.Name = "colTotalAmountIncTax1";
            this.colTotalAmountIncTax1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmountIncTax", "{0:c2}")});
            this.colTotalAmountIncTax1.Visible = true;
            this.colTotalAmountIncTax1.Width = 247;
            // 
            // colSupplierReference1
            //
            this.colSupplierReference1.Caption = "Supplier Reference";
            this.colSupplierReference1.FieldName = "SupplierRef";
            this.colSupplierReference1.Name = "colSupplierReference1";
            this.colSupplierReference1.Width = 74;
            // 
            // colSupplierDisplayName1
            // 
            this.colSupplierDisplayName1.Caption = "SupplierDisplayName";
            this.colSupplierDisplayName1.FieldName = "SupplierDisplayName";
            this.colSupplierDisplayName1.Name = "colSupplierDisplayName1";
            
            // 
            // contextRibbonPage
            // 
            this.contextRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup});
            this.contextRibbonPage.Name = "contextRibbonPage";
            this.contextRibbonPage.Text = "ReportInfo";
            // 
            // supplierRibbonPageGroup
            // 
            this.supplierRibbonPageGroup.ItemLinks.Add(this.recordPaymentButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.recordAnticipatedDisbursementBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.recordPurchaseBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.payDisbursementBarButtonItem, true);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.directPaymentBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.receiveReceiptBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.editDisbursementBarButtonItem, true);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.viewDisbursementBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.applyCreditBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.splitDisbursementBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.writeOffBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.cancelDisbursementBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem, true);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.printListBarButtonItem);
            this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            this.supplierRibbonPageGroup.Text = "Disbursements";
            // 
            // recordPaymentButton
            // 
            this.recordPaymentButton.Caption = "Record Payment";
            this.recordPaymentButton.Id = 15;
            this.recordPaymentButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficePayment_32;
            this.recordPaymentButton.Name = "recordPaymentButton";
            this.recordPaymentButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem4.Text = "Record Payment";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Record an office payment for the purpose of a matter disbursement.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.recordPaymentButton.SuperTip = superToolTip4;
            this.recordPaymentButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordPaymentButton_ItemClick);
            // 
            // viewDisbursementBarButtonItem
            // 
            this.viewDisbursementBarButtonItem.Caption = "View Disbursement";
            this.viewDisbursementBarButtonItem.Id = 16;
            this.viewDisbursementBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.AnticipatedDisbursement_Edit_32;
            this.viewDisbursementBarButtonItem.Name = "viewDisbursementBarButtonItem";
            this.viewDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.viewDisbursementBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.viewDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewDisbursementBarButton_ItemClick);
            // 
            // applyCreditBarButtonItem
            // 
            this.applyCreditBarButtonItem.Caption = "Apply Credit Note";
            this.applyCreditBarButtonItem.Id = 14;
            this.applyCreditBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Note_Apply_32;
            this.applyCreditBarButtonItem.Name = "applyCreditBarButtonItem";
            this.applyCreditBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.applyCreditBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyCreditBarButtonItem_ItemClick);
            // 
            // splitDisbursementBarButton
            // 
            this.splitDisbursementBarButton.Caption = "Split Selected";
            this.splitDisbursementBarButton.Id = 19;
            this.splitDisbursementBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.SplitInvoice_16;
            this.splitDisbursementBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.SplitInvoice_32;
            this.splitDisbursementBarButton.Name = "splitDisbursementBarButton";
            this.splitDisbursementBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.splitDisbursementBarButton_ItemClick);
            // 
            // writeOffBarButtonItem
            // 
            this.writeOffBarButtonItem.Caption = "Write-Off Disbursement";
            this.writeOffBarButtonItem.Id = 13;
            this.writeOffBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Disbursement_WriteOff_32;
            this.writeOffBarButtonItem.Name = "writeOffBarButtonItem";
            this.writeOffBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem5.Text = "Write-Off Disbursement";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Mark the disbursement as unrecoverable - the firm foots the bill.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.writeOffBarButtonItem.SuperTip = superToolTip5;
            this.writeOffBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.writeOffBarButtonItem_ItemClick);
            // 
            // applyCreditPopupMenu
            // 
            this.applyCreditPopupMenu.ItemLinks.Add(this.applyCreditFundsBarButton);
            this.applyCreditPopupMenu.Name = "applyCreditPopupMenu";
            this.applyCreditPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // applyCreditFundsBarButton
            // 
            this.applyCreditFundsBarButton.Caption = "Apply Credit Funds";
            this.applyCreditFundsBarButton.Id = 18;
            this.applyCreditFundsBarButton.Name = "applyCreditFundsBarButton";
            // 
            // MatterDisbursementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(200, 320);
            this.Name = "MatterDisbursementView";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(837, 526);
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
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPaymentPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyCreditPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Controls

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its Current row drives every button-state update and every single-row action.
        /// </summary>
        private System.Windows.Forms.BindingSource disbursementBindingSource;
        private System.Windows.Forms.BindingSource billingStatusBindingSource;
        private System.Windows.Forms.BindingSource paymentStatusBindingSource;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        /// <summary>
        /// Exposed through PageGroups, and also placed on the disbursement ribbon page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup purchaseRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem recordPurchaseBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem cancelDisbursementBarButtonItem;
        /// <summary>
        /// Added to and removed from the "ContextualMainMenu" site as the page and menu are shown
        /// or hidden.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage disbursementRibbonPage;
        /// <summary>
        /// Hosts both the full grid and the selector grid. OnViewModeChanged swaps its MainView.
        /// </summary>
        private DevExpress.XtraGrid.GridControl disbursementsGridControl;
        /// <summary>
        /// The full grid. Row lookups in the drawing, tooltip, selection and editing handlers read
        /// from this view.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView disbursementsGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit paymentStatusTextEdit;
        /// <summary>
        /// Returned by TabBarItem and enabled by UpdateView only when the matter has a non-zero
        /// MatterID.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplier;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierReference;
        /// <summary>
        /// The only column that gets the warning icon and notification tooltips.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colTax;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentStatus;
        /// <summary>
        /// The only column allowed to open an editor, which is the attachment link.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
        private DevExpress.XtraBars.BarButtonItem payDisbursementBarButtonItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit billingStatusLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit paymentStatusLookUpEdit;
        /// <summary>
        /// OnLoad wires its OpenAttachment event to the presenter.
        /// </summary>
        private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
        private DevExpress.XtraBars.BarButtonItem editDisbursementBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmountIncTax;
        private DevExpress.XtraGrid.Columns.GridColumn colDisbursementType;
        private System.Windows.Forms.BindingSource disbursementTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit disbursementTypeLookUpEdit;
        private DevExpress.XtraBars.Ribbon.RibbonPage contextRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem printListBarButtonItem;
        /// <summary>
        /// The banded grid used in quick-list selection mode, and not editable.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView selectorGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSupplierReference1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTotalAmountIncTax1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSupplierDisplayName1;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraBars.BarButtonItem recordAnticipatedDisbursementBarButton;
        private DevExpress.XtraBars.BarButtonItem reloadBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem directPaymentBarButton;
        private DevExpress.XtraBars.BarButtonItem receiveReceiptBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit taxCodeLookUpEdit;
        /// <summary>
        /// Holds the tax code definitions given to UpdateLookUp, which the split handler reads back
        /// as an array.
        /// </summary>
        private System.Windows.Forms.BindingSource taxCodesBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraBars.BarButtonItem writeOffBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem applyCreditBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem recordPaymentButton;
        private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingTaxCode;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraBars.BarButtonItem viewDisbursementBarButtonItem;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colEntryDate1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDescription1;
        /// <summary>
        /// Added to the "ContextualRibbonTabPage" site when the page is activated and removed when
        /// it is deactivated.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMatterNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private BarButtonItem clientTrustPaymentBarButtonItem;
        private PopupMenu clientPaymentPopupMenu;
        private DevExpress.XtraGrid.Columns.GridColumn colIsReconciled;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit standardCheckEdit;
        private PopupMenu applyCreditPopupMenu;
        private BarButtonItem applyCreditFundsBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierTotal;
        private DevExpress.XtraBars.BarButtonItem splitDisbursementBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colCategory;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingStage;
        private DevExpress.XtraGrid.Columns.GridColumn colDisbursementID;
    /// <summary>
    /// Set as the grid control's tooltip controller, and its GetActiveObjectInfo handler builds the
    /// cell tooltips.
    /// </summary>
    private ToolTipController warningToolTipController;
    #endregion
}
}
