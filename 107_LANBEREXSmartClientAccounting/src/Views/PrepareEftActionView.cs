/*
 * Shows EFT payments for one account in a grouped, multi-select DevExpress grid, lets the user
 * export the selected ones to a bank file, and lets the user mark them as processed or for
 * reprocessing. The presenter is injected through the Presenter setter, which links it back to
 * this view, and OnLoad then calls its OnViewReady. SetContext stores the account, and activating
 * the ribbon page runs LoadData, which builds the search criteria and asks the presenter for
 * payments. OnUpdateData and OnUpdateLookUp rebind the grid and the status lookup. Each selection
 * change recomputes which action buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;


namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// A View for preparing EFT payments
    /// </summary>
    public class PrepareEftActionView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IRibbonTabPageView
    {
        /// <summary>
        /// Assigned only through the Presenter setter; every handler that calls into the presenter
        /// depends on it being injected first.
        /// </summary>
        private PrepareEftActionViewPresenter _presenter;
        /// <summary>
        /// Stays 0 until SetContext is called, and LoadData copies whatever value is here into the
        /// criteria.
        /// </summary>
        private long _accountId = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrepareEftActionView"/> class.
        /// </summary>
        public PrepareEftActionView()
        {
            InitializeComponent();
            // Binding the panel's Enabled to the checkbox greys out both date pickers whenever the
            // date filter is off, matching LoadData, which ignores them in that case.
            dateCriteriaPanel.DataBindings.Add("Enabled", dateCriteriaCheckBox, "Checked");
            processDateEdit.DateTime = DateTime.Today;
            minEntryDatePicker.DateTime = DateTime.Today;
            maxEntryDatePicker.DateTime = DateTime.Today;
        }

        /// <summary>
        /// Injected by the CompositeUI container; RunConfigUI uses it to create a child work item
        /// for the export dialog.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Setting _disposed lets OnPageActivate skip work on a view whose controls are already
        /// gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            _disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The setter also assigns the presenter's View, so the presenter can reach this view.
        /// </summary>
        [CreateNew]
        public PrepareEftActionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        /// <summary>
        /// Only stores the account id; the grid changes on the next LoadData, for example when the
        /// page is activated.
        /// </summary>
        public void SetContext(long accountId)
        {
            _accountId = accountId;
        }

        /// <summary>
        /// Rebuilds the criteria from the current filter controls. With "Show Processed Payments"
        /// ticked it searches for both Processed and Requested statuses, otherwise only Requested.
        /// Dates apply only when the date checkbox is ticked.
        /// </summary>
        public void LoadData()
        {
            this.criteria = new PaymentSearchCriteria();
            this.criteria.AccountID = _accountId;
            if (dateCriteriaCheckBox.Checked)
            {
                this.criteria.IssueDateFrom = minEntryDatePicker.DateTime;
                this.criteria.IssueDateTo = maxEntryDatePicker.DateTime;
            }
            if (includeIssuedCheckEdit.Checked)
            {
                this.criteria.EftProcessStatuses = new EftProcessStatus[] { EftProcessStatus.Processed, EftProcessStatus.Requested };
            }
            else
            {
                this.criteria.EftProcessStatuses = new EftProcessStatus[] { EftProcessStatus.Requested };
            }
            ReloadData();
        }

        public void OnUpdateLookUp(IList<EftProcessStatusInfo> eftProcessStatus)
        {
            eftStatusTypeInfoBindingSource.DataSource = eftProcessStatus;
        }

        /// <summary>
        /// After the rows are rebound, the selection is re-read so the button states match the new
        /// data.
        /// </summary>
        public void OnUpdateData(IList<FormattedPayment> cheques)
        {
            paymentsBindingSource.DataSource = cheques;
            ProcessSelection();
        }

        /// <summary>
        /// Reuses the criteria from the last LoadData, so filter edits made since the last search
        /// are ignored until Search is pressed.
        /// </summary>
        private void reloadChequesBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReloadData();
        }

        /// <summary>
        /// Null until the first LoadData; while null, ReloadData does nothing.
        /// </summary>
        private PaymentSearchCriteria criteria;

        /// <summary>
        /// Gets the selected payments.
        /// </summary>
        /// <returns>The list of selected payments</returns>
        private IList<FormattedPayment> GetSelectedPayments()
        {
            // Group row handles are skipped because the view groups by one column. OfType drops
            // handles that yield no FormattedPayment, and Distinct removes repeated rows.
            return paymentGridView.GetSelectedRows().Where(handle => !paymentGridView.IsGroupRow(handle)).Select(handle => paymentGridView.GetRow(handle)).OfType<FormattedPayment>().Distinct().ToList<FormattedPayment>();
        }

        /// <summary>
        /// Popup context menu for the grid.
        /// </summary>
        /// <param name="sender">event source - Grid view.</param>
        /// <param name="e">not used.</param>
        private void chequeGridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            //only show the menu when right clicking on a cell
            if (e.HitInfo.InRowCell == true)
            {
                // Suppresses the grid's built-in menu so the custom popup is shown instead.
                e.Allow = false;

                gridContextPopupMenu.ShowPopup(e.Point);
            }
         }

        /// <summary>
        /// Set in Dispose and checked in OnPageActivate.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Shows the export dialog, and export the selected cheques.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void printSelectedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A null exporter means the dialog was cancelled, so nothing is exported.
            var exporter = RunConfigUI();
            if (exporter != null)
            {
                ExportFile(exporter);
            }
        }

        public SelbeRa.SmartClient.Accounting.Interface.IBankTransactionFileExporter RunConfigUI()
        {
            // Each call creates a new child work item that hosts a fresh export view.
            WorkItem bankTransactionExportExportWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            FileBasedBankTransactionExportView view =
                bankTransactionExportExportWorkItem.SmartParts.AddNew<FileBasedBankTransactionExportView>();

            // The 16x16 application icon is converted to an icon handle for the dialog's title
            // bar.
            Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());

            // The window is modal, so this call returns only after the user closes the dialog,
            // when Cancelled and ExportTo can be read.
            bankTransactionExportExportWorkItem.Workspaces["ModalWindows"].Show(view,
                new WindowSmartPartInfo { Title = "Export Bank File", Modal = true, Icon = icon });

            if (view.Cancelled)
            {
                return null;
            }
            
            return view.ExportTo;
        }

        /// <summary>
        /// Passes the process date, the batch description (limited to 12 characters by the editor),
        /// the selected payments and the chosen exporter to the presenter, then refreshes with the
        /// last criteria.
        /// </summary>
        private void ExportFile(SelbeRa.SmartClient.Accounting.Interface.IBankTransactionFileExporter exporter)
        {
            IList<FormattedPayment> allSelectedPayments = GetSelectedPayments();
            _presenter.ExportFile(processDateEdit.DateTime, this.batchMemoEdit.Text, allSelectedPayments, exporter);
            ReloadData();
        }

        /// <summary>       
        /// Process grid selection change to determine which button to activate.
        /// </summary>
        private void ProcessSelection()
        {
            // Statuses are compared as shorts against the enum values. Only a payment whose status
            // equals Requested reaches the second test, which clears the re-export flag when that
            // status differs from Processed. With an empty selection both flags stay true, so all
            // three buttons are enabled.
            IList<FormattedPayment> allSelectedpayments = GetSelectedPayments();

            bool isAllPrintable = true;
            bool isAllReprintable = true;
            foreach (FormattedPayment cheque in allSelectedpayments)
            {
                if ((cheque).EftProcessStatus != (short)EftProcessStatus.Requested)
                {
                    isAllPrintable = false;
                }
                else if ((cheque).EftProcessStatus != (short)EftProcessStatus.Processed)
                {
                    isAllReprintable = false;
                }
            }

            //enable/disable action buttons depending on the selection made.
            exportAbaBarButton.Enabled = isAllPrintable;
            markForReprintBarButton.Enabled = isAllReprintable;
            markAsPrintedBarButton.Enabled = isAllPrintable;
        }

        /// <summary>
        /// Gives the host the check item that represents this page's tab.
        /// </summary>
        BarCheckItem IRibbonTabPageView.TabBarItem { get { return tabBarCheckItem; } }

        /// <summary>
        /// Event handler called when the page is activated.
        /// </summary>
        void IRibbonTabPageView.OnPageActivate()
        {
            if (_disposed)
                return;

            // The action group is added to the contextual ribbon site only while the page is
            // active, and OnPageDeactivate removes it again. The view's own ribbon control is
            // hidden.
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(prepareChequeRibbonPageGroup);
            LoadData();
        }

        void IRibbonTabPageView.OnPageDeactivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(prepareChequeRibbonPageGroup);
        }

        /// <summary>
        /// This event handler is not used.
        /// </summary>
        void IRibbonTabPageView.OnPageLoad()
        {
        }

        /// <summary>
        /// Marks the selection as processed through the presenter, then reloads with the stored
        /// criteria so the status changes show.
        /// </summary>
        private void markAsPrintedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            IList<FormattedPayment> allSelectedPayments = GetSelectedPayments();
            _presenter.MarkAsProcessed(allSelectedPayments);
            ReloadData();
        }

        /// <summary>
        /// Same flow as marking as exported, but asks the presenter to mark the selection for
        /// reprocessing.
        /// </summary>
        private void markForReprintBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            IList<FormattedPayment> allSelectedPayments = GetSelectedPayments();
            _presenter.MarkForReprocess(allSelectedPayments);
            ReloadData();
        }

        /// <summary>
        /// Unlike the reload button, this re-reads every filter control before searching.
        /// </summary>
        private void searchDropDownButton_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void ReloadData()
        {
            if (this.criteria == null)
            {
                return;
            }
            _presenter.FindPayments(criteria);
        }

        /// <summary>
        /// Wired to the grid view in InitializeComponent.
        /// </summary>
        private void chequeGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProcessSelection();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource paymentsBindingSource;
        private DevExpress.XtraBars.PopupMenu gridContextPopupMenu;
        private System.Windows.Forms.BindingSource eftStatusTypeInfoBindingSource;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.BarButtonItem markAsPrintedBarButton;
        private DevExpress.XtraBars.BarButtonItem exportAbaBarButton;
        private DevExpress.XtraBars.BarButtonItem markForReprintBarButton;
        private DevExpress.XtraBars.BarButtonItem reloadChequesBarButton;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup prepareChequeRibbonPageGroup;
        private DevExpress.XtraEditors.PanelControl mainPanelControl;
        private DevExpress.XtraGrid.GridControl paymentGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView paymentGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionDate;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityName;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colSummary;
        private DevExpress.XtraGrid.Columns.GridColumn colLongSummary;
        private DevExpress.XtraGrid.Columns.GridColumn colMemo;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount1;
        private DevExpress.XtraGrid.Columns.GridColumn colEftProcessStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit eftProcessStatusLookUpEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit employeeLookUpEdit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
        /// <summary>
        /// Holds both date pickers; its Enabled state follows the date checkbox through the binding
        /// set up in the constructor.
        /// </summary>
        private System.Windows.Forms.Panel dateCriteriaPanel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit maxEntryDatePicker;
        private DevExpress.XtraEditors.DateEdit minEntryDatePicker;
        private DevExpress.XtraEditors.CheckEdit includeIssuedCheckEdit;
        private DevExpress.XtraEditors.DropDownButton searchDropDownButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit processDateEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colEFTReference;
        /// <summary>
        /// Its text becomes the batch description passed to the presenter on export.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit batchMemoEdit;

        /// <summary>
        /// Builds the layout. The grid is read-only and multi-select, groups by one column and
        /// sorts by status and then date. The status column shows DisplayName from the lookup,
        /// matched on Value. The action buttons are wired to the click handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrepareEftActionView));
            this.paymentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridContextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.eftStatusTypeInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.markAsPrintedBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportAbaBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.markForReprintBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.reloadChequesBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.prepareChequeRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.mainPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.searchDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.includeIssuedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaPanel = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.maxEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.minEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.paymentGridControl = new DevExpress.XtraGrid.GridControl();
            this.paymentGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEFTReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLongSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEftProcessStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.eftProcessStatusLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.employeeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.batchMemoEdit = new DevExpress.XtraEditors.TextEdit();
            this.processDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftStatusTypeInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).BeginInit();
            this.mainPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeIssuedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
            this.dateCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftProcessStatusLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.batchMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.processDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.processDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // paymentsBindingSource
            // 
            this.paymentsBindingSource.DataSource = typeof(FormattedPayment);
            // 
            // gridContextPopupMenu
            // 
            this.gridContextPopupMenu.Name = "gridContextPopupMenu";
            // 
            // eftStatusTypeInfoBindingSource
            // 
            this.eftStatusTypeInfoBindingSource.DataSource = typeof(ChequeStatusTypeInfo);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.markAsPrintedBarButton,
            this.exportAbaBarButton,
            this.markForReprintBarButton,
            this.reloadChequesBarButton,
            this.tabBarCheckItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 7;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(743, 117);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl.Visible = false;
            // 
            // markAsPrintedBarButton
            // 
            this.markAsPrintedBarButton.Caption = "Mark As Exported";
            this.markAsPrintedBarButton.Glyph = Properties.Resources.Cheque_MarkIssued_16;
            this.markAsPrintedBarButton.Id = 0;
            this.markAsPrintedBarButton.LargeGlyph = Properties.Resources.Cheque_MarkIssued_32;
            this.markAsPrintedBarButton.Name = "markAsPrintedBarButton";
            this.markAsPrintedBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.markAsPrintedBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markAsPrintedBarButton_ItemClick);
            // 
            // exportAbaBarButton
            // 
            this.exportAbaBarButton.Caption = "Export File";
            this.exportAbaBarButton.Glyph = Properties.Resources.Cheque_Print_16;
            this.exportAbaBarButton.Id = 1;
            this.exportAbaBarButton.LargeGlyph = Properties.Resources.Cheque_Print_32;
            this.exportAbaBarButton.Name = "exportBarButton";
            this.exportAbaBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.exportAbaBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printSelectedBarButton_ItemClick);
            // 
            // markForReprintBarButton
            // 
            this.markForReprintBarButton.Caption = "Mark For Re-export";
            this.markForReprintBarButton.Glyph = Properties.Resources.Cheque_Reprint_16;
            this.markForReprintBarButton.Id = 4;
            this.markForReprintBarButton.LargeGlyph = Properties.Resources.Cheque_Reprint_32;
            this.markForReprintBarButton.Name = "markForReprintBarButton";
            this.markForReprintBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.markForReprintBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markForReprintBarButton_ItemClick);
            // 
            // reloadChequesBarButton
            // 
            this.reloadChequesBarButton.Caption = "Reload Payments";
            this.reloadChequesBarButton.Glyph = Properties.Resources.replace2;
            this.reloadChequesBarButton.Id = 5;
            this.reloadChequesBarButton.LargeGlyph = Properties.Resources.replace2;
            this.reloadChequesBarButton.Name = "reloadChequesBarButton";
            this.reloadChequesBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipTitleItem1.Text = "Reload Payments";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Refresh this screen from the latest list of EFT payments in the database.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.reloadChequesBarButton.SuperTip = superToolTip1;
            this.reloadChequesBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadChequesBarButton_ItemClick);
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Prepare EFT";
            this.tabBarCheckItem.Glyph = IconResources.ExportABA_16;
            this.tabBarCheckItem.Id = 6;
            this.tabBarCheckItem.LargeGlyph = IconResources.ExportABA_32;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.prepareChequeRibbonPageGroup});
            this.ribbonPage.Name = "ribbonPage";
            this.ribbonPage.Text = "Prepare EFT";
            // 
            // prepareChequeRibbonPageGroup
            // 
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.exportAbaBarButton);
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.markAsPrintedBarButton, true);
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.markForReprintBarButton);
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.reloadChequesBarButton, true);
            this.prepareChequeRibbonPageGroup.Name = "prepareChequeRibbonPageGroup";
            this.prepareChequeRibbonPageGroup.ShowCaptionButton = false;
            this.prepareChequeRibbonPageGroup.Text = "Prepare EFT";
            // 
            // mainPanelControl
            // 
            this.mainPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mainPanelControl.Controls.Add(this.groupControl2);
            this.mainPanelControl.Controls.Add(this.paymentGridControl);
            this.mainPanelControl.Controls.Add(this.groupControl1);
            this.mainPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanelControl.Location = new System.Drawing.Point(0, 117);
            this.mainPanelControl.Name = "mainPanelControl";
            this.mainPanelControl.Size = new System.Drawing.Size(743, 447);
            this.mainPanelControl.TabIndex = 0;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.searchDropDownButton);
            this.groupControl2.Controls.Add(this.includeIssuedCheckEdit);
            this.groupControl2.Controls.Add(this.dateCriteriaCheckBox);
            this.groupControl2.Controls.Add(this.dateCriteriaPanel);
            this.groupControl2.Location = new System.Drawing.Point(3, 102);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(737, 69);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "Payment Filter";
            // 
            // searchDropDownButton
            // 
            this.searchDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.searchDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("searchDropDownButton.Image")));
            this.searchDropDownButton.Location = new System.Drawing.Point(599, 32);
            this.searchDropDownButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.searchDropDownButton.Name = "searchDropDownButton";
            this.searchDropDownButton.Size = new System.Drawing.Size(86, 23);
            this.searchDropDownButton.TabIndex = 4;
            this.searchDropDownButton.Text = "Search";
            this.searchDropDownButton.Click += new System.EventHandler(this.searchDropDownButton_Click);
            // 
            // includeIssuedCheckEdit
            // 
            this.includeIssuedCheckEdit.Location = new System.Drawing.Point(401, 33);
            this.includeIssuedCheckEdit.Name = "includeIssuedCheckEdit";
            this.includeIssuedCheckEdit.Properties.Caption = "Show &Processed Payments";
            this.includeIssuedCheckEdit.Size = new System.Drawing.Size(178, 19);
            this.includeIssuedCheckEdit.TabIndex = 3;
            // 
            // dateCriteriaCheckBox
            // 
            this.dateCriteriaCheckBox.Location = new System.Drawing.Point(17, 33);
            this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
            this.dateCriteriaCheckBox.Properties.Caption = "&Date Range:";
            this.dateCriteriaCheckBox.Size = new System.Drawing.Size(85, 19);
            this.dateCriteriaCheckBox.TabIndex = 0;
            // 
            // dateCriteriaPanel
            // 
            this.dateCriteriaPanel.Controls.Add(this.labelControl1);
            this.dateCriteriaPanel.Controls.Add(this.maxEntryDatePicker);
            this.dateCriteriaPanel.Controls.Add(this.minEntryDatePicker);
            this.dateCriteriaPanel.Location = new System.Drawing.Point(139, 32);
            this.dateCriteriaPanel.Name = "dateCriteriaPanel";
            this.dateCriteriaPanel.Size = new System.Drawing.Size(232, 21);
            this.dateCriteriaPanel.TabIndex = 16;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(106, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(18, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "and";
            // 
            // maxEntryDatePicker
            // 
            this.maxEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 50, 297);
            this.maxEntryDatePicker.Location = new System.Drawing.Point(130, 0);
            this.maxEntryDatePicker.Name = "maxEntryDatePicker";
            this.maxEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxEntryDatePicker.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.maxEntryDatePicker.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.maxEntryDatePicker.Size = new System.Drawing.Size(100, 20);
            this.maxEntryDatePicker.TabIndex = 2;
            // 
            // minEntryDatePicker
            // 
            this.minEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 59, 813);
            this.minEntryDatePicker.Location = new System.Drawing.Point(0, 0);
            this.minEntryDatePicker.Name = "minEntryDatePicker";
            this.minEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minEntryDatePicker.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.minEntryDatePicker.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.minEntryDatePicker.Size = new System.Drawing.Size(100, 20);
            this.minEntryDatePicker.TabIndex = 0;
            // 
            // paymentGridControl
            // 
            this.paymentGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentGridControl.DataSource = this.paymentsBindingSource;
            this.paymentGridControl.Location = new System.Drawing.Point(3, 177);
            this.paymentGridControl.MainView = this.paymentGridView;
            this.paymentGridControl.MenuManager = this.ribbonControl;
            this.paymentGridControl.Name = "paymentGridControl";
            this.paymentGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.eftProcessStatusLookUpEdit1,
            this.employeeLookUpEdit});
            this.paymentGridControl.ShowOnlyPredefinedDetails = true;
            this.paymentGridControl.Size = new System.Drawing.Size(737, 267);
            this.paymentGridControl.TabIndex = 2;
            this.paymentGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.paymentGridView});
            // 
            // paymentGridView
            // 
            this.paymentGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.paymentGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.paymentGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEFTReference,
            this.colTransactionDate,
            this.colOtherEntityName,
            this.colTransactionDescription,
            this.colSummary,
            this.colLongSummary,
            this.colMemo,
            this.colAmount1,
            this.colEftProcessStatus,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy});
            this.paymentGridView.GridControl = this.paymentGridControl;
            this.paymentGridView.GroupCount = 1;
            this.paymentGridView.Name = "paymentGridView";
            this.paymentGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.paymentGridView.OptionsBehavior.Editable = false;
            this.paymentGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.paymentGridView.OptionsSelection.MultiSelect = true;
            this.paymentGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.paymentGridView.OptionsView.ShowGroupPanel = false;
            this.paymentGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.paymentGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEftProcessStatus, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTransactionDate, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.paymentGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.chequeGridView_SelectionChanged);
            // 
            // colEFTReference
            // 
            this.colEFTReference.FieldName = "EFTReference";
            this.colEFTReference.Name = "colEFTReference";
            this.colEFTReference.Visible = true;
            this.colEFTReference.VisibleIndex = 1;
            // 
            // colTransactionDate
            // 
            this.colTransactionDate.Caption = "Date";
            this.colTransactionDate.FieldName = "TransactionDate";
            this.colTransactionDate.Name = "colTransactionDate";
            this.colTransactionDate.OptionsColumn.FixedWidth = true;
            this.colTransactionDate.OptionsColumn.ReadOnly = true;
            this.colTransactionDate.Visible = true;
            this.colTransactionDate.VisibleIndex = 0;
            // 
            // colOtherEntityName
            // 
            this.colOtherEntityName.Caption = "Payee";
            this.colOtherEntityName.FieldName = "OtherEntityName";
            this.colOtherEntityName.Name = "colOtherEntityName";
            this.colOtherEntityName.Visible = true;
            this.colOtherEntityName.VisibleIndex = 2;
            // 
            // colTransactionDescription
            // 
            this.colTransactionDescription.Caption = "Description";
            this.colTransactionDescription.FieldName = "TransactionDescription";
            this.colTransactionDescription.Name = "colTransactionDescription";
            this.colTransactionDescription.OptionsColumn.ReadOnly = true;
            this.colTransactionDescription.Visible = true;
            this.colTransactionDescription.VisibleIndex = 3;
            // 
            // colSummary
            // 
            this.colSummary.FieldName = "Summary";
            this.colSummary.Name = "colSummary";
            this.colSummary.OptionsColumn.ReadOnly = true;
            // 
            // colLongSummary
            // 
            this.colLongSummary.FieldName = "LongSummary";
            this.colLongSummary.Name = "colLongSummary";
            this.colLongSummary.OptionsColumn.ReadOnly = true;
            // 
            // colMemo
            // 
            this.colMemo.FieldName = "Memo";
            this.colMemo.Name = "colMemo";
            // 
            // colAmount1
            // 
            this.colAmount1.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount1.DisplayFormat.FormatString = "c2";
            this.colAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount1.FieldName = "Amount";
            this.colAmount1.Name = "colAmount1";
            this.colAmount1.OptionsColumn.FixedWidth = true;
            this.colAmount1.Visible = true;
            this.colAmount1.VisibleIndex = 4;
            // 
            // colEftProcessStatus
            // 
            this.colEftProcessStatus.Caption = "Status";
            this.colEftProcessStatus.ColumnEdit = this.eftProcessStatusLookUpEdit1;
            this.colEftProcessStatus.FieldName = "EftProcessStatus";
            this.colEftProcessStatus.Name = "colEftProcessStatus";
            this.colEftProcessStatus.OptionsColumn.FixedWidth = true;
            this.colEftProcessStatus.Visible = true;
            this.colEftProcessStatus.VisibleIndex = 1;
            // 
            // eftProcessStatusLookUpEdit1
            // 
            this.eftProcessStatusLookUpEdit1.AutoHeight = false;
            this.eftProcessStatusLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.eftProcessStatusLookUpEdit1.DataSource = this.eftStatusTypeInfoBindingSource;
            this.eftProcessStatusLookUpEdit1.DisplayMember = "DisplayName";
            this.eftProcessStatusLookUpEdit1.Name = "eftProcessStatusLookUpEdit1";
            this.eftProcessStatusLookUpEdit1.NullText = "-";
            this.eftProcessStatusLookUpEdit1.ValueMember = "Value";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.OptionsColumn.FixedWidth = true;
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 5;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.OptionsColumn.FixedWidth = true;
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 6;
            // 
            // employeeLookUpEdit
            // 
            this.employeeLookUpEdit.AutoHeight = false;
            this.employeeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeLookUpEdit.Name = "employeeLookUpEdit";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.batchMemoEdit);
            this.groupControl1.Controls.Add(this.processDateEdit);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Location = new System.Drawing.Point(3, 6);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(737, 90);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Batch Details";
            // 
            // batchMemoEdit
            // 
            this.batchMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.batchMemoEdit.Location = new System.Drawing.Point(139, 55);
            this.batchMemoEdit.MenuManager = this.ribbonControl;
            this.batchMemoEdit.Name = "batchMemoEdit";
            this.batchMemoEdit.Properties.MaxLength = 12;
            this.batchMemoEdit.Size = new System.Drawing.Size(546, 20);
            this.batchMemoEdit.TabIndex = 4;
            // 
            // processDateEdit
            // 
            this.processDateEdit.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 59, 813);
            this.processDateEdit.Location = new System.Drawing.Point(139, 29);
            this.processDateEdit.Name = "processDateEdit";
            this.processDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.processDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.processDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.processDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.processDateEdit.Size = new System.Drawing.Size(100, 20);
            this.processDateEdit.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(19, 58);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(87, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Batch Description:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(19, 32);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(109, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Date To Be Processed:";
            // 
            // PrepareEftActionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.mainPanelControl);
            this.Controls.Add(this.ribbonControl);
            this.Name = "PrepareEftActionView";
            this.Size = new System.Drawing.Size(743, 564);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftStatusTypeInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).EndInit();
            this.mainPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.includeIssuedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
            this.dateCriteriaPanel.ResumeLayout(false);
            this.dateCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftProcessStatusLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.batchMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.processDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.processDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
