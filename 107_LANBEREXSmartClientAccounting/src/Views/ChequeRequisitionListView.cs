/*
 * Shows payment requisitions in a read-only, multi-select DevExpress grid, with ribbon and
 * context-menu commands to request, modify, print, approve, release, reject, record payment, mark
 * as paid, cancel, reload and open the matter. The injected presenter supplies the data. The
 * search bar triggers OnPerformSearch, which calls the presenter's LoadData, and the presenter
 * pushes rows and lookup lists back through OnUpdateData and OnUpdateLookUp. OnLoad reads the
 * user's permissions once and hides commands the user can never use. ProcessSelection then enables
 * or disables each command from the current selection, and it runs again after every selection
 * change and every asynchronous action. The grid layout is saved to, and restored from, a small
 * serialized config object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.Accounting.Interface.Constants;
using DevExpress.XtraGrid.Columns;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraBars.Localization;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Accounting.Library;
using System.IO;
using Spring.Core;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using System.Runtime.Serialization;

using ResourcesSC = LANBEREX.SmartClient.Accounting.Properties.Resources;
using UIResources = SelbeRa.Accounting.Resources.UIResources;
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Drawing;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The CreateNew attribute on the Presenter property makes ObjectBuilder build a fresh
    /// presenter and pass it to that setter when this smart part is created.
    /// </summary>
    [SmartPart]
    public class ChequeRequisitionListView : ItemListView, IChequeRequisitionListView, IRibbonTabPageView
    {
        #region Members

        private ChequeRequisitionListViewPresenter _presenter;
        private ChequeRequisitionSearchBarView _searchBar;

        /// <summary>
        /// These permission flags are set once in OnLoad and never refreshed. OnLoad uses them for
        /// button visibility and ProcessSelection uses them for enablement, so a permission change
        /// only takes effect when the view is loaded again.
        /// </summary>
        private bool _canRequest;
        /// <summary>
        /// Lets the user modify or cancel requisitions raised by other employees, not only their
        /// own.
        /// </summary>
        private bool _canModifyAll;
        private bool _canApprove;
        /// <summary>
        /// The plain approve flag covers requisitions raised by others; this flag covers the user's
        /// own. ProcessSelection never combines the two for one mixed selection.
        /// </summary>
        private bool _canApproveSelfRequests;
        private bool _canIssue;
        private bool _canIssueSelfRequests;
        /// <summary>
        /// Without this flag a user can release only when every selected requisition is their own.
        /// </summary>
        private bool _canReleaseAll; //LP-1543

        #endregion

        #region Designer Members

        /// <summary>
        /// Holds the designer components created with this container; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarButtonItem createRequisitionBarButton;
        private DevExpress.XtraBars.BarButtonItem approveRequestBarButton;
        private DevExpress.XtraBars.BarButtonItem rejectRequestBarButton;
        private DevExpress.XtraBars.BarButtonItem issueChequeBarButton;
        private DevExpress.XtraBars.BarButtonItem cancelRequestBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPage chequeRequisitionRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup requisitionRibbonPageGroup;
        private DevExpress.XtraGrid.GridControl requisitionsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView requisitionsGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colRequiredOn;
        private DevExpress.XtraGrid.Columns.GridColumn colIsTrust;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colChequeNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingStage;
        private DevExpress.XtraGrid.Columns.GridColumn colDisbursementCategory;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colRequester;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit employeeLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colApprover;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        private DevExpress.XtraBars.BarButtonItem reloadBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit trustOfficeTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit statusLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem editRequisitionBarButton;
        private DevExpress.XtraBars.BarButtonItem markAsIssuedBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit requisitionTypeLookUpEdit;
        private System.Windows.Forms.BindingSource requisitionTypeBindingSource;
        private DevExpress.XtraBars.PopupMenu contextPopupMenu;
        private DevExpress.XtraBars.BarButtonItem printListbarButton;
        private DevExpress.XtraBars.BarButtonItem printRequisitionBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetDisplayName;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colRequestedDate;
        private DevExpress.XtraGrid.Columns.GridColumn colApprovedDate;
        private DevExpress.XtraGrid.Columns.GridColumn colIssuedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCodeName;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCode;
        private DevExpress.XtraGrid.Columns.GridColumn colTax;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colRequisitionTypeName;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentMethodName;
        private DevExpress.XtraGrid.Columns.GridColumn colPayToName;
        private DevExpress.XtraGrid.Columns.GridColumn colPayToAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colDueDate;
        private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
        /// <summary>
        /// Assigned cell by cell in CustomRowCellEdit, so only rows with a stored attachment show
        /// the link editor.
        /// </summary>
        private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
        private DevExpress.XtraBars.BarButtonItem releaseBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colReleasedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colReleasedDate;
        private DevExpress.XtraGrid.Columns.GridColumn colPreApproval;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountName;
        private DevExpress.XtraGrid.Columns.GridColumn colSortCode;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colWarning;

        #endregion

        #region Constructors

        public ChequeRequisitionListView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the resource caption replaces the designer's "Sort
            // Code" caption.
            colSortCode.Caption = UIResources.BSBCode;
            // Hands the requisitions grid view to the ItemListView base as its item view.
            ItemXtraGridView = requisitionsGridView;

        }
        #endregion

        #region IChequeRequisitionListView interface buddies

        /// <summary>
        /// injecting presenter
        /// </summary>
        [CreateNew]
        public ChequeRequisitionListViewPresenter Presenter
        {
            set
            {
                // The back-reference is set before anything else so the presenter can call the
                // view. The search bar is then built from the presenter's WorkItem, so the
                // presenter must already have a WorkItem when it is injected.
                _presenter = value;
                _presenter.View = this;
                _searchBar = _presenter.WorkItem.SmartParts.AddNew<ChequeRequisitionSearchBarView>();
                this.SearchBar = _searchBar;
            }
        }
        #endregion

        #region UI Events
        /// <summary>
        /// process initial checks and injections
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer no presenter is injected, so all presenter and permission work is
            // skipped.
            if (!DesignMode)
            {
                _presenter.OnViewReady();
                // The ribbon page is added to the shared main menu here and removed again in
                // OnPageDeactivate.
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(chequeRequisitionRibbonPage);

                //LP-1543
                _canRequest = new ChequeRequisitionPermission() {CanRequest = true}.IsGranted();
                // Each probe builds a permission with a single flag set and asks whether the
                // current identity is granted it, which yields one boolean per capability.
                _canModifyAll = new ChequeRequisitionPermission() {CanModifyAll = true}.IsGranted();
                _canApprove = new ChequeRequisitionPermission() {CanApprove = true}.IsGranted();
                _canApproveSelfRequests = new ChequeRequisitionPermission() {CanApproveSelfRequests = true}.IsGranted();
                _canReleaseAll = new ChequeRequisitionPermission(){CanReleaseAll = true}.IsGranted();
                _canIssue = new ChequeRequisitionPermission() {CanIssue = true}.IsGranted();
                _canIssueSelfRequests = new ChequeRequisitionPermission() {CanIssueSelfRequests = true}.IsGranted();

                // Visibility only hides commands the user can never use. Whether a visible command
                // can act on the current selection is decided separately in ProcessSelection.
                // Release, cancel and print keep their designer visibility.
                createRequisitionBarButton.Visibility = _canRequest
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                editRequisitionBarButton.Visibility = (_canRequest || _canModifyAll)
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                // Approve and reject share one visibility because both depend on the same pair of
                // approval permissions.
                approveRequestBarButton.Visibility = rejectRequestBarButton.Visibility = (_canApprove || _canApproveSelfRequests)
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                issueChequeBarButton.Visibility = markAsIssuedBarButton.Visibility = (_canIssue || _canIssueSelfRequests)
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                // Clicking an attachment link in the grid passes its URI to the presenter to open.
                attachmentItemHyperLinkEdit.OpenAttachment += (s, c) => _presenter.OpenAttachment(c.Uri);

                // Load saved layout, if fails, restore to default layout.
                var memoryStream = new MemoryStream();
                try
                {
                    requisitionsGridView.SaveLayoutToStream(memoryStream);
                    // When no layout has been saved yet, the grid keeps its designer layout.
                    if (config.ManageViewLayout != null)
                    {
                        requisitionsGridView.RestoreLayoutFromStream(new MemoryStream(config.ManageViewLayout));
                    }
                }
                catch
                {
                    // Saving left the stream positioned at its end, so it is rewound before the
                    // default layout is read back.
                    memoryStream.Position = 0;
                    requisitionsGridView.RestoreLayoutFromStream(memoryStream);
                }
                // The first search runs only after the layout is in place, so the loaded rows
                // appear in the restored columns and sort order.
                SearchBar.PerformSearch();
            }
        }
        /// <summary>
        /// Persisted settings for this view. OnApplySettings fills it with the stored config, or
        /// with a new empty one when nothing is stored.
        /// </summary>
        ChequeRequisitionListViewConfig config;
        protected override void OnApplySettings()
        {
            config = GetViewConfig<ChequeRequisitionListViewConfig>();
            if (config == null)
                config = new ChequeRequisitionListViewConfig();
        }
        protected override void OnSaveSettings()
        {
            // The grid's current layout is serialized to bytes and stored in the config, and
            // OnLoad later restores it from there.
            var memoryStream = new MemoryStream();
            requisitionsGridView.SaveLayoutToStream(memoryStream);
            config.ManageViewLayout = memoryStream.ToArray();
            SaveViewConfig(config);
        }
        /// <summary>
        /// Load the requisitions matching the search criteria
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // The search bar must supply ChequeRequisitionSearchCriteria; any other criteria type
            // makes this cast throw.
            _presenter.LoadData((ChequeRequisitionSearchCriteria)e.SearchCriteria);
        }
        /// <summary>
        /// Sync context menu of the grid with the shared ribbon control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShowContextMenu(ContextMenuEventArgs e)
        {
            // Each link of the designer popup menu is copied into the grid's shared popup, and its
            // BeginGroup flag is kept so separators appear where the designer placed them.
            contextPopupMenu.ItemLinks.Cast<BarItemLink>().ForEach(lnk => e.PopupMenu.ItemLinks.Add(lnk.Item, lnk.BeginGroup));
            base.OnShowContextMenu(e);
        }
        protected override void OnViewModeChanged(ListViewModes currentMode)
        {
            // When the list is hosted in manage mode, the search bar switches to its compact form.
            _searchBar.Compact = currentMode == ListViewModes.HostedManageMode;
            base.OnViewModeChanged(currentMode);
        }
        #endregion

        void IChequeRequisitionListView.OnUpdateLookUp(IList<ChequeRequisitionTypeInfo> requisitionTypes,
            IList<ChequeRequisitionStatusInfo> requisitionStatuses, IList<FormattedEmployee> employees)
        {
            // These binding sources feed the lookup editors, which turn stored IDs and values into
            // display names in the Type, Status, Requester, Approver and Released By columns.
            employeeBindingSource.DataSource = employees;
            statusBindingSource.DataSource = requisitionStatuses;
            requisitionTypeBindingSource.DataSource = requisitionTypes;
        }

        void IChequeRequisitionListView.OnUpdateData(IList<UIChequeRequisition> requisitions)
        {
            // All rows are shown on one page: PageInfo(0, Int32.MaxValue), with the row count
            // given as both the shown and the total count. Because Count is read, requisitions
            // must not be null.
            itemBindingSource.DataSource = requisitions;
            SetPageInfo(new PageInfo(0, Int32.MaxValue), requisitions.Count, requisitions.Count);
            // The new rows can change the selection, so command states are computed again.
            ProcessSelection();
        }

        #region Button events

        void createRequisitionBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.CreateRequisition();
        }

        async void approveRequestBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The button is disabled while the call is awaited so it cannot be run again for
                // the same rows. The finally block recomputes the correct state even if the call
                // throws or returns early.
                approveRequestBarButton.Enabled = false;
                var selected = GetSelected();

                // Each selected requisition's matter is checked before anything is sent. The first
                // refused matter shows a warning and stops the whole batch, so none of the
                // selection is approved. A requisition without an accounting matter passes a null
                // ID to the check.
                foreach (var requisition in selected)
                {
                    if (!_presenter.AccountingService.IsMatterPaymentRequestPermitted(requisition.AccountingMatter?.MatterID)) 
                    {
                        MessageBox.Show("A restriction is in place preventing the approval of requisitions for "+requisition.Matter.MatterNumber+". \nClient Status should be different.", "Requisition Restriction",MessageBoxButtons.OK, MessageBoxIcon.Warning); //LP-924
                        return;
                    }
                }
                await _presenter.ApproveRequisitions(selected);
            }
            finally
            {
                ProcessSelection();
            }
        }

        async void releaseBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Same pattern as approve: disable during the call, recompute in finally. As in
                // the modify handler, a requisition without a matter skips the restriction check.
                releaseBarButton.Enabled = false;
                var selected = GetSelected();
                 
                foreach (var requisition in selected)
                {
                    if (requisition.Matter != null && !_presenter.AccountingService.IsMatterPaymentRequestPermitted(requisition.Matter.MatterID)) //LP-924
                    {
                        MessageBox.Show("A restriction is in place preventing the release of requisitions for "+requisition.Matter.MatterNumber+". \nClient Status should be different.", "Requisition Restriction",MessageBoxButtons.OK, MessageBoxIcon.Warning); //LP-924
                        return;
                    }
                }
                await _presenter.ReleaseRequisitions(GetSelected());
            }
            finally
            {
                ProcessSelection();
            }
        }

        void rejectRequestBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Returns early when nothing is selected, and works on the first selected requisition
            // only.
            var selected = GetSelected();
            if (selected.Length == 0) return;
            if (selected.Length > 1) _presenter.MessageBoxService.Show(@"You may only reject 1 request at a time.", "Reject Payment Requisition"); //LP-917
            _presenter.RejectRequisition(GetSelected()[0]);
        }

        async void cancelRequestBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Uses the same disable, await and recompute pattern as approve. The presenter
                // receives the whole selection.
                cancelRequestBarButton.Enabled = false;
                await _presenter.CancelRequisitions(GetSelected());
            }
            finally
            {
                ProcessSelection();
            }
        }

        void issueChequeBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            var requisitions = GetSelected();
            // A single selection skips the grouping rules below and goes straight to the
            // presenter.
            if (requisitions.Length == 0) return;

            //LP-613
            if (requisitions.Length > 1)
            {
                //LP-1438
                //Disbursement requisitions can only be processed one at a time.
                if (requisitions.All(s => s.RequisitionType == (int)ChequeRequisitionType.MatterDisbursement))
                {
                    // Several MatterDisbursement requisitions are refused together; they must be
                    // recorded one at a time.
                    _presenter.MessageBoxService.Show(@"Requisitions of type " + EnumUtils.GetDisplayName(ChequeRequisitionType.MatterDisbursement) + @" can only be processed one at a time.",
                        "Issue Cheque", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //LP-1270
                //LP-1543 Added requisition type PaymentAuthority, PaymentCheque
                if (!requisitions.All(s => s.RequisitionType == (int)ChequeRequisitionType.TrustDeposit ||
                                           s.RequisitionType == (int)ChequeRequisitionType.TrustTaskCompleted ||
                                           s.RequisitionType == (int)ChequeRequisitionType.PaymentAuthority ||
                                           s.RequisitionType == (int)ChequeRequisitionType.PaymentCheque) &&
                    !requisitions.All(s => s.RequisitionType == (int)ChequeRequisitionType.OfficeDeposit) &&
                    !requisitions.All(s => s.RequisitionType == (int)ChequeRequisitionType.TrustDisbursement) &&
                    !requisitions.All(s => s.RequisitionType == (int)ChequeRequisitionType.OfficeDisbursement))
                {
                    // A multi-selection must fall entirely into one group: the trust group
                    // (TrustDeposit, TrustTaskCompleted, PaymentAuthority, PaymentCheque), all
                    // OfficeDeposit, all TrustDisbursement, or all OfficeDisbursement. For
                    // example, TrustDeposit plus PaymentCheque passes, while TrustDeposit plus
                    // OfficeDeposit gets this warning.
                    _presenter.MessageBoxService.Show(@"The selected requisitions must be all against the trust journal or all against the office journal.",
                        "Issue Cheque", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            _presenter.IssueCheque(requisitions);
        }

        void printChequesBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.ActionCatalog.Execute("O:Accounting.PrintOfficeCheques", WorkItem.Parent, this, null);
        }

        void printListbarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.PrintList();
        }

        /// <summary>
        /// Turns the grid's selected row handles into their bound requisition objects in selection
        /// order, the same way ProcessSelection builds its selection.
        /// </summary>
        UIChequeRequisition[] GetSelected()
        {
            return requisitionsGridView.GetSelectedRows().Select(handle => (UIChequeRequisition)requisitionsGridView.GetRow(handle)).ToArray();
        }

        async void reloadBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            await _presenter.ReloadData();
            // The button is not disabled during the reload; its state, like every other, is
            // recomputed once the new data is in.
            ProcessSelection();
        }

        async void markAsIssuedBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Asks for confirmation before marking requisitions as paid without postings; only an
            // explicit No cancels.
            if (DialogResult.No == _presenter.MessageBoxService.Show("Are you sure you want to mark the selected requisitions as paid without recording any postings?",
                                                                       "Mark As Issued",
                                                                       MessageBoxButtons.YesNo,
                                                                       MessageBoxIcon.Information))
                return;

            try
            {
                markAsIssuedBarButton.Enabled = false;
                await _presenter.MarkAsIssued(GetSelected());
            }
            finally
            {
                ProcessSelection();
            }
        }

        void editRequisitionBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Works on the first selected requisition. It is checked against the matter
            // restriction only when it has a matter.
            var selected = GetSelected();
            if (selected.Length == 0) return;
            if (selected.Length > 1) _presenter.MessageBoxService.Show(@"You may only issue 1 EFT at a time.", "Issue Payment");
            //LP-613
            if (selected[0].Matter != null)
            {
                if (!_presenter.AccountingService.IsMatterPaymentRequestPermitted(selected[0].Matter.MatterID))
                {
                    MessageBox.Show("A restriction is in place preventing the modification of requisitions for " + selected[0].Matter.MatterNumber + ". \nClient Status should be different.", "Requisition Restriction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            _presenter.ModifyRequisition(selected[0]);
        }

        void requisitionsGridControl_DoubleClick(object sender, EventArgs e)
        {
            // With no selection FirstOrDefault passes null, and the presenter decides what to do
            // with it.
            var selected = GetSelected();
            _presenter.OpenMatter(selected.FirstOrDefault());
        }


        void openMatterBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var selected = GetSelected();
            _presenter.OpenMatter(selected.FirstOrDefault());
        }

        #endregion

        void requisitionsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Every selection change recomputes all command states.
            ProcessSelection();
        }

        void printRequisitionBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Returns early when nothing is selected and prints the first selected requisition.
            var selected = GetSelected();
            if (selected.Length == 0) return;
            if (selected.Length > 1) _presenter.MessageBoxService.Show("You may only print 1 requisition at a time.", "Payment Requisition");
            _presenter.PrintRequisition(selected[0]);
        }

        /// <summary>
        /// Enable/disable functionalities and buttons based on the current selection.
        /// </summary>
        void ProcessSelection()
        {
            // All rules below compare each RequesterID with the current employee to tell the
            // user's own requisitions from others'. Release, set just after approve, needs every
            // row to be a pre-approval in Processing status, plus either the release-all flag or
            // every row being the user's own.
            UIChequeRequisition[] selection = requisitionsGridView.GetSelectedRows().Select(handle => (UIChequeRequisition)requisitionsGridView.GetRow(handle)).ToArray();
            var currentEmployeeId = BDIdentity.GetCurrent().Employee.EmployeeID;

            // Modify needs exactly one row that is neither Released nor Cancelled, and that row
            // must be the user's own unless the modify-all flag is set.
            editRequisitionBarButton.Enabled = (selection.Length == 1
                                                && selection[0].Status != (short)ChequeRequisitionStatus.Released
                                                && selection[0].Status != (short)ChequeRequisitionStatus.Cancelled
                                                && (selection[0].RequesterID == currentEmployeeId || _canModifyAll));
            printRequisitionBarButton.Enabled = (selection.Length > 0);

            // Approve needs every row to be Pending or Undefined. It also needs either the approve
            // flag with no row of the user's own, or the self-approve flag with every row of the
            // user's own. For example, one own row plus one other row fails both clauses and stays
            // disabled, even when the user holds both flags.
            approveRequestBarButton.Enabled = selection.Length > 0 && selection.All(cr => cr.Status == (short)ChequeRequisitionStatus.Pending || cr.Status == (short)ChequeRequisitionStatus.Undefined)
                                              && ((_canApprove && selection.All(ar => ar.RequesterID != currentEmployeeId))
                                                 || (_canApproveSelfRequests && selection.All(ar => ar.RequesterID == currentEmployeeId)));

            //LP-1543
            releaseBarButton.Enabled = (selection.Length > 0
                 && selection.All(cr => cr.PreApproval && cr.Status== (short)ChequeRequisitionStatus.Processing &&(_canReleaseAll  || selection.All(ar => ar.RequesterID == currentEmployeeId))));

            // Reject uses the same own-or-others rule as approve, but for exactly one row in
            // Pending, Processing or OnHold status.
            rejectRequestBarButton.Enabled = (selection.Length == 1)
                                              && (selection[0].Status == (short)ChequeRequisitionStatus.Pending || selection[0].Status == (short)ChequeRequisitionStatus.Processing || selection[0].Status == (short)ChequeRequisitionStatus.OnHold)
                                              && ((_canApprove && selection.All(ar => ar.RequesterID != currentEmployeeId))
                                                  || (_canApproveSelfRequests && selection.All(ar => ar.RequesterID == currentEmployeeId)));

            //LP-1270
            var recordPaymentEnable = selection.All(s => s.RequisitionType == (int)ChequeRequisitionType.TrustDeposit ||
                                                         s.RequisitionType == (int)ChequeRequisitionType.TrustTaskCompleted ||
                                                         s.RequisitionType == (int)ChequeRequisitionType.PaymentAuthority ||
                                                         s.RequisitionType == (int)ChequeRequisitionType.PaymentCheque) || //LP-1543
                                      selection.All(s => s.RequisitionType == (int)ChequeRequisitionType.OfficeDeposit) || //LP-1543
                                      selection.All(s => s.RequisitionType == (int)ChequeRequisitionType.TrustDisbursement) || //LP-1543
                                      selection.All(s => s.RequisitionType == (int)ChequeRequisitionType.OfficeDisbursement) || //LP-1543
                                      selection.All(s => s.RequisitionType == (int)ChequeRequisitionType.MatterDisbursement);

            //LP-1063 - Mark as paid.
            var enableMarkAsIssued = selection.Length > 0 && selection.All(s => (!s.PreApproval && s.Status == (short)ChequeRequisitionStatus.Processing) ||
                                                                               (s.PreApproval && s.Status == (short)ChequeRequisitionStatus.OnHold)) &&
                                     (_canIssue ||
                                      (_canIssueSelfRequests && selection.All(sr =>sr.RequesterID == currentEmployeeId)));
            // Both payment commands need two things. First, the selection must fit one type group:
            // the trust group, all OfficeDeposit, all TrustDisbursement, all OfficeDisbursement or
            // all MatterDisbursement. Second, every row must be either a non-pre-approval in
            // Processing or a pre-approval OnHold, with the issue flag or self-issue for a
            // selection that is entirely the user's own. An empty selection satisfies every
            // All(...) check but fails the Length > 0 test.
            markAsIssuedBarButton.Enabled = enableMarkAsIssued && recordPaymentEnable; //LP-1270 //LP-1543//LP-1621
            issueChequeBarButton.Enabled = enableMarkAsIssued && recordPaymentEnable;

            // Cancel needs every row to be Processing, Undefined, OnHold or Pending, and each row
            // must be the user's own unless the modify-all flag is set.
            cancelRequestBarButton.Enabled = (selection.Length > 0)
                                             && selection.All(cr => (cr.Status == (short)ChequeRequisitionStatus.Processing
                                                                     || cr.Status == (short)ChequeRequisitionStatus.Undefined
                                                                     || cr.Status == (short)ChequeRequisitionStatus.OnHold
                                                                     || cr.Status == (short)ChequeRequisitionStatus.Pending)
                                                                     && (cr.RequesterID == currentEmployeeId || _canModifyAll));
        }

        private void requisitionsGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Only the attachment column is changed. Rows with a blank StorageID get no attachment
            // editor, so they show no link.
            var cr = requisitionsGridView.GetRow(e.RowHandle) as UIChequeRequisition;
            if (cr != null && e.Column == colStorageID)
            {
                if (String.IsNullOrWhiteSpace(cr.StorageID))
                    e.RepositoryItem = null;
                else
                    e.RepositoryItem = attachmentItemHyperLinkEdit;
            }
        }

        #region IRibbonTabPageView members

        BarCheckItem IRibbonTabPageView.TabBarItem
        {
            // A new, unconfigured BarCheckItem is returned on every read.
            get { return new BarCheckItem(); }
        }

        void IRibbonTabPageView.OnPageActivate()
        {
            // The group is added only when the host provides this site, and only once, so repeated
            // activations do not duplicate it.
            if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                UIExtensionSite site = this._presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (!site.Contains(requisitionRibbonPageGroup))
                    site.Add(requisitionRibbonPageGroup);
            }
        }

        void IRibbonTabPageView.OnPageDeactivate()
        {
            // Removes the page that OnLoad added to the main menu, then removes the group that
            // OnPageActivate added. The Contains checks make repeated deactivation harmless.
            UIExtensionSite site = this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (site.Contains(chequeRequisitionRibbonPage))
                site.Remove(chequeRequisitionRibbonPage);

            if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                UIExtensionSite site1 = this._presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (site1 != null && site1.Contains(requisitionRibbonPageGroup))
                    site1.Remove(requisitionRibbonPageGroup);
            }
        }

        void IRibbonTabPageView.OnPageLoad()
        {
        }

        #endregion

        /// <summary>
        /// Data-contract config object whose ManageViewLayout holds the bytes written by
        /// SaveLayoutToStream.
        /// </summary>
        [DataContract]
        class ChequeRequisitionListViewConfig : BaseConfig
        {
            [DataMember]
            public byte[] ManageViewLayout { get; set; }
        }

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup for the ribbon page and its buttons with tooltips, the context menu, and
        /// the grid. The grid is read-only with multi-select and is sorted by RequiredOn ascending.
        /// Lookup editors map Type, Status and employee IDs to names. The account number column is
        /// unbound: with a null SWIFT code it shows the account number alone, otherwise the SWIFT
        /// code, a space, then the account number.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ChequeRequisitionListView));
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
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            this.chequeRequisitionRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.requisitionRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createRequisitionBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.editRequisitionBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printRequisitionBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.approveRequestBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.releaseBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.rejectRequestBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.issueChequeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.markAsIssuedBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cancelRequestBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.reloadBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printListbarButton = new DevExpress.XtraBars.BarButtonItem();
            this.requisitionsGridControl = new DevExpress.XtraGrid.GridControl();
            this.requisitionsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarning = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentMethodName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRequiredOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingStage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisbursementCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsTrust = new DevExpress.XtraGrid.Columns.GridColumn();
            this.requisitionTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.requisitionTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChequeNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.statusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colRequester = new DevExpress.XtraGrid.Columns.GridColumn();
            this.employeeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colApprover = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReleasedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRequestedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApprovedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIssuedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReleasedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxCodeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRequisitionTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayToName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSortCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayToAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new RepositoryItemAttachmentLink();
            this.colPreApproval = new DevExpress.XtraGrid.Columns.GridColumn();
            this.trustOfficeTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.contextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.openMatterBarButton = new DevExpress.XtraBars.BarButtonItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.requisitionsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trustOfficeTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIChequeRequisition);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.requisitionsGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Margin = new System.Windows.Forms.Padding(5);
            this.dataGridViewPanel.Size = new System.Drawing.Size(1362, 476);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.createRequisitionBarButton,
            this.approveRequestBarButton,
            this.rejectRequestBarButton,
            this.issueChequeBarButton,
            this.cancelRequestBarButton,
            this.reloadBarButton,
            this.editRequisitionBarButton,
            this.markAsIssuedBarButton,
            this.printListbarButton,
            this.printRequisitionBarButton,
            this.openMatterBarButton,
            this.releaseBarButton});
            this.contextualRibbonControl.Location = new System.Drawing.Point(5, 5);
            this.contextualRibbonControl.Margin = new System.Windows.Forms.Padding(5);
            this.contextualRibbonControl.MaxItemId = 19;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.chequeRequisitionRibbonPage});
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.ShowToolbarCustomizeItem = false;
            this.contextualRibbonControl.Size = new System.Drawing.Size(1364, 118);
            this.contextualRibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(5, 644);
            this.buttonPanel.Size = new System.Drawing.Size(1364, 33);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(5, 152);
            this.entityListPanel.Margin = new System.Windows.Forms.Padding(5);
            this.entityListPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.entityListPanel.Size = new System.Drawing.Size(1364, 492);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 5);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(5);
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(1364, 482);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Margin = new System.Windows.Forms.Padding(5);
            this.searchTabPage.Size = new System.Drawing.Size(1357, 475);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Margin = new System.Windows.Forms.Padding(5);
            this.selectedTabPage.Size = new System.Drawing.Size(894, 321);
            // 
            // chequeRequisitionRibbonPage
            // 
            this.chequeRequisitionRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.requisitionRibbonPageGroup});
            this.chequeRequisitionRibbonPage.Name = "chequeRequisitionRibbonPage";
            this.chequeRequisitionRibbonPage.Text = "Payment Requisition";
            // 
            // requisitionRibbonPageGroup
            // 
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.createRequisitionBarButton, true);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.editRequisitionBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.printRequisitionBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.approveRequestBarButton, true);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.releaseBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.rejectRequestBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.issueChequeBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.markAsIssuedBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.cancelRequestBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.reloadBarButton, true);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.printListbarButton);
            this.requisitionRibbonPageGroup.Name = "requisitionRibbonPageGroup";
            this.requisitionRibbonPageGroup.ShowCaptionButton = false;
            this.requisitionRibbonPageGroup.Text = "Payment Requisition";
            // 
            // createRequisitionBarButton
            // 
            this.createRequisitionBarButton.Caption = "Request Payment";
            this.createRequisitionBarButton.Id = 5;
            this.createRequisitionBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_New_16;
            this.createRequisitionBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_New_32;
            this.createRequisitionBarButton.Name = "createRequisitionBarButton";
            this.createRequisitionBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem1.Text = "Request Payment";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Create a payment requisition.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.createRequisitionBarButton.SuperTip = superToolTip1;
            this.createRequisitionBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createRequisitionBarButton_ItemClick);
            // 
            // editRequisitionBarButton
            // 
            this.editRequisitionBarButton.Caption = "Modify Requisition";
            this.editRequisitionBarButton.Id = 13;
            this.editRequisitionBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Edit_16;
            this.editRequisitionBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Edit_32;
            this.editRequisitionBarButton.Name = "editRequisitionBarButton";
            this.editRequisitionBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem2.Text = "Modify Requisition";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Modify a requisition. It will be marked as Pending for approval.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.editRequisitionBarButton.SuperTip = superToolTip2;
            this.editRequisitionBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editRequisitionBarButton_ItemClick);
            // 
            // printRequisitionBarButton
            // 
            this.printRequisitionBarButton.Caption = "Print Requisition";
            this.printRequisitionBarButton.Id = 16;
            this.printRequisitionBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Print_16;
            this.printRequisitionBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Print_32;
            this.printRequisitionBarButton.Name = "printRequisitionBarButton";
            this.printRequisitionBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printRequisitionBarButton_ItemClick);
            // 
            // approveRequestBarButton
            // 
            this.approveRequestBarButton.Caption = "Approve Request";
            this.approveRequestBarButton.Id = 6;
            this.approveRequestBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Approve_16;
            this.approveRequestBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Approve_32;
            this.approveRequestBarButton.Name = "approveRequestBarButton";
            this.approveRequestBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem3.Text = "Approve Request";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Approve the eft requisition. It will then become ready for issuance.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.approveRequestBarButton.SuperTip = superToolTip3;
            this.approveRequestBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.approveRequestBarButton_ItemClick);
            // 
            // releaseBarButton
            // 
            this.releaseBarButton.Caption = "Release Request";
            this.releaseBarButton.Id = 18;
            this.releaseBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Approve_16;
            this.releaseBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Approve_32;
            this.releaseBarButton.Name = "releaseBarButton";
            this.releaseBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.releaseBarButton_ItemClick);
            // 
            // rejectRequestBarButton
            // 
            this.rejectRequestBarButton.Caption = "Reject Request";
            this.rejectRequestBarButton.Id = 7;
            this.rejectRequestBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Reject_16;
            this.rejectRequestBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Reject_32;
            this.rejectRequestBarButton.Name = "rejectRequestBarButton";
            this.rejectRequestBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem4.Text = "Reject Request";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Reject a eft requisition request.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.rejectRequestBarButton.SuperTip = superToolTip4;
            this.rejectRequestBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rejectRequestBarButton_ItemClick);
            // 
            // issueChequeBarButton
            // 
            this.issueChequeBarButton.Caption = "Record Payment";
            this.issueChequeBarButton.Id = 9;
            this.issueChequeBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Issue_16;
            this.issueChequeBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Issue_32;
            this.issueChequeBarButton.Name = "issueChequeBarButton";
            this.issueChequeBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem5.Text = "Issue Cheque";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Mark a eft as issued. Allows the eft number to be automatically assigned or manua" +
                "lly specified.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.issueChequeBarButton.SuperTip = superToolTip5;
            this.issueChequeBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueChequeBarButton_ItemClick);
            // 
            // markAsIssuedBarButton
            // 
            this.markAsIssuedBarButton.Caption = "Mark As Paid";
            this.markAsIssuedBarButton.Id = 14;
            this.markAsIssuedBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_MarkIssued_16;
            this.markAsIssuedBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_MarkIssued_32;
            this.markAsIssuedBarButton.Name = "markAsIssuedBarButton";
            this.markAsIssuedBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem6.Text = "Mark As Issued";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Mark the payment requisition as issued, but not posting anything to journals.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.markAsIssuedBarButton.SuperTip = superToolTip6;
            this.markAsIssuedBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markAsIssuedBarButton_ItemClick);
            // 
            // cancelRequestBarButton
            // 
            this.cancelRequestBarButton.Caption = "Cancel Request";
            this.cancelRequestBarButton.Id = 10;
            this.cancelRequestBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Cancel_16;
            this.cancelRequestBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Cancel_32;
            this.cancelRequestBarButton.Name = "cancelRequestBarButton";
            this.cancelRequestBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem7.Text = "Cancel Request";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Mark the request as cancelled.";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.cancelRequestBarButton.SuperTip = superToolTip7;
            this.cancelRequestBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelRequestBarButton_ItemClick);
            // 
            // reloadBarButton
            // 
            this.reloadBarButton.Caption = "Reload Requisitions";
            this.reloadBarButton.Id = 12;
            this.reloadBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Refresh_16;
            this.reloadBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Refresh_32;
            this.reloadBarButton.Name = "reloadBarButton";
            this.reloadBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem8.Text = "Reload Requisitions";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Refresh the screen with any updates made by others.";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.reloadBarButton.SuperTip = superToolTip8;
            this.reloadBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButton_ItemClick);
            // 
            // printListbarButton
            // 
            this.printListbarButton.Caption = "Print Requisitions";
            this.printListbarButton.Id = 15;
            this.printListbarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer2;
            this.printListbarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer3;
            this.printListbarButton.Name = "printListbarButton";
            this.printListbarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            toolTipTitleItem9.Text = "Print Requisitions";
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = "Print the visible list in a report format.";
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.printListbarButton.SuperTip = superToolTip9;
            this.printListbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printListbarButton_ItemClick);
            // 
            // requisitionsGridControl
            // 
            this.requisitionsGridControl.DataSource = this.itemBindingSource;
            this.requisitionsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.requisitionsGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.requisitionsGridControl.Location = new System.Drawing.Point(0, 0);
            this.requisitionsGridControl.MainView = this.requisitionsGridView;
            this.requisitionsGridControl.Margin = new System.Windows.Forms.Padding(4);
            this.requisitionsGridControl.MenuManager = this.contextualRibbonControl;
            this.requisitionsGridControl.Name = "requisitionsGridControl";
            this.requisitionsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.employeeLookUpEdit,
            this.trustOfficeTextEdit,
            this.repositoryItemCheckEdit1,
            this.statusLookUpEdit,
            this.requisitionTypeLookUpEdit,
            this.attachmentItemHyperLinkEdit});
            this.requisitionsGridControl.Size = new System.Drawing.Size(1357, 475);
            this.requisitionsGridControl.TabIndex = 0;
            this.requisitionsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.requisitionsGridView,
            this.gridView2});
            this.requisitionsGridControl.DoubleClick += new System.EventHandler(this.requisitionsGridControl_DoubleClick);
            // 
            // requisitionsGridView
            // 
            this.requisitionsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.requisitionsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.requisitionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNotes,
            this.colWarning,
            this.colPaymentMethodName,
            this.colRequiredOn,
            this.colDescription,
            this.colBillingStage,
            this.colDisbursementCategory,
            this.colIsTrust,
            this.colTotalAmount,
            this.colAmount,
            this.colChequeNumber,
            this.colStatus,
            this.colRequester,
            this.colApprover,
            this.colReleasedBy,
            this.colTargetDisplayName,
            this.colRequestedDate,
            this.colApprovedDate,
            this.colIssuedOn,
            this.colReleasedDate,
            this.colTaxCodeName,
            this.colTaxCode,
            this.colTax,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedBy,
            this.colLastUpdatedOn,
            this.colRequisitionTypeName,
            this.colPayToName,
            this.colAccountName,
            this.colSortCode,
            this.colAccountNumber,
            this.colPayToAddress,
            this.colDueDate,
            this.colStorageID,
            this.colPreApproval});
            this.requisitionsGridView.CustomizationFormBounds = new System.Drawing.Rectangle(1101, 559, 322, 276);
            this.requisitionsGridView.DetailHeight = 437;
            this.requisitionsGridView.GridControl = this.requisitionsGridControl;
            this.requisitionsGridView.Name = "requisitionsGridView";
            this.requisitionsGridView.OptionsBehavior.ReadOnly = true;
            this.requisitionsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.requisitionsGridView.OptionsSelection.MultiSelect = true;
            this.requisitionsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.requisitionsGridView.OptionsView.ShowGroupPanel = false;
            this.requisitionsGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.requisitionsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRequiredOn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.requisitionsGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.requisitionsGridView_CustomRowCellEdit);
            this.requisitionsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.requisitionsGridView_SelectionChanged);
            // 
            // colNotes
            // 
            this.colNotes.Caption = "Notes";
            this.colNotes.FieldName = "Notes";
            this.colNotes.MinWidth = 25;
            this.colNotes.Name = "colNotes";
            this.colNotes.Width = 94;
            // 
            // colWarning
            // 
            this.colWarning.Caption = "Funds Warning";
            this.colWarning.FieldName = "Warning";
            this.colWarning.MinWidth = 25;
            this.colWarning.Name = "colWarning";
            this.colWarning.Width = 94;
            // 
            // colPaymentMethodName
            // 
            this.colPaymentMethodName.Caption = "Pay By";
            this.colPaymentMethodName.FieldName = "PaymentMethodName";
            this.colPaymentMethodName.MinWidth = 25;
            this.colPaymentMethodName.Name = "colPaymentMethodName";
            this.colPaymentMethodName.OptionsColumn.AllowEdit = false;
            this.colPaymentMethodName.Visible = true;
            this.colPaymentMethodName.VisibleIndex = 0;
            this.colPaymentMethodName.Width = 86;
            // 
            // colRequiredOn
            // 
            this.colRequiredOn.FieldName = "RequiredOn";
            this.colRequiredOn.MinWidth = 25;
            this.colRequiredOn.Name = "colRequiredOn";
            this.colRequiredOn.OptionsColumn.AllowEdit = false;
            this.colRequiredOn.Visible = true;
            this.colRequiredOn.VisibleIndex = 1;
            this.colRequiredOn.Width = 137;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.MinWidth = 25;
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 9;
            this.colDescription.Width = 239;
            // 
            // colBillingStage
            // 
            this.colBillingStage.Caption = "Billling Stage";
            this.colBillingStage.FieldName = "BillingStageName";
            this.colBillingStage.MinWidth = 25;
            this.colBillingStage.Name = "colBillingStage";
            this.colBillingStage.OptionsColumn.AllowEdit = false;
            this.colBillingStage.Visible = true;
            this.colBillingStage.VisibleIndex = 15;
            this.colBillingStage.Width = 239;
            // 
            // colDisbursementCategory
            // 
            this.colDisbursementCategory.Caption = "Category";
            this.colDisbursementCategory.FieldName = "DisbursementCategoryName";
            this.colDisbursementCategory.MinWidth = 25;
            this.colDisbursementCategory.Name = "colDisbursementCategory";
            this.colDisbursementCategory.OptionsColumn.AllowEdit = false;
            this.colDisbursementCategory.Visible = true;
            this.colDisbursementCategory.VisibleIndex = 16;
            this.colDisbursementCategory.Width = 239;
            // 
            // colIsTrust
            // 
            this.colIsTrust.Caption = "Type";
            this.colIsTrust.ColumnEdit = this.requisitionTypeLookUpEdit;
            this.colIsTrust.FieldName = "RequisitionType";
            this.colIsTrust.MinWidth = 25;
            this.colIsTrust.Name = "colIsTrust";
            this.colIsTrust.OptionsColumn.AllowEdit = false;
            this.colIsTrust.Visible = true;
            this.colIsTrust.VisibleIndex = 2;
            this.colIsTrust.Width = 76;
            // 
            // requisitionTypeLookUpEdit
            // 
            this.requisitionTypeLookUpEdit.AutoHeight = false;
            this.requisitionTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.requisitionTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.requisitionTypeLookUpEdit.DataSource = this.requisitionTypeBindingSource;
            this.requisitionTypeLookUpEdit.DisplayMember = "DisplayName";
            this.requisitionTypeLookUpEdit.Name = "requisitionTypeLookUpEdit";
            this.requisitionTypeLookUpEdit.NullText = "-";
            this.requisitionTypeLookUpEdit.ShowFooter = false;
            this.requisitionTypeLookUpEdit.ShowHeader = false;
            this.requisitionTypeLookUpEdit.ValueMember = "Value";
            // 
            // requisitionTypeBindingSource
            // 
            this.requisitionTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeRequisitionTypeInfo);
            // 
            // colTotalAmount
            // 
            this.colTotalAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmount.DisplayFormat.FormatString = "c2";
            this.colTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmount.FieldName = "TotalAmount";
            this.colTotalAmount.MinWidth = 25;
            this.colTotalAmount.Name = "colTotalAmount";
            this.colTotalAmount.OptionsColumn.AllowEdit = false;
            this.colTotalAmount.Visible = true;
            this.colTotalAmount.VisibleIndex = 8;
            this.colTotalAmount.Width = 92;
            // 
            // colAmount
            // 
            this.colAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount.DisplayFormat.FormatString = "c2";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "Amount";
            this.colAmount.MinWidth = 25;
            this.colAmount.Name = "colAmount";
            this.colAmount.OptionsColumn.AllowEdit = false;
            this.colAmount.Width = 134;
            // 
            // colChequeNumber
            // 
            this.colChequeNumber.FieldName = "Payment.ChequeNumber";
            this.colChequeNumber.MinWidth = 25;
            this.colChequeNumber.Name = "colChequeNumber";
            this.colChequeNumber.OptionsColumn.AllowEdit = false;
            this.colChequeNumber.Width = 112;
            // 
            // colStatus
            // 
            this.colStatus.ColumnEdit = this.statusLookUpEdit;
            this.colStatus.FieldName = "Status";
            this.colStatus.MinWidth = 25;
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.AllowEdit = false;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 10;
            this.colStatus.Width = 41;
            // 
            // statusLookUpEdit
            // 
            this.statusLookUpEdit.AutoHeight = false;
            this.statusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.statusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.statusLookUpEdit.DataSource = this.statusBindingSource;
            this.statusLookUpEdit.DisplayMember = "DisplayName";
            this.statusLookUpEdit.Name = "statusLookUpEdit";
            this.statusLookUpEdit.NullText = "-";
            this.statusLookUpEdit.ShowFooter = false;
            this.statusLookUpEdit.ShowHeader = false;
            this.statusLookUpEdit.ValueMember = "Value";
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeRequisitionStatusInfo);
            // 
            // colRequester
            // 
            this.colRequester.Caption = "Requester";
            this.colRequester.ColumnEdit = this.employeeLookUpEdit;
            this.colRequester.FieldName = "RequesterID";
            this.colRequester.MinWidth = 25;
            this.colRequester.Name = "colRequester";
            this.colRequester.OptionsColumn.AllowEdit = false;
            this.colRequester.Visible = true;
            this.colRequester.VisibleIndex = 11;
            this.colRequester.Width = 45;
            // 
            // employeeLookUpEdit
            // 
            this.employeeLookUpEdit.AutoHeight = false;
            this.employeeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.employeeLookUpEdit.DataSource = this.employeeBindingSource;
            this.employeeLookUpEdit.DisplayMember = "FullName";
            this.employeeLookUpEdit.Name = "employeeLookUpEdit";
            this.employeeLookUpEdit.NullText = "-";
            this.employeeLookUpEdit.NullValuePrompt = "-";
            this.employeeLookUpEdit.ShowFooter = false;
            this.employeeLookUpEdit.ShowHeader = false;
            this.employeeLookUpEdit.ValueMember = "EmployeeID";
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // colApprover
            // 
            this.colApprover.Caption = "Approver";
            this.colApprover.ColumnEdit = this.employeeLookUpEdit;
            this.colApprover.FieldName = "ApproverID";
            this.colApprover.MinWidth = 25;
            this.colApprover.Name = "colApprover";
            this.colApprover.OptionsColumn.AllowEdit = false;
            this.colApprover.Visible = true;
            this.colApprover.VisibleIndex = 12;
            this.colApprover.Width = 72;
            // 
            // colReleasedBy
            // 
            this.colReleasedBy.Caption = "Released By";
            this.colReleasedBy.ColumnEdit = this.employeeLookUpEdit;
            this.colReleasedBy.FieldName = "ReleasedByID";
            this.colReleasedBy.MinWidth = 25;
            this.colReleasedBy.Name = "colReleasedBy";
            this.colReleasedBy.Visible = true;
            this.colReleasedBy.VisibleIndex = 13;
            this.colReleasedBy.Width = 64;
            // 
            // colTargetDisplayName
            // 
            this.colTargetDisplayName.Caption = "For";
            this.colTargetDisplayName.FieldName = "TargetDisplayName";
            this.colTargetDisplayName.MinWidth = 25;
            this.colTargetDisplayName.Name = "colTargetDisplayName";
            this.colTargetDisplayName.OptionsColumn.AllowEdit = false;
            this.colTargetDisplayName.Visible = true;
            this.colTargetDisplayName.VisibleIndex = 7;
            this.colTargetDisplayName.Width = 137;
            // 
            // colRequestedDate
            // 
            this.colRequestedDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colRequestedDate.FieldName = "RequestedDate";
            this.colRequestedDate.MinWidth = 25;
            this.colRequestedDate.Name = "colRequestedDate";
            this.colRequestedDate.OptionsColumn.AllowEdit = false;
            this.colRequestedDate.Width = 94;
            // 
            // colApprovedDate
            // 
            this.colApprovedDate.FieldName = "ApprovedDate";
            this.colApprovedDate.MinWidth = 25;
            this.colApprovedDate.Name = "colApprovedDate";
            this.colApprovedDate.OptionsColumn.AllowEdit = false;
            this.colApprovedDate.Width = 94;
            // 
            // colIssuedOn
            // 
            this.colIssuedOn.FieldName = "IssuedOn";
            this.colIssuedOn.MinWidth = 25;
            this.colIssuedOn.Name = "colIssuedOn";
            this.colIssuedOn.OptionsColumn.AllowEdit = false;
            this.colIssuedOn.Width = 94;
            // 
            // colReleasedDate
            // 
            this.colReleasedDate.Caption = "Released On";
            this.colReleasedDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colReleasedDate.FieldName = "ReleasedDate";
            this.colReleasedDate.MinWidth = 25;
            this.colReleasedDate.Name = "colReleasedDate";
            this.colReleasedDate.Width = 185;
            // 
            // colTaxCodeName
            // 
            this.colTaxCodeName.FieldName = "TaxCodeName";
            this.colTaxCodeName.MinWidth = 25;
            this.colTaxCodeName.Name = "colTaxCodeName";
            this.colTaxCodeName.OptionsColumn.AllowEdit = false;
            this.colTaxCodeName.Width = 94;
            // 
            // colTaxCode
            // 
            this.colTaxCode.FieldName = "TaxCode";
            this.colTaxCode.MinWidth = 25;
            this.colTaxCode.Name = "colTaxCode";
            this.colTaxCode.OptionsColumn.AllowEdit = false;
            this.colTaxCode.Width = 94;
            // 
            // colTax
            // 
            this.colTax.DisplayFormat.FormatString = "c2";
            this.colTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTax.FieldName = "Tax";
            this.colTax.MinWidth = 25;
            this.colTax.Name = "colTax";
            this.colTax.OptionsColumn.AllowEdit = false;
            this.colTax.Width = 94;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.MinWidth = 25;
            this.colCreatedOn.Name = "colCreatedOn";
            this.colCreatedOn.OptionsColumn.AllowEdit = false;
            this.colCreatedOn.Width = 94;
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.MinWidth = 25;
            this.colCreatedBy.Name = "colCreatedBy";
            this.colCreatedBy.OptionsColumn.AllowEdit = false;
            this.colCreatedBy.Width = 94;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.MinWidth = 25;
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.OptionsColumn.AllowEdit = false;
            this.colLastUpdatedBy.Width = 94;
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.MinWidth = 25;
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.OptionsColumn.AllowEdit = false;
            this.colLastUpdatedOn.Width = 94;
            // 
            // colRequisitionTypeName
            // 
            this.colRequisitionTypeName.FieldName = "RequisitionTypeName";
            this.colRequisitionTypeName.MinWidth = 25;
            this.colRequisitionTypeName.Name = "colRequisitionTypeName";
            this.colRequisitionTypeName.OptionsColumn.AllowEdit = false;
            this.colRequisitionTypeName.Width = 94;
            // 
            // colPayToName
            // 
            this.colPayToName.Caption = "Pay To";
            this.colPayToName.FieldName = "PayToName";
            this.colPayToName.MinWidth = 25;
            this.colPayToName.Name = "colPayToName";
            this.colPayToName.OptionsColumn.AllowEdit = false;
            this.colPayToName.Visible = true;
            this.colPayToName.VisibleIndex = 3;
            this.colPayToName.Width = 86;
            // 
            // colAccountName
            // 
            this.colAccountName.Caption = "Account Name";
            this.colAccountName.FieldName = "Payment.AccountName";
            this.colAccountName.MinWidth = 25;
            this.colAccountName.Name = "colAccountName";
            this.colAccountName.OptionsColumn.AllowEdit = false;
            this.colAccountName.Visible = true;
            this.colAccountName.VisibleIndex = 4;
            this.colAccountName.Width = 117;
            // 
            // colSortCode
            // 
            this.colSortCode.Caption = "Sort Code";
            this.colSortCode.FieldName = "Payment.BSBCode";
            this.colSortCode.MinWidth = 25;
            this.colSortCode.Name = "colSortCode";
            this.colSortCode.OptionsColumn.AllowEdit = false;
            this.colSortCode.Visible = true;
            this.colSortCode.VisibleIndex = 5;
            this.colSortCode.Width = 117;
            // 
            // colAccountNumber
            // 
            this.colAccountNumber.Caption = "Account Number";
            this.colAccountNumber.UnboundDataType = typeof(string);
            this.colAccountNumber.UnboundExpression = "Iif(IsNull([Payment.SWIFTCode]), [Payment.AccountNumber], [Payment.SWIFTCode] +\' " +
        "\'+[Payment.AccountNumber])";
            this.colAccountNumber.FieldName = "Payment.AccountNumberSwiftCode";
            this.colAccountNumber.MinWidth = 25;
            this.colAccountNumber.Name = "colAccountNumber";
            this.colAccountNumber.OptionsColumn.AllowEdit = false;
            this.colAccountNumber.Visible = true;
            this.colAccountNumber.VisibleIndex = 6;
            this.colAccountNumber.Width = 117;
            // 
            // colPayToAddress
            // 
            this.colPayToAddress.Caption = "Pay To Address";
            this.colPayToAddress.FieldName = "PayToAddress";
            this.colPayToAddress.MinWidth = 25;
            this.colPayToAddress.Name = "colPayToAddress";
            this.colPayToAddress.OptionsColumn.AllowEdit = false;
            this.colPayToAddress.Width = 94;
            // 
            // colDueDate
            // 
            this.colDueDate.FieldName = "DueDate";
            this.colDueDate.MinWidth = 25;
            this.colDueDate.Name = "colDueDate";
            this.colDueDate.OptionsColumn.AllowEdit = false;
            this.colDueDate.Width = 94;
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
            // colPreApproval
            // 
            this.colPreApproval.Caption = "Hold";
            this.colPreApproval.FieldName = "PreApproval";
            this.colPreApproval.MinWidth = 25;
            this.colPreApproval.Name = "colPreApproval";
            this.colPreApproval.ToolTip = "Hold until released";
            this.colPreApproval.Width = 94;
            // 
            // trustOfficeTextEdit
            // 
            this.trustOfficeTextEdit.AutoHeight = false;
            this.trustOfficeTextEdit.Name = "trustOfficeTextEdit";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "";
            this.repositoryItemCheckEdit1.DisplayValueChecked = "Trust";
            this.repositoryItemCheckEdit1.DisplayValueGrayed = "-";
            this.repositoryItemCheckEdit1.DisplayValueUnchecked = "Office";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gridView2
            // 
            this.gridView2.DetailHeight = 437;
            this.gridView2.GridControl = this.requisitionsGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // contextPopupMenu
            // 
            this.contextPopupMenu.ItemLinks.Add(this.editRequisitionBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.printRequisitionBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.approveRequestBarButton, true);
            this.contextPopupMenu.ItemLinks.Add(this.rejectRequestBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.issueChequeBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.markAsIssuedBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.cancelRequestBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.reloadBarButton, true);
            this.contextPopupMenu.ItemLinks.Add(this.printListbarButton);
            this.contextPopupMenu.ItemLinks.Add(this.createRequisitionBarButton);
            this.contextPopupMenu.ItemLinks.Add(this.openMatterBarButton, true);
            this.contextPopupMenu.Name = "contextPopupMenu";
            this.contextPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // openMatterBarButton
            // 
            this.openMatterBarButton.Caption = "Open Matter";
            this.openMatterBarButton.Id = 17;
            this.openMatterBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Matter_Select_16;
            this.openMatterBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Matters_32;
            this.openMatterBarButton.Name = "openMatterBarButton";
            this.openMatterBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButton_ItemClick);
            // 
            // ChequeRequisitionListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ChequeRequisitionListView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(1374, 682);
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
            ((System.ComponentModel.ISupportInitialize)(this.requisitionsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trustOfficeTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
