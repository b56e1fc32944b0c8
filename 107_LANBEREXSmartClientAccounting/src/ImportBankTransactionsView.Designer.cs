// The bank transaction import's controls, written from the pieces that use them (its designer was
// not shipped): the ribbon page with its load menu, the instructions on the left, the statement's
// lines above and, below them, the pane of the focused line's action (the cashbook's existing
// entries, a new posting, a lodgement, the skip reason, or the side-by-side match).
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Accounting.Views;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting
{
    partial class ImportBankTransactionsView
    {
        [CreateNew]
        public ImportBankTransactionsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                paymentInfoView = _presenter.WorkItem.SmartParts.AddNew<PaymentDetailsView>();
                paymentInfoView.Dock = DockStyle.Fill;
                postnewPaymentDetailsGroupControl.Controls.Add(paymentInfoView);
                _presenter.View = this;
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bankBindingSource = new BindingSource(components);
            cashbookBindingSource = new BindingSource(components);
            matchSideBySideBindingSource = new BindingSource(components);
            postNewBindingSource = new BindingSource(components);
            allocationBindingSource = new BindingSource(components) { DataSource = typeof(UIBankFeedAllocationTarget) };
            lodgementBindingSource = new BindingSource(components) { DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILodgement) };
            billingStatusBindingSource = new BindingSource(components);
            taxCodeBindingSource = new BindingSource(components);
            journalBindingSource = new BindingSource(components);
            allocationTypeBindingSource = new BindingSource(components);
            postingActionBindingSource = new BindingSource(components);
            divisionBindingSource = new BindingSource(components);
            paymentMethodTypeBindingSource = new BindingSource(components);
            lodgementTypesBindingSource = new BindingSource(components);

            // the ribbon page: load (its menu lists the readers), unmatched, import, history, print
            ribbonControl1 = new RibbonControl();
            teldevelRibbonPage = new RibbonPage { Text = "Import Bank Transactions" };
            bankRibbonPageGroup = new RibbonPageGroup("Bank Transactions");
            loadDataPopupMenu = new PopupMenu(components);
            loadBarButton = new BarButtonItem { Caption = "Load", ButtonStyle = BarButtonStyle.DropDown, ActAsDropDown = true, DropDownControl = loadDataPopupMenu };
            unmatchedBarButton = new BarButtonItem { Caption = "Unmatched" };
            importBarButton = new BarButtonItem { Caption = "Import" };
            historyBarButton = new BarButtonItem { Caption = "History" };
            printListingBarButtonItem = new BarButtonItem { Caption = "Print Listing" };
            bankRibbonPageGroup.ItemLinks.AddRange(new BarItem[] { loadBarButton, unmatchedBarButton, importBarButton, historyBarButton, printListingBarButtonItem });
            teldevelRibbonPage.Groups.Add(bankRibbonPageGroup);
            ribbonControl1.Pages.Add(teldevelRibbonPage);
            loadBarButton.ItemClick += LoadBarButton_ItemClick;
            unmatchedBarButton.ItemClick += UnmatchedBarButton_ItemClickAsync;
            importBarButton.ItemClick += ImportBarButton_ItemClick;
            historyBarButton.ItemClick += HistoryBarButton_ItemClick;
            printListingBarButtonItem.ItemClick += printListingBarButtonItem_ItemClick;

            // the instructions; the label's Tag keeps the file mode's text for when it is shown again
            string instructions = "Import Bank Transactions\r\n\r\n1. Load the bank's transactions\r\n\r\n2. Specify an action for all the transaction you wish to post or match\r\n\r\n3. Press Import";
            lblImportTransactions = new LabelControl { Name = "lblImportTransactions", Text = instructions, Tag = instructions, Location = new System.Drawing.Point(8, 60), AutoSizeMode = LabelAutoSizeMode.Vertical, Width = 180 };
            lblLastImportedTo = new LabelControl { Name = "lblLastImportedTo", Text = "Last imported to:", Location = new System.Drawing.Point(8, 8) };
            lastImportedTextEdit = new TextEdit { Name = "lastImportedTextEdit", Location = new System.Drawing.Point(8, 28), Width = 180 };
            lastImportedTextEdit.Properties.ReadOnly = true;
            leftPanelControl = new PanelControl { Name = "leftPanelControl", Dock = DockStyle.Left, Width = 200 };
            leftPanelControl.Controls.AddRange(new Control[] { lblImportTransactions, lblLastImportedTo, lastImportedTextEdit });

            // the statement's lines
            postingMethodLookUpEdit = new RepositoryItemLookUpEdit { DataSource = postingActionBindingSource, DisplayMember = "DisplayName", ValueMember = "InternalValue" };
            journalItemLookUpEdit = new RepositoryItemLookUpEdit { DataSource = journalBindingSource, DisplayMember = "JournalName" };
            paymentMethodTypeLookUpEdit = new RepositoryItemLookUpEdit { DataSource = paymentMethodTypeBindingSource, DisplayMember = "DisplayName", ValueMember = "InternalValue" };
            matchedGridCheckEdit = new RepositoryItemCheckEdit();
            postingMethodLookUpEdit.EditValueChanging += PostingMethodLookUpEdit_EditValueChanging;
            postingMethodLookUpEdit.QueryPopUp += PostingMethodLookUpEdit_QueryPopUp;
            matchedGridCheckEdit.EditValueChanging += matchedGridCheckEdit_EditValueChanging;
            colMatched = Column("Matched", "IsMatched", matchedGridCheckEdit);
            colMatched.Visible = false;
            colBankDate = Column("Date", "Date");
            colBankCode = Column("Bank", "BankCode");
            colAccountNumber = Column("Account Number", "AccountNumber");
            colJournal = Column("Journal", "Journal", journalItemLookUpEdit);
            colAccount = Column("Account", "Account");
            colBankTransactionType = Column("Type", "Type");
            colOtherEntityName = Column("Other Party", "OtherEntityName");
            colBankDescription = Column("Description", "Description");
            colReference = Column("Reference", "Reference");
            colPaymentMethodType = Column("Payment Method", "PaymentMethodType", paymentMethodTypeLookUpEdit);
            colPaymentReference = Column("Payment Reference", "PaymentReference");
            colBankAmount = Column("Amount", "Amount");
            colPostingMethod = Column("Action", "PostingMethod", postingMethodLookUpEdit);
            colUnMatchedId = Column("Unmatched ID", "Inner.UnmatchedID");
            colUnMatchedId.Visible = false;
            bankGridView = new GridView { Name = "bankGridView" };
            bankGridView.Columns.AddRange(new[] { colMatched, colBankDate, colBankCode, colAccountNumber, colJournal, colAccount, colBankTransactionType, colOtherEntityName,
                colBankDescription, colReference, colPaymentMethodType, colPaymentReference, colBankAmount, colPostingMethod, colUnMatchedId });
            bankGridView.OptionsSelection.MultiSelect = true;
            bankGridControl = new GridControl { Name = "bankGridControl", Dock = DockStyle.Fill, DataSource = bankBindingSource };
            bankGridControl.RepositoryItems.AddRange(new RepositoryItem[] { postingMethodLookUpEdit, journalItemLookUpEdit, paymentMethodTypeLookUpEdit, matchedGridCheckEdit });
            bankGridControl.MainView = bankGridView;
            bankGridView.KeyDown += bankGridView_KeyDown;
            bankGridView.CellValueChanged += bankGridView_CellValueChanged;
            bankGridView.CustomRowCellEdit += bankGridView_CustomRowCellEdit;
            bankGridView.BeforeLeaveRow += bankGridView_BeforeLeaveRow;
            bankGridView.FocusedRowChanged += bankGridView_FocusedRowChanged;
            bankGridView.RowStyle += bankGridView_RowStyle;
            bankGridView.CustomColumnDisplayText += BankGridView_CustomColumnDisplayText;
            bankGridView.PopupMenuShowing += bankGridView_PopupMenuShowing;

            // Post: the cashbook's existing entries, one ticked to match
            matchGridCheckEdit = new RepositoryItemCheckEdit();
            viewExistingLinkEdit = new RepositoryItemHyperLinkEdit();
            matchGridCheckEdit.EditValueChanging += MatchGridCheckEdit_EditValueChanging;
            viewExistingLinkEdit.OpenLink += ViewExistingLinkEdit_OpenLink;
            colSelect = Column("Select", "IsSelected", matchGridCheckEdit);
            colDate = Column("Date", "EntryDate");
            colType = Column("Type", "TransactionType");
            colOtherEntityName1 = Column("Other Party", "OtherEntityName");
            colDescription = Column("Description", "Description");
            colPaymentReference1 = Column("Payment Reference", "PaymentRef");
            colAmount = Column("Amount", "EditAmount");
            colConfidence = Column("Confidence", "Confidence");
            colViewDetails = Column("Details", "JournalEntryID", viewExistingLinkEdit);
            matchExistingGridView = new GridView { Name = "matchExistingGridView" };
            matchExistingGridView.Columns.AddRange(new[] { colSelect, colDate, colType, colOtherEntityName1, colDescription, colPaymentReference1, colAmount, colConfidence, colViewDetails });
            cashbookGridControl = new GridControl { Name = "cashbookGridControl", Dock = DockStyle.Fill, DataSource = cashbookBindingSource };
            cashbookGridControl.RepositoryItems.AddRange(new RepositoryItem[] { matchGridCheckEdit, viewExistingLinkEdit });
            cashbookGridControl.MainView = matchExistingGridView;
            cashbookGridGroupControl = Group("cashbookGridGroupControl", "Match Existing", cashbookGridControl);

            // New: who is paid or pays, the target, the reason, the payment's details; an advanced
            // posting's allocations in their grid instead
            postNewPayToLabel = Label("postNewPayToLabel", "Pay to", 8);
            postNewPayToButtonEdit = new ButtonEdit { Name = "postNewPayToButtonEdit", Location = new System.Drawing.Point(110, 8), Width = 250 };
            postNewTargetTypeLabel = Label("postNewTargetTypeLabel", "Target type", 34);
            allocationLookUpEdit = new LookUpEdit { Name = "allocationLookUpEdit", Location = new System.Drawing.Point(110, 34), Width = 250 };
            allocationLookUpEdit.Properties.DataSource = allocationTypeBindingSource;
            allocationLookUpEdit.Properties.DisplayMember = "DisplayName";
            allocationLookUpEdit.Properties.ValueMember = "InternalValue";
            allocationLookUpEdit.DataBindings.Add("EditValue", allocationBindingSource, "AllocationTargetType", true, DataSourceUpdateMode.Never);
            allocationLookUpEdit.EditValueChanged += allocationLookUpEdit_EditValueChanged;
            postNewTargetAllocationLabel = Label("postNewTargetAllocationLabel", "Allocate to", 60);
            postNewTargetAllocationMatterButtonEdit = new ButtonEdit { Name = "postNewTargetAllocationMatterButtonEdit", Location = new System.Drawing.Point(110, 60), Width = 250 };
            postNewTargetAllocationInvoiceButtonEdit = new ButtonEdit { Name = "postNewTargetAllocationInvoiceButtonEdit", Location = new System.Drawing.Point(110, 60), Width = 250, Visible = false };
            postNewReasonLabel = Label("postNewReasonLabel", "Reason", 86);
            postNewReasonTextEdit = new TextEdit { Name = "postNewReasonTextEdit", Location = new System.Drawing.Point(110, 86), Width = 250 };
            advancedButton = new SimpleButton { Name = "advancedButton", Text = "Advanced...", Location = new System.Drawing.Point(370, 8) };
            advancedButton.Click += AdvancedButton_Click;
            postnewPaymentDetailsGroupControl = new GroupControl { Name = "postnewPaymentDetailsGroupControl", Text = "Payment Details", Location = new System.Drawing.Point(8, 112), Size = new System.Drawing.Size(450, 130) };
            billingStatusLookUpEdit = new RepositoryItemLookUpEdit { DataSource = billingStatusBindingSource, DisplayMember = "DisplayName", ValueMember = "InternalValue" };
            taxCodeLookUpEdit = new RepositoryItemLookUpEdit { DataSource = taxCodeBindingSource };
            allocationTypeLookUpEdit = new RepositoryItemLookUpEdit { DataSource = allocationTypeBindingSource, DisplayMember = "DisplayName", ValueMember = "InternalValue" };
            matterButtonEdit = new RepositoryItemButtonEdit();
            accountButtonEdit = new RepositoryItemButtonEdit();
            colAllocationTargetType = Column("Target Type", "AllocationTargetType", allocationTypeLookUpEdit);
            colAllocatedTo = Column("Allocated To", "ReferenceNumber");
            colAllocationDescription = Column("Description", "Description");
            colAllocationAmount = Column("Amount", "AmountApplied");
            postNewGridView = new GridView { Name = "postNewGridView" };
            postNewGridView.Columns.AddRange(new[] { colAllocationTargetType, colAllocatedTo, colAllocationDescription, colAllocationAmount });
            postNewGridControl = new GridControl { Name = "postNewGridControl", Dock = DockStyle.Fill, DataSource = postNewBindingSource, Visible = false };
            postNewGridControl.RepositoryItems.AddRange(new RepositoryItem[] { billingStatusLookUpEdit, taxCodeLookUpEdit, allocationTypeLookUpEdit, matterButtonEdit, accountButtonEdit });
            postNewGridControl.MainView = postNewGridView;
            newPostingPanel = new PanelControl { Name = "newPostingPanel", Dock = DockStyle.Fill };
            newPostingPanel.Controls.AddRange(new Control[] { postNewGridControl, postNewPayToLabel, postNewPayToButtonEdit, postNewTargetTypeLabel, allocationLookUpEdit, postNewTargetAllocationLabel,
                postNewTargetAllocationMatterButtonEdit, postNewTargetAllocationInvoiceButtonEdit, postNewReasonLabel, postNewReasonTextEdit, advancedButton, postnewPaymentDetailsGroupControl });
            newPostingGroupControl = Group("newPostingGroupControl", "Post New", newPostingPanel);

            // Lodgement: the lodgement the credit is cleared as
            lodgementTypeLookUpEdit = new LookUpEdit { Name = "lodgementTypeLookUpEdit", Location = new System.Drawing.Point(110, 8), Width = 250 };
            lodgementTypeLookUpEdit.Properties.DataSource = lodgementTypesBindingSource;
            lodgementTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            lodgementTypeLookUpEdit.Properties.ValueMember = "InternalValue";
            allocationMemoEdit = new MemoEdit { Name = "allocationMemoEdit", Location = new System.Drawing.Point(110, 34), Size = new System.Drawing.Size(250, 60) };
            allocationMemoEdit.DataBindings.Add("EditValue", lodgementBindingSource, "AllocationMemo", true);
            advancedLodgementButton = new SimpleButton { Name = "advancedLodgementButton", Text = "Advanced...", Location = new System.Drawing.Point(370, 8) };
            advancedLodgementButton.Click += advancedLodgementButton_Click;
            lodgementPanel = new PanelControl { Name = "lodgementPanel", Dock = DockStyle.Fill };
            lodgementPanel.Controls.AddRange(new Control[] { Label("labelControl3", "Lodgement type", 8), lodgementTypeLookUpEdit, Label("labelControl4", "Memo", 34), allocationMemoEdit, advancedLodgementButton });
            lodgementGroupControl = Group("lodgementGroupControl", "Lodgement", lodgementPanel);

            // Skip: why the line cannot be posted
            skipLabelControl = Label("skipLabelControl", "This transaction will be skipped:", 8);
            skipReasonLabelControl = new LabelControl { Name = "skipReasonLabelControl", Location = new System.Drawing.Point(8, 30), AutoSizeMode = LabelAutoSizeMode.None };
            skipPanel = new PanelControl { Name = "skipPanel", Dock = DockStyle.Fill };
            skipPanel.Controls.AddRange(new Control[] { skipLabelControl, skipReasonLabelControl });
            skipGroupControl = Group("skipGroupControl", "Skip", skipPanel);

            // side by side: the account's unreconciled entries ticked against the ticked lines, and the totals
            matchedSbsGridCheckEdit = new RepositoryItemCheckEdit();
            matchedSbsGridCheckEdit.EditValueChanging += matchedSbsGridCheckEdit_EditValueChanging;
            colSbsMatched = Column("Matched", "IsMatched", matchedSbsGridCheckEdit);
            colSbsEntryDate = Column("Date", "EntryDate");
            colSbsTransactionReference = Column("Reference", "TransactionReference");
            colSbsPaymentReference = Column("Payment Reference", "PaymentReference");
            colSbsOtherParty = Column("Other Party", "OtherEntityName");
            colSbsDescription = Column("Description", "Description");
            colSbsTransactionDebit = Column("Debit", "Debit");
            colSbsTransactionCredit = Column("Credit", "Credit");
            colSbsMatterNumbers = Column("Matters", "MatterNumbers");
            colSbsAccountCodes = Column("Account Codes", "TransactionAccountCodes");
            matchSideBySideGridView = new GridView { Name = "matchSideBySideGridView" };
            matchSideBySideGridView.Columns.AddRange(new[] { colSbsMatched, colSbsEntryDate, colSbsTransactionReference, colSbsPaymentReference, colSbsOtherParty, colSbsDescription,
                colSbsTransactionDebit, colSbsTransactionCredit, colSbsMatterNumbers, colSbsAccountCodes });
            matchSideBySideGridControl = new GridControl { Name = "matchSideBySideGridControl", Dock = DockStyle.Fill, DataSource = matchSideBySideBindingSource };
            matchSideBySideGridControl.RepositoryItems.Add(matchedSbsGridCheckEdit);
            matchSideBySideGridControl.MainView = matchSideBySideGridView;
            matchSideBySidePanelControl = new PanelControl { Name = "matchSideBySidePanelControl", Dock = DockStyle.Fill };
            matchSideBySidePanelControl.Controls.Add(matchSideBySideGridControl);
            lblSbsMatchCashbookTotal = Label("lblSbsMatchCashbookTotal", "Cashbook total", 8);
            lblSbsMatchBankTotal = Label("lblSbsMatchBankTotal", "Bank total", 30);
            lblSbsMatchBalance = Label("lblSbsMatchBalance", "Balance", 52);
            txtSbsMatchCashbookTotal = new LabelControl { Name = "txtSbsMatchCashbookTotal", Location = new System.Drawing.Point(110, 8) };
            txtSbsMatchBankTotal = new LabelControl { Name = "txtSbsMatchBankTotal", Location = new System.Drawing.Point(110, 30) };
            txtSbsMatchBalance = new LabelControl { Name = "txtSbsMatchBalance", Location = new System.Drawing.Point(110, 52) };
            matchSideBySideSummaryPanelControl = new PanelControl { Name = "matchSideBySideSummaryPanelControl", Dock = DockStyle.Bottom, Height = 76 };
            matchSideBySideSummaryPanelControl.Controls.AddRange(new Control[] { lblSbsMatchCashbookTotal, txtSbsMatchCashbookTotal, lblSbsMatchBankTotal, txtSbsMatchBankTotal, lblSbsMatchBalance, txtSbsMatchBalance });
            matchSideBySideGroupControl = Group("matchSideBySideGroupControl", "Match Side By Side", matchSideBySidePanelControl);
            matchSideBySideGroupControl.Controls.Add(matchSideBySideSummaryPanelControl);
            matchSideBySideGroupControl.Visible = false;

            splitContainerControl1 = new SplitContainerControl { Name = "splitContainerControl1", Dock = DockStyle.Fill, Horizontal = false, SplitterPosition = 250 };
            splitContainerControl1.Panel1.Controls.Add(bankGridControl);
            splitContainerControl1.Panel2.Controls.AddRange(new Control[] { cashbookGridGroupControl, newPostingGroupControl, lodgementGroupControl, skipGroupControl, matchSideBySideGroupControl });
            Controls.Add(splitContainerControl1);
            Controls.Add(leftPanelControl);
            Name = "ImportBankTransactionsView";
            Size = new System.Drawing.Size(1000, 600);
        }

        private static GridColumn Column(string caption, string fieldName, RepositoryItem edit = null)
        {
            return new GridColumn { Caption = caption, FieldName = fieldName, Name = "col" + fieldName, Visible = true, ColumnEdit = edit };
        }

        private static LabelControl Label(string name, string text, int top)
        {
            return new LabelControl { Name = name, Text = text, Location = new System.Drawing.Point(8, top) };
        }

        private static GroupControl Group(string name, string text, Control content)
        {
            var group = new GroupControl { Name = name, Text = text, Dock = DockStyle.Fill, Visible = false };
            group.Controls.Add(content);
            return group;
        }
    }
}
