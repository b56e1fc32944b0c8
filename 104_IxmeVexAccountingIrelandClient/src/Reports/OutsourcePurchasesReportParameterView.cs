/*
 * Collects the parameters for an outsource purchases report and turns them into a
 * DisbursementsReportCriteria through GetCriteria. On load it fills the division lookup and the
 * payment status checklist, and registers supplier and client selectors with the WorkItem. Picking
 * a division reloads the account tree from that division's office journal and keeps the journal
 * for later use. The tree's check handlers keep parent and child check states consistent, and
 * GetAccountFilter reads that state back, so a fully checked category becomes one category entry
 * instead of one entry per account. The purchase type index (0, 1 or 2) decides whether the
 * account popup is enabled and which account filter is sent.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Library;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [SmartPart]
    public class OutsourcePurchasesReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        /// <summary>
        /// Journal of the currently selected division, set by LoadAccounts. GetCriteria reads it to
        /// find the write-off disbursements account when purchase type index 1 is chosen.
        /// </summary>
        private Journal selectedJournal;

        /// <summary>
        /// Owns the binding sources created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraEditors.ButtonEdit supplierButtonEdit;
        private DevExpress.XtraEditors.DateEdit endDateEdit;
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private DevExpress.XtraEditors.LabelControl toLabel;
        private DevExpress.XtraEditors.LabelControl dateRangeLabel;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckedComboBoxEdit paymentStatusComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private TreeList accountsTreeList;
        private BindingSource accountsBindingSource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAccountCode;
        private BindingSource paymentStatusBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit sortOrderComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit showOnlyCollectedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit supplierCheckEdit;
        private DevExpress.XtraEditors.CheckEdit showMonthlyBreakdownCheckEdit;
        private DevExpress.XtraEditors.PanelControl paidPeriodPanelControl;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private System.Windows.Forms.Label issueDateToLabel;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private DevExpress.XtraEditors.CheckEdit paidDateCheckBox;
        private DevExpress.XtraEditors.ComboBoxEdit purchaseTypeComboBoxEdit;

        /// <summary>
        /// Each DataBindings.Add ties a check box's Checked to an editor's Enabled with
        /// OnPropertyChanged, so ticking the box enables the editor at once. The editors start
        /// disabled, so the boxes start unticked. The default report period runs from the first of
        /// the current month to today. For example, on the 17th it covers days 1 to 17.
        /// </summary>
        public OutsourcePurchasesReportParameterView()
        {
            InitializeComponent();
            this.supplierCheckEdit.DataBindings.Add("Checked", this.supplierButtonEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
            this.clientCheckEdit.DataBindings.Add("Checked", this.clientButtonEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
            this.startDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            this.endDateEdit.DateTime = DateTime.Today;
            this.paidDateCheckBox.DataBindings.Add("Checked", this.paidPeriodPanelControl, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
          
            // The account popup stays disabled until purchase type index 2 is chosen (see
            // purchaseTypeComboBoxEdit_SelectedIndexChanged).
            popupContainerEdit1.Enabled = false;
            
            // These controls are hidden, but GetCriteria still reads their current values, so
            // their designer defaults still reach the criteria.
            paidDateCheckBox.Visible = invoiceDateFromDateEdit.Visible = issueDateToLabel.Visible = invoiceDateToDateEdit.Visible =
                labelControl3.Visible = purchaseTypeComboBoxEdit.Visible = labelControl5.Visible = accountsTreeList.Visible =
                clientCheckEdit.Visible = clientButtonEdit.Visible = labelControl4.Visible = paymentStatusComboBoxEdit.Visible =
                labelControl6.Visible = sortOrderComboBoxEdit.Visible = showOnlyCollectedCheckEdit.Visible =
                showMonthlyBreakdownCheckEdit.Visible = false;

        }

        /// <summary>
        /// Loads necessary data for the view. 
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // BusinessCoreService, AccountingService and EntityTranslatorService must already be
            // injected here, because the steps below call them.
            base.OnLoad(e);

            // new Division[1] holds a single null element, so the lookup list starts with an empty
            // row ahead of the divisions returned by the service.
            List<Division> divisions = new Division[1]
                                        .Concat(BusinessCoreService.FindDivisions(new PageInfo()).ToList())
                                        .ToList();
            this.divisionsBindingSource.DataSource = divisions;
            // Setting EditValue to null can raise EditValueChanged, which calls LoadAccounts. The
            // explicit call below makes sure the tree is cleared in any case.
            this.divisionLookUpEdit.EditValue = null;
            LoadAccounts();
            //Extracted the status to show as default
            var paymentstatusInfoList = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>().Where(pi => pi.Value == (int)PaymentStatusType.ApprovedForPayment || pi.Value == (int)PaymentStatusType.Paid || pi.Value == (int)PaymentStatusType.Billed).ToList();
            //Mainly I selected these statuses as outsource purchases will merely be Approved/Paid or Billed
            this.paymentStatusBindingSource.DataSource = paymentstatusInfoList;
            // Of the three offered statuses, only ApprovedForPayment starts checked, so by default
            // the criteria filter on that status alone.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.paymentStatusComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>())
            {
                if (object.Equals(item.Value, PaymentStatusType.ApprovedForPayment))
                {
                    item.CheckState = CheckState.Checked;
                }
            }
            // Each selector is given its button edit and added to the WorkItem's smart parts. A
            // selection it makes lands in the editor's EditValue, where ValidateChildren and
            // GetCriteria expect a FormattedSupplier or FormattedClient.
            SupplierSelector supplierSelector = new SupplierSelector(this.supplierButtonEdit);
            WorkItem.SmartParts.Add(supplierSelector);

            ClientSelector clientSelector = new ClientSelector(this.clientButtonEdit);
            WorkItem.SmartParts.Add(clientSelector);
        }

        /// <summary>
        /// Injected by the CompositeUI container through ServiceDependency when the view joins a
        /// WorkItem.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Each change of division rebuilds the account tree for that division.
        /// </summary>
        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            LoadAccounts();
        }

        /// <summary>
        /// Rebuilds the account tree's data from the division's office journal. The division's ID
        /// comes from the lookup's ValueMember, DivisionID. With no division chosen, the tree is
        /// emptied and the method returns early.
        /// </summary>
        private void LoadAccounts()
        {
            long? divisionId = divisionLookUpEdit.EditValue as long?;

            if (divisionId == null)
            {
                this.accountsBindingSource.DataSource = null;
                return;
            }

            // Single throws if no accounting division matches the chosen division, or if more than
            // one matches.
            long officeJournalID = AccountingService.FindAccountingDivisions().Single(dv => dv.Division.DivisionID == divisionId.Value).AccountingDivision.OfficeJournalID;
            selectedJournal = EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(officeJournalID));

            List<AccountListNode> accounts = 
                (from ja in selectedJournal.JournalAccounts
                 select new AccountListNode(new FormattedAccount(ja.Account))).ToList();
              

            // Categories are added next to the accounts, and the tree nests nodes through
            // KeyFieldName AccountID and ParentFieldName ParentCategoryID.
            List<AccountListNode> accountCategories = 
                (from ac in AccountingService.FindAccountCategories()
                 select new AccountListNode(ac)).ToList();

            // Union drops any nodes that AccountListNode's equality treats as equal, then the
            // combined list becomes the tree's data.
            List<AccountListNode> nodes = accounts.Union(accountCategories).ToList();
            
            this.accountsBindingSource.DataSource = nodes;
        }

        /// <summary>
        /// Walks the tree recursively. A checked node adds one entry, an AccountID for an account
        /// or a CategoryID for a category, and its children are not visited. An indeterminate node
        /// is descended into, and an unchecked node is skipped. Example: category C with accounts
        /// A1 checked and A2 unchecked is indeterminate and gives [A1]. With both accounts checked,
        /// C is checked and gives [CategoryID C].
        /// </summary>
        private IList<CategoryAccount> GetAccountFilter(TreeListNodes nodes)
        {
            List<CategoryAccount> accountFilter = new List<CategoryAccount>();

            foreach (TreeListNode node in nodes)
            {
                AccountListNode listNode = (AccountListNode)this.accountsTreeList.GetDataRecordByNode(node);
                if (node.CheckState == CheckState.Checked)
                {
                    if (listNode.Account != null)
                    {
                        accountFilter.Add(new CategoryAccount { AccountID = listNode.Account.AccountID });
                    }
                    else
                    {
                        accountFilter.Add(new CategoryAccount { CategoryID = listNode.Category.AccountCategoryID });
                    }
                }
                else if (node.CheckState == CheckState.Indeterminate)
                {
                    accountFilter.AddRange(GetAccountFilter(node.Nodes));
                }
            }

            return accountFilter;
        }

        /// <summary>
        /// Follows the same walk as GetAccountFilter but returns the tree nodes themselves. The
        /// display-text handler uses it to name a single selection.
        /// </summary>
        private IList<TreeListNode> GetCheckedNodes(IEnumerable<TreeListNode> nodes)
        {
            List<TreeListNode> checkedNodes = new List<TreeListNode>();

            foreach (TreeListNode node in nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    checkedNodes.Add(node);
                }
                else if (node.CheckState == CheckState.Indeterminate)
                {
                    checkedNodes.AddRange(GetCheckedNodes(node.Nodes.Cast<TreeListNode>()));
                }
            }

            return checkedNodes;
        }

        public override bool ValidateChildren()
        {
            // Old errors are cleared first so that only problems from this pass stay shown.
            ErrorProvider.ClearErrors();

            bool isValid = base.ValidateChildren();

            // Text that did not come from the supplier selector, so that EditValue is not a
            // FormattedSupplier, fails validation. Empty text passes and means all suppliers.
            if (!(this.supplierButtonEdit.EditValue is FormattedSupplier) && !string.IsNullOrEmpty(this.supplierButtonEdit.Text))
            {
                ErrorProvider.SetError(this.supplierButtonEdit, "Please specify a valid supplier, or nothing");
                isValid = false;
            }

            return isValid;
        }

        public DisbursementsReportCriteria GetCriteria()
        {
            DisbursementsReportCriteria criteria = new DisbursementsReportCriteria();

            // Collects the checked statuses by casting each item's Value to PaymentStatusType. If
            // nothing is checked, the array is empty.
            PaymentStatusType[] paymentStatuses =
                (from checkedListBoxItem in this.paymentStatusComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>()
                 where checkedListBoxItem.CheckState == CheckState.Checked
                 select (PaymentStatusType)checkedListBoxItem.Value).ToArray();

            IList<CategoryAccount> accountFilter = null;
            // Index 2 sends the accounts checked in the tree; with nothing checked this becomes an
            // empty array rather than null. Index 1 sends only the journal's WriteOffDisbursements
            // account, but only once a division has set selectedJournal. Any other index leaves
            // CategoryAccounts null.
            if (this.purchaseTypeComboBoxEdit.SelectedIndex == 2)
            {
                accountFilter = GetAccountFilter(this.accountsTreeList.Nodes);
            }
            else if (this.purchaseTypeComboBoxEdit.SelectedIndex == 1 && selectedJournal != null)
            {
                accountFilter = new[] { new CategoryAccount {AccountID = selectedJournal.GetAccount(AccountType.WriteOffDisbursements).AccountID } };
            }


            criteria.DivisionID = this.divisionLookUpEdit.EditValue as long?;
            
            criteria.PaymentStatuses = paymentStatuses;
            criteria.CategoryAccounts = accountFilter == null ? null : accountFilter.ToArray();
            criteria.PeriodStart = this.startDateEdit.DateTime;
            criteria.PeriodEnd = this.endDateEdit.DateTime;
            // The payment period is sent only while "Paid Between" is ticked. Otherwise it is
            // null.
            criteria.PaymentPeriod = this.paidDateCheckBox.Checked ? 
                new Range<DateTime?>(this.invoiceDateFromDateEdit.DateTime, this.invoiceDateToDateEdit.DateTime) 
                : null;
            // A client or supplier ID is sent only when its box is ticked and the editor holds an
            // object of the expected type. Free text yields null.
            criteria.ClientID = this.clientCheckEdit.Checked && this.clientButtonEdit.EditValue != null && this.clientButtonEdit.EditValue is LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient
                ? ((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient)this.clientButtonEdit.EditValue).ClientID
                : null;
            criteria.SupplierID = this.supplierCheckEdit.Checked && this.supplierButtonEdit.EditValue != null && this.supplierButtonEdit.EditValue is FormattedSupplier
                ? ((FormattedSupplier)this.supplierButtonEdit.EditValue).SupplierID
                : null;
            criteria.IncludeBillingStatus = this.showOnlyCollectedCheckEdit.Checked;
            criteria.ShowMonthlyBreakdown = this.showMonthlyBreakdownCheckEdit.Checked;
            criteria.UseTransactionDivisionID = true;
            // Index 0 sorts by entry date. Any other index, including -1 for no selection, sorts
            // by due date.
            criteria.Ordering = sortOrderComboBoxEdit.SelectedIndex == 0 ? "EntryDate ASC" : "DueDate ASC";
            // Items are included for index 0 ([Show All]) and index 1 (Matter Disbursement), and
            // not for index 2 or -1.
            criteria.IncludeItems = this.purchaseTypeComboBoxEdit.SelectedIndex == 0 ||
                this.purchaseTypeComboBoxEdit.SelectedIndex == 1;


            return criteria;
        }

        #region Account tree list functions funcs to handle checkbox interaction

        /// <summary>
        /// After a node's check changes, the state is pushed up through its ancestors.
        /// </summary>
        private void accountsTreeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            SetParentCheckState(e.Node);
        }

        /// <summary>
        /// Sets the parent from its children: Checked when all are checked, Indeterminate when any
        /// is checked or indeterminate, otherwise Unchecked. It then recurses up to the root.
        /// Example: a category with three accounts and one of them checked becomes Indeterminate.
        /// </summary>
        private void SetParentCheckState(TreeListNode node)
        {
            TreeListNode parentNode = node.ParentNode;
            if (parentNode == null)
            {
                return;
            }

            bool allChecked = parentNode.Nodes.Cast<TreeListNode>().All(tn => tn.CheckState == CheckState.Checked);

            bool anyChecked =
                parentNode.Nodes.Cast<TreeListNode>().Any(
                    tn => tn.CheckState == CheckState.Checked || tn.CheckState == CheckState.Indeterminate);

            if (allChecked)
            {
                parentNode.CheckState = CheckState.Checked;
            }
            else
            {
                if (anyChecked)
                {
                    parentNode.CheckState = CheckState.Indeterminate;
                }
                else
                {
                    parentNode.CheckState = CheckState.Unchecked;
                }
            }

            SetParentCheckState(parentNode);
        }

        /// <summary>
        /// A click that involves Indeterminate, in either the new or the previous state, is turned
        /// into Checked and checks every descendant. A move to Unchecked unchecks every descendant.
        /// </summary>
        private void accountsTreeList_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            if (e.State == CheckState.Indeterminate || e.PrevState == CheckState.Indeterminate)
            {
                e.State = CheckState.Checked;

                // Propagate to all children nodes
                this.SetChildCheckState(e.Node, true);
            }
            else if (e.State == CheckState.Unchecked)
            {
                // Propagate to all children nodes
                this.SetChildCheckState(e.Node, false);
            }
        }

        /// <summary>
        /// Sets this node and, recursively, every descendant to the same Checked value.
        /// </summary>
        private void SetChildCheckState(TreeListNode node, bool check)
        {
            node.Checked = check;

            foreach (TreeListNode childNode in node.Nodes)
            {
                SetChildCheckState(childNode, check);
            }
        }

        #endregion

        /// <summary>
        /// The text shown depends on the number of filter entries, not checked leaves. None shows
        /// "[Show All]", and several show "[Multiple Accounts]". With exactly one, the name of the
        /// single checked node is shown, which may be a whole category.
        /// </summary>
        private void popupContainerEdit1_QueryDisplayText(object sender, QueryDisplayTextEventArgs e)
        {
            var filter = GetAccountFilter(this.accountsTreeList.Nodes);
            if (filter.Count == 0)
            {
                e.DisplayText = "[Show All]";
            }
            else if (filter.Count == 1)
            {
                IList<TreeListNode> checkedNodes = GetCheckedNodes(this.accountsTreeList.Nodes.Cast<TreeListNode>());
                // A filter count of 1 means the same walk found exactly one checked node, so index
                // 0 exists.
                e.DisplayText = checkedNodes[0].GetDisplayText(colName);
            }
            else 
            {
                e.DisplayText = "[Multiple Accounts]";
            }
        }

        /// <summary>
        /// Only index 2 (Office Expense), or -1 for no selection, enables the account popup. This
        /// matches GetCriteria, which reads the tree only for index 2.
        /// </summary>
        private void purchaseTypeComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (purchaseTypeComboBoxEdit.SelectedIndex == 0 || purchaseTypeComboBoxEdit.SelectedIndex == 1)
            {
                popupContainerEdit1.Enabled = false;
            }
            else
            {
                popupContainerEdit1.Enabled = true;
            }
        }

        /// <summary>
        /// Releases the binding sources held in components before the base class disposes the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. Several settings here are relied on elsewhere. The
        /// purchase type items give indexes 0 to 2 and the sort order items give indexes 0 to 1.
        /// The lookup's ValueMember DivisionID supplies the long? read by LoadAccounts. The tree's
        /// key and parent fields shape the hierarchy, and both tree check events are wired to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.toLabel = new DevExpress.XtraEditors.LabelControl();
            this.dateRangeLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.paymentStatusComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.paymentStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.accountsTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAccountCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.accountsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.sortOrderComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.showOnlyCollectedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.supplierCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.showMonthlyBreakdownCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.paidPeriodPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.issueDateToLabel = new System.Windows.Forms.Label();
            this.paidDateCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.purchaseTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountsTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortOrderComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOnlyCollectedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showMonthlyBreakdownCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paidPeriodPanelControl)).BeginInit();
            this.paidPeriodPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paidDateCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseTypeComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // supplierButtonEdit
            // 
            this.supplierButtonEdit.EditValue = "";
            this.supplierButtonEdit.Enabled = false;
            this.supplierButtonEdit.Location = new System.Drawing.Point(415, 3);
            this.supplierButtonEdit.Name = "supplierButtonEdit";
            this.supplierButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.supplierButtonEdit.Properties.NullValuePrompt = "[All Suppliers]";
            this.supplierButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.supplierButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.supplierButtonEdit.TabIndex = 13;
            // 
            // endDateEdit
            // 
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Location = new System.Drawing.Point(219, 29);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Size = new System.Drawing.Size(81, 20);
            this.endDateEdit.TabIndex = 5;
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new System.Drawing.Point(116, 29);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Size = new System.Drawing.Size(81, 20);
            this.startDateEdit.TabIndex = 3;
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(203, 32);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(10, 13);
            this.toLabel.TabIndex = 4;
            this.toLabel.Text = "to";
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Location = new System.Drawing.Point(17, 32);
            this.dateRangeLabel.Name = "dateRangeLabel";
            this.dateRangeLabel.Size = new System.Drawing.Size(61, 13);
            this.dateRangeLabel.TabIndex = 2;
            this.dateRangeLabel.Text = "Date Range:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(17, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(116, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(184, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(17, 84);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(75, 13);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "Purchase Type:";
            // 
            // paymentStatusComboBoxEdit
            // 
            this.paymentStatusComboBoxEdit.Location = new System.Drawing.Point(415, 55);
            this.paymentStatusComboBoxEdit.Name = "paymentStatusComboBoxEdit";
            this.paymentStatusComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.paymentStatusComboBoxEdit.Properties.DataSource = this.paymentStatusBindingSource;
            this.paymentStatusComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.paymentStatusComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.paymentStatusComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.paymentStatusComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.paymentStatusComboBoxEdit.Size = new System.Drawing.Size(184, 20);
            this.paymentStatusComboBoxEdit.TabIndex = 17;
            // 
            // paymentStatusBindingSource
            // 
            this.paymentStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentStatusTypeInfo);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(327, 58);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(80, 13);
            this.labelControl4.TabIndex = 16;
            this.labelControl4.Text = "Payment Status:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(17, 110);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 10;
            this.labelControl5.Text = "Accounts:";
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Location = new System.Drawing.Point(116, 107);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.popupContainerEdit1.Size = new System.Drawing.Size(184, 20);
            this.popupContainerEdit1.TabIndex = 16;
            this.popupContainerEdit1.QueryDisplayText += new DevExpress.XtraEditors.Controls.QueryDisplayTextEventHandler(this.popupContainerEdit1_QueryDisplayText);
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.accountsTreeList);
            this.popupContainerControl1.Location = new System.Drawing.Point(116, 107);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(250, 184);
            this.popupContainerControl1.TabIndex = 11;
            // 
            // accountsTreeList
            // 
            this.accountsTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.accountsTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colAccountCode});
            this.accountsTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.accountsTreeList.DataSource = this.accountsBindingSource;
            this.accountsTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountsTreeList.KeyFieldName = "AccountID";
            this.accountsTreeList.Location = new System.Drawing.Point(0, 0);
            this.accountsTreeList.Name = "accountsTreeList";
            this.accountsTreeList.OptionsMenu.EnableNodeMenu = false;
            this.accountsTreeList.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.accountsTreeList.OptionsBehavior.Editable = false;
            this.accountsTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.accountsTreeList.OptionsView.ShowCheckBoxes = true;
            this.accountsTreeList.OptionsView.ShowColumns = false;
            this.accountsTreeList.OptionsView.ShowHorzLines = false;
            this.accountsTreeList.OptionsView.ShowIndicator = false;
            this.accountsTreeList.OptionsView.ShowVertLines = false;
            this.accountsTreeList.ParentFieldName = "ParentCategoryID";
            this.accountsTreeList.Size = new System.Drawing.Size(250, 184);
            this.accountsTreeList.TabIndex = 0;
            this.accountsTreeList.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.accountsTreeList_BeforeCheckNode);
            this.accountsTreeList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.accountsTreeList_AfterCheckNode);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 34;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 130;
            // 
            // colAccountCode
            // 
            this.colAccountCode.FieldName = "AccountCode";
            this.colAccountCode.Name = "colAccountCode";
            this.colAccountCode.OptionsColumn.ReadOnly = true;
            this.colAccountCode.Visible = true;
            this.colAccountCode.VisibleIndex = 1;
            this.colAccountCode.Width = 54;
            // 
            // accountsBindingSource
            // 
            this.accountsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.Views.AccountListNode);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(327, 84);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(39, 13);
            this.labelControl6.TabIndex = 18;
            this.labelControl6.Text = "Sort By:";
            // 
            // sortOrderComboBoxEdit
            // 
            this.sortOrderComboBoxEdit.EditValue = "Entry Date";
            this.sortOrderComboBoxEdit.Location = new System.Drawing.Point(415, 81);
            this.sortOrderComboBoxEdit.Name = "sortOrderComboBoxEdit";
            this.sortOrderComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sortOrderComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Entry Date",
            "Due Date"});
            this.sortOrderComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.sortOrderComboBoxEdit.Size = new System.Drawing.Size(184, 20);
            this.sortOrderComboBoxEdit.TabIndex = 19;
            // 
            // showOnlyCollectedCheckEdit
            // 
            this.showOnlyCollectedCheckEdit.Location = new System.Drawing.Point(325, 107);
            this.showOnlyCollectedCheckEdit.Name = "showOnlyCollectedCheckEdit";
            this.showOnlyCollectedCheckEdit.Properties.Caption = "Show only fully recovered disbursements";
            this.showOnlyCollectedCheckEdit.Size = new System.Drawing.Size(274, 19);
            this.showOnlyCollectedCheckEdit.TabIndex = 20;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(325, 29);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(85, 19);
            this.clientCheckEdit.TabIndex = 14;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.EditValue = "";
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(415, 29);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.NullValuePrompt = "[All Clients]";
            this.clientButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.clientButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.clientButtonEdit.TabIndex = 15;
            // 
            // supplierCheckEdit
            // 
            this.supplierCheckEdit.Location = new System.Drawing.Point(325, 3);
            this.supplierCheckEdit.Name = "supplierCheckEdit";
            this.supplierCheckEdit.Properties.Caption = "Supplier:";
            this.supplierCheckEdit.Size = new System.Drawing.Size(84, 19);
            this.supplierCheckEdit.TabIndex = 12;
            // 
            // showMonthlyBreakdownCheckEdit
            // 
            this.showMonthlyBreakdownCheckEdit.Location = new System.Drawing.Point(325, 132);
            this.showMonthlyBreakdownCheckEdit.Name = "showMonthlyBreakdownCheckEdit";
            this.showMonthlyBreakdownCheckEdit.Properties.Caption = "Show monthly breakdown";
            this.showMonthlyBreakdownCheckEdit.Size = new System.Drawing.Size(158, 19);
            this.showMonthlyBreakdownCheckEdit.TabIndex = 21;
            // 
            // paidPeriodPanelControl
            // 
            this.paidPeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.paidPeriodPanelControl.Controls.Add(this.invoiceDateToDateEdit);
            this.paidPeriodPanelControl.Controls.Add(this.invoiceDateFromDateEdit);
            this.paidPeriodPanelControl.Controls.Add(this.issueDateToLabel);
            this.paidPeriodPanelControl.Enabled = false;
            this.paidPeriodPanelControl.Location = new System.Drawing.Point(116, 54);
            this.paidPeriodPanelControl.Name = "paidPeriodPanelControl";
            this.paidPeriodPanelControl.Size = new System.Drawing.Size(184, 20);
            this.paidPeriodPanelControl.TabIndex = 7;
            // 
            // invoiceDateToDateEdit
            // 
            this.invoiceDateToDateEdit.EditValue = null;
            this.invoiceDateToDateEdit.Location = new System.Drawing.Point(103, 0);
            this.invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
            this.invoiceDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateToDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.invoiceDateToDateEdit.Size = new System.Drawing.Size(81, 20);
            this.invoiceDateToDateEdit.TabIndex = 2;
            // 
            // invoiceDateFromDateEdit
            // 
            this.invoiceDateFromDateEdit.EditValue = null;
            this.invoiceDateFromDateEdit.Location = new System.Drawing.Point(0, 0);
            this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            this.invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Size = new System.Drawing.Size(81, 20);
            this.invoiceDateFromDateEdit.TabIndex = 0;
            // 
            // issueDateToLabel
            // 
            this.issueDateToLabel.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.issueDateToLabel.Location = new System.Drawing.Point(84, 3);
            this.issueDateToLabel.Name = "issueDateToLabel";
            this.issueDateToLabel.Size = new System.Drawing.Size(21, 19);
            this.issueDateToLabel.TabIndex = 1;
            this.issueDateToLabel.Text = "to";
            // 
            // paidDateCheckBox
            // 
            this.paidDateCheckBox.Location = new System.Drawing.Point(15, 55);
            this.paidDateCheckBox.Name = "paidDateCheckBox";
            this.paidDateCheckBox.Properties.Caption = "Paid Between:";
            this.paidDateCheckBox.Size = new System.Drawing.Size(95, 19);
            this.paidDateCheckBox.TabIndex = 6;
            // 
            // purchaseTypeComboBoxEdit
            // 
            this.purchaseTypeComboBoxEdit.EditValue = "[Show All]";
            this.purchaseTypeComboBoxEdit.Location = new System.Drawing.Point(116, 81);
            this.purchaseTypeComboBoxEdit.Name = "purchaseTypeComboBoxEdit";
            this.purchaseTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.purchaseTypeComboBoxEdit.Properties.Items.AddRange(new object[] {
            "[Show All]",
            "Matter Disbursement",
            "Office Expense"});
            this.purchaseTypeComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.purchaseTypeComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.purchaseTypeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.purchaseTypeComboBoxEdit.Size = new System.Drawing.Size(184, 20);
            this.purchaseTypeComboBoxEdit.TabIndex = 9;
            this.purchaseTypeComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.purchaseTypeComboBoxEdit_SelectedIndexChanged);
            // 
            // OutsourcePurchasesReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.paidPeriodPanelControl);
            this.Controls.Add(this.paidDateCheckBox);
            this.Controls.Add(this.supplierCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.showMonthlyBreakdownCheckEdit);
            this.Controls.Add(this.showOnlyCollectedCheckEdit);
            this.Controls.Add(this.sortOrderComboBoxEdit);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.popupContainerEdit1);
            this.Controls.Add(this.paymentStatusComboBoxEdit);
            this.Controls.Add(this.purchaseTypeComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.endDateEdit);
            this.Controls.Add(this.startDateEdit);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.dateRangeLabel);
            this.Controls.Add(this.supplierButtonEdit);
            this.Controls.Add(this.labelControl5);
            this.MinimumSize = new System.Drawing.Size(671, 85);
            this.Name = "OutsourcePurchasesReportParameterView";
            this.Size = new System.Drawing.Size(671, 85);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accountsTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortOrderComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOnlyCollectedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showMonthlyBreakdownCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paidPeriodPanelControl)).EndInit();
            this.paidPeriodPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paidDateCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseTypeComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
