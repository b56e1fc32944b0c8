/*
 * Builds the parameter panel for a purchases (disbursements) report and turns the user's choices
 * into a DisbursementsReportCriteria. The constructor links each tick box to the control it
 * enables and sets default dates. OnLoad then fills the division, office-journal and
 * payment-status lists from the injected services and registers supplier and client selectors with
 * the WorkItem, so those services must be set before the view loads. Changing the division or
 * journal reloads the account tree through LoadAccounts. The tree's check handlers keep parent and
 * child check states in step, and GetAccountFilter reads those states back when GetCriteria builds
 * the criteria.
 */
using System;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class PurchasesReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Set by LoadAccounts to the journal whose accounts were last loaded into the tree.
        /// </summary>
        Journal selectedJournal;

        private IContainer components;
        private DevExpress.XtraEditors.ButtonEdit supplierButtonEdit;
        private DevExpress.XtraEditors.DateEdit endDateEdit;
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private DevExpress.XtraEditors.LabelControl toLabel;
        private DevExpress.XtraEditors.LabelControl dateRangeLabel;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit purchaseTypeComboBoxEdit;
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
        private BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl journalLabel;
        private DevExpress.XtraEditors.LookUpEdit journalLookupEdit;

        /// <summary>
        /// Injected by CompositeUI; OnLoad and the edit-value handlers call these services, so they
        /// are null until injection has run.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        public PurchasesReportParameterView()
        {
            InitializeComponent();

            // Binds the tick box's Checked to the button edit's Enabled, so ticking enables the
            // edit; GetCriteria also ignores the supplier and client values while unticked.
            supplierCheckEdit.DataBindings.Add("Checked", supplierButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Default period runs from midnight on the 1st of the current month to today; for any
            // day of a month the start becomes the 1st of that same month.
            startDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            endDateEdit.DateTime = DateTime.Today;

            paidDateCheckBox.DataBindings.Add("Checked", paidPeriodPanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // The accounts popup stays disabled until purchase type index 2 is chosen, and while
            // it is disabled GetCriteria sends null CategoryAccounts.
            popupContainerEdit1.Enabled = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The leading null entry gives the lookup a row that shows the "(Show All Divisions)"
            // null text, so the user can go back to no division.
            var divisions = new Division[] {null}
                .Concat(BusinessCoreService.FindDivisions(null).ToList()).ToList();

            divisionsBindingSource.DataSource = divisions;
            divisionLookUpEdit.EditValue = null;

            var journals = AccountingService.FindJournals(JournalType.Office)
                .Select(ja => EntityTranslatorService.Translate<Journal>(ja))
                .Select(j => new FormattedJournal(j)).ToList();

            journalBindingSource.DataSource = journals;

            // OrderByDescending on IsDefault puts default journals (true) ahead of the others, so
            // FirstOrDefault picks a default journal's ID, or the first journal's if none is
            // default, or the type's default value when the list is empty; the journal
            // EditValueChanged handler then loads the account tree.
            journalLookupEdit.EditValue = journals.OrderByDescending(jn => jn.IsDefault)
                .Select(jn => jn.JournalID)
                .FirstOrDefault();

            // Only Unpaid, PartiallyPaid and Paid are offered; the other enum members are filtered
            // out.
            var allStatuses = EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>()
                .Where(pi => pi.Value == (short)PaymentStatusType.Unpaid || pi.Value == (short)PaymentStatusType.PartiallyPaid || pi.Value == (short)PaymentStatusType.Paid)
                .ToList();

            paymentStatusBindingSource.DataSource = allStatuses;

            // Pre-ticks Unpaid; object.Equals only matches when the item value is a boxed
            // PaymentStatusType equal to Unpaid, not its short number.
            foreach (var item in paymentStatusComboBoxEdit.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where(item => object.Equals(item.Value, PaymentStatusType.Unpaid)))
            {
                item.CheckState = CheckState.Checked;
            }

            // Each selector is built around its button edit and added to the WorkItem's smart
            // parts.
            var sGD = new SupplierSelector(this.supplierButtonEdit);
            WorkItem.SmartParts.Add(sGD);

            var cGD = new ClientSelector(this.clientButtonEdit);
            WorkItem.SmartParts.Add(cGD);
        }
        
        void journalLookupEdit_EditValueChanged(object sender, EventArgs e)
        {
            // A value that is not a boxed long gives null, and LoadAccounts then empties the tree.
            var journalId = journalLookupEdit.EditValue as long?;

            LoadAccounts(journalId);
        }

        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var divisionId = divisionLookUpEdit.EditValue as long?;
            
            if (divisionId.HasValue)
            {
                // Single throws unless exactly one accounting division has this division ID; its
                // office journal becomes the selected journal.
                var currentOfficeDivision = AccountingService.FindAccountingDivisions()
                    .Single(dv => dv.Division.DivisionID == divisionId.Value);

                journalLookupEdit.EditValue = currentOfficeDivision.AccountingDivision.OfficeJournalID;
                // This explicit call reloads the tree even when the journal value was already that
                // journal.
                LoadAccounts(currentOfficeDivision.AccountingDivision.OfficeJournalID);
            }
            else
            {
                // Choosing the null "all divisions" row empties the tree but keeps the journal
                // lookup's current value.
                LoadAccounts(null);
            }            
        }

        /// <summary>
        /// Fills the account tree for one journal: the journal's accounts, de-duplicated through
        /// Distinct on FormattedAccount, plus every account category. Union then drops nodes equal
        /// under AccountListNode's equality, and the tree nests them through its UniqueID key and
        /// ParentCategoryID parent fields. A null journal ID empties the tree.
        /// </summary>
        private void LoadAccounts(long? journalId)
        {
            if (!journalId.HasValue)
            {
                this.accountsBindingSource.DataSource = null;
                return;
            }

            selectedJournal = EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(journalId.Value));

            var uniqueAccounts = selectedJournal.JournalAccounts
                .Select(ja => new FormattedAccount(ja.Account))
                .Distinct()
                .Select(ja => new AccountListNode(ja))
                .ToList();
            var allAccountCategories = AccountingService.FindAccountCategories()
                .Select(ac => new AccountListNode(ac))
                .ToList();

            var mergedAccounts = uniqueAccounts.Union(allAccountCategories).ToList();

            this.accountsBindingSource.DataSource = mergedAccounts;
        }

        /// <summary>
        /// Walks the tree and returns one filter entry per fully checked node, using its account ID
        /// if it is an account or its category ID otherwise. Children of a checked node are not
        /// visited, while indeterminate nodes are searched further down. Example: a category whose
        /// three accounts are all checked yields one category entry, and two of the three yield two
        /// account entries.
        /// </summary>
        IList<CategoryAccount> GetAccountFilter(TreeListNodes nodes)
        {
            var rtn = new List<CategoryAccount>();

            foreach (TreeListNode node in nodes)
            {
                var data = (AccountListNode)this.accountsTreeList.GetDataRecordByNode(node);

                if (node.CheckState == CheckState.Checked)
                {
                    if (data.Account != null)
                    {
                        rtn.Add(new CategoryAccount { AccountID = data.Account.AccountID });
                    }
                    else
                    {
                        rtn.Add(new CategoryAccount { CategoryID = data.Category.AccountCategoryID });
                    }
                }
                else if (node.CheckState == CheckState.Indeterminate)
                {
                    rtn.AddRange(GetAccountFilter(node.Nodes));
                }
            }

            return rtn;
        }

        /// <summary>
        /// Same walk as GetAccountFilter but returns the nodes themselves, so the order of both
        /// results matches.
        /// </summary>
        IList<TreeListNode> GetCheckedNodes(IEnumerable<TreeListNode> nodes)
        {
            var rtn = new List<TreeListNode>();

            foreach (TreeListNode node in nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    rtn.Add(node);
                }
                else if (node.CheckState == CheckState.Indeterminate)
                {
                    rtn.AddRange(GetCheckedNodes(node.Nodes.Cast<TreeListNode>()));
                }
            }

            return rtn;
        }
        /// <summary>
        /// The criteria of the view's choices: the period, division, supplier and client (while ticked), the payment
        /// statuses checked, the paid period (while ticked), the office expense accounts checked, the order and the
        /// options.
        /// </summary>
        public DisbursementsReportCriteria GetCriteria()
        {
            // Supplier and client become null when unticked or when the edit holds no resolved
            // Formatted value. An empty status selection gives an empty array.
            // HideMatterDisbursements is true only for purchase type index 2, and Ordering passes
            // the combo's display text.
            return new DisbursementsReportCriteria
            {
                PeriodStart = startDateEdit.DateTime,
                PeriodEnd = endDateEdit.DateTime,
                DivisionID = divisionLookUpEdit.EditValue as long?,
                SupplierID = supplierCheckEdit.Checked ? (supplierButtonEdit.EditValue as FormattedSupplier)?.SupplierID : null,
                ClientID = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                PaymentStatuses = paymentStatusComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                    .Where(i => i.CheckState == CheckState.Checked).Select(i => (PaymentStatusType)i.Value).ToArray(),
                PaymentPeriod = paidDateCheckBox.Checked ? new LANBEREX.Infrastructure.Library.DataTypes.Range<DateTime?>(invoiceDateFromDateEdit.DateTime, invoiceDateToDateEdit.DateTime) : null,
                HideMatterDisbursements = purchaseTypeComboBoxEdit.SelectedIndex == 2,
                CategoryAccounts = popupContainerEdit1.Enabled ? GetAccountFilter(accountsTreeList.Nodes).ToArray() : null,
                Ordering = sortOrderComboBoxEdit.Text,
                ShowOnlyReceipted = showOnlyCollectedCheckEdit.Checked,
                ShowMonthlyBreakdown = showMonthlyBreakdownCheckEdit.Checked
            };
        }

        /// <summary>
        /// Clears old errors, runs the base validation, then flags supplier text that never
        /// resolved to a FormattedSupplier; this check does not look at the supplier tick box.
        /// </summary>
        public override bool ValidateChildren()
        {
            this.ErrorProvider.ClearErrors();

            var valid = base.ValidateChildren();

            if (!(supplierButtonEdit.EditValue is FormattedSupplier) && !string.IsNullOrEmpty(this.supplierButtonEdit.Text))
            {
                ErrorProvider.SetError(this.supplierButtonEdit, "Please specify a valid supplier, or nothing");
                valid = false;
            }

            return valid;
        }

        private void accountsTreeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            this.SetParentCheckState(e.Node);
        }

        /// <summary>
        /// Recomputes the parent's state from its children and repeats up to the root. All children
        /// checked means checked, any checked or indeterminate means indeterminate, and otherwise
        /// the parent is unchecked. Example: two of three children checked makes the parent
        /// indeterminate.
        /// </summary>
        void SetParentCheckState(TreeListNode node)
        {
            var parent = node.ParentNode;

            if (parent == null)
            {
                return;
            }

            var areAllChildrenChecked = parent.Nodes.Cast<TreeListNode>()
                .All(tn => tn.CheckState == CheckState.Checked);

            var areAnyChildrenOrIndeterminate = parent.Nodes.Cast<TreeListNode>()
                .Any(tn => tn.CheckState == CheckState.Checked || tn.CheckState == CheckState.Indeterminate);

            if (areAllChildrenChecked)
            {
                parent.CheckState = CheckState.Checked;
            }
            else if (areAnyChildrenOrIndeterminate)
            {
                parent.CheckState = CheckState.Indeterminate;
            }
            else
            {
                parent.CheckState = CheckState.Unchecked;
            }

            SetParentCheckState(parent);
        }

        private void accountsTreeList_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            //tri-state behaviour
            if (e.State == CheckState.Indeterminate || e.PrevState == CheckState.Indeterminate)
            {
                // A click that would move into or out of indeterminate becomes a full check, and
                // the whole subtree is checked to match.
                e.State = CheckState.Checked;
                SetChildCheckState(e.Node, true);
            }
            else if (e.State == CheckState.Unchecked)
            {
                // Unchecking a node clears its whole subtree, so no checked child is left under an
                // unchecked parent.
                SetChildCheckState(e.Node, false);
            }
        }

        //bubble a check down to children
        void SetChildCheckState(TreeListNode node, bool check)
        {
            // Sets the given node as well as every descendant, depth first.
            node.Checked = check;
            foreach (TreeListNode childNode in node.Nodes)
            {
                SetChildCheckState(childNode, check);
            }
        }

        /// <summary>
        /// Zero filter entries means no filter. With exactly one entry, GetCheckedNodes stops at
        /// the same fully checked node, so index 0 is that node and its name is shown.
        /// </summary>
        private void popupContainerEdit1_QueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            var accounts = GetAccountFilter(this.accountsTreeList.Nodes);
            if (accounts.Count == 0)
            {
                e.DisplayText = "[Show All]";
            }
            else if (accounts.Count == 1)
            {
                var selectedNodes = GetCheckedNodes(this.accountsTreeList.Nodes.Cast<TreeListNode>());
                e.DisplayText = selectedNodes[0].GetDisplayText(colName);
            }
            else
            {
                e.DisplayText = "[Multiple Accounts]";
            }
        }

        private void purchaseTypeComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices 0 and 1 disable the accounts popup; earlier checks stay in the tree but
            // GetCriteria ignores them while it is disabled.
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
        /// The components container owns the binding sources created with it, so disposing it
        /// releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and attaches every event handler, so the constructor's
        /// code after this call already has them. It also sets the tree's key and parent fields
        /// that nest accounts under categories, and a NotEquals validation rule on the journal
        /// lookup through ValidationProvider.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.DXErrorProvider.ConditionValidatonRule conditionValidationRule1 = new DevExpress.XtraEditors.DXErrorProvider.ConditionValidatonRule();
            this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.toLabel = new DevExpress.XtraEditors.LabelControl();
            this.dateRangeLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.purchaseTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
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
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.journalLookupEdit = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseTypeComboBoxEdit.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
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
            this.supplierButtonEdit.TabIndex = 14;
            // 
            // endDateEdit
            // 
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Location = new System.Drawing.Point(219, 55);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Size = new System.Drawing.Size(81, 20);
            this.endDateEdit.TabIndex = 7;
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new System.Drawing.Point(116, 55);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Size = new System.Drawing.Size(81, 20);
            this.startDateEdit.TabIndex = 5;
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(203, 58);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(10, 13);
            this.toLabel.TabIndex = 6;
            this.toLabel.Text = "to";
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Location = new System.Drawing.Point(17, 58);
            this.dateRangeLabel.Name = "dateRangeLabel";
            this.dateRangeLabel.Size = new System.Drawing.Size(61, 13);
            this.dateRangeLabel.TabIndex = 4;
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
            // purchaseTypeComboBoxEdit
            // 
            this.purchaseTypeComboBoxEdit.EditValue = "[Show All]";
            this.purchaseTypeComboBoxEdit.Location = new System.Drawing.Point(116, 107);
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
            this.purchaseTypeComboBoxEdit.TabIndex = 11;
            this.purchaseTypeComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.purchaseTypeComboBoxEdit_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(17, 110);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(75, 13);
            this.labelControl3.TabIndex = 10;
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
            this.paymentStatusComboBoxEdit.TabIndex = 19;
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
            this.labelControl4.TabIndex = 18;
            this.labelControl4.Text = "Payment Status:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(17, 136);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 12;
            this.labelControl5.Text = "Accounts:";
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Location = new System.Drawing.Point(116, 133);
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
            this.popupContainerControl1.Location = new System.Drawing.Point(116, 133);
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
            this.accountsTreeList.KeyFieldName = "UniqueID";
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
            this.labelControl6.TabIndex = 20;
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
            this.sortOrderComboBoxEdit.TabIndex = 21;
            // 
            // showOnlyCollectedCheckEdit
            // 
            this.showOnlyCollectedCheckEdit.Location = new System.Drawing.Point(325, 107);
            this.showOnlyCollectedCheckEdit.Name = "showOnlyCollectedCheckEdit";
            this.showOnlyCollectedCheckEdit.Properties.Caption = "Show only recovered disbursements";
            this.showOnlyCollectedCheckEdit.Size = new System.Drawing.Size(274, 19);
            toolTipTitleItem1.Text = "Show only recovered disbursements";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Partially recovered disbursements will also be included.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.showOnlyCollectedCheckEdit.SuperTip = superToolTip1;
            this.showOnlyCollectedCheckEdit.TabIndex = 22;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(325, 29);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(85, 19);
            this.clientCheckEdit.TabIndex = 15;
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
            this.clientButtonEdit.TabIndex = 16;
            // 
            // supplierCheckEdit
            // 
            this.supplierCheckEdit.Location = new System.Drawing.Point(325, 3);
            this.supplierCheckEdit.Name = "supplierCheckEdit";
            this.supplierCheckEdit.Properties.Caption = "Supplier:";
            this.supplierCheckEdit.Size = new System.Drawing.Size(84, 19);
            this.supplierCheckEdit.TabIndex = 13;
            // 
            // showMonthlyBreakdownCheckEdit
            // 
            this.showMonthlyBreakdownCheckEdit.Location = new System.Drawing.Point(325, 132);
            this.showMonthlyBreakdownCheckEdit.Name = "showMonthlyBreakdownCheckEdit";
            this.showMonthlyBreakdownCheckEdit.Properties.Caption = "Show monthly breakdown";
            this.showMonthlyBreakdownCheckEdit.Size = new System.Drawing.Size(158, 19);
            this.showMonthlyBreakdownCheckEdit.TabIndex = 23;
            // 
            // paidPeriodPanelControl
            // 
            this.paidPeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.paidPeriodPanelControl.Controls.Add(this.invoiceDateToDateEdit);
            this.paidPeriodPanelControl.Controls.Add(this.invoiceDateFromDateEdit);
            this.paidPeriodPanelControl.Controls.Add(this.issueDateToLabel);
            this.paidPeriodPanelControl.Enabled = false;
            this.paidPeriodPanelControl.Location = new System.Drawing.Point(116, 81);
            this.paidPeriodPanelControl.Name = "paidPeriodPanelControl";
            this.paidPeriodPanelControl.Size = new System.Drawing.Size(184, 20);
            this.paidPeriodPanelControl.TabIndex = 9;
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
            this.paidDateCheckBox.Location = new System.Drawing.Point(15, 82);
            this.paidDateCheckBox.Name = "paidDateCheckBox";
            this.paidDateCheckBox.Properties.Caption = "Paid Between:";
            this.paidDateCheckBox.Size = new System.Drawing.Size(95, 19);
            this.paidDateCheckBox.TabIndex = 8;
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(17, 32);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(42, 13);
            this.journalLabel.TabIndex = 2;
            this.journalLabel.Text = "Journal: ";
            // 
            // journalLookupEdit
            // 
            this.journalLookupEdit.Location = new System.Drawing.Point(116, 29);
            this.journalLookupEdit.Name = "journalLookupEdit";
            this.journalLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookupEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "Name", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.journalLookupEdit.Properties.DataSource = this.journalBindingSource;
            this.journalLookupEdit.Properties.DisplayMember = "JournalName";
            this.journalLookupEdit.Properties.NullText = "";
            this.journalLookupEdit.Properties.ValueMember = "JournalID";
            this.journalLookupEdit.Size = new System.Drawing.Size(184, 20);
            this.journalLookupEdit.TabIndex = 3;
            conditionValidationRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.NotEquals;
            conditionValidationRule1.ErrorText = "It seems you haven't selected a Journal";
            this.ValidationProvider.SetValidationRule(this.journalLookupEdit, conditionValidationRule1);
            this.journalLookupEdit.EditValueChanged += new System.EventHandler(this.journalLookupEdit_EditValueChanged);
            // 
            // PurchasesReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.journalLabel);
            this.Controls.Add(this.journalLookupEdit);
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
            this.MinimumSize = new System.Drawing.Size(671, 167);
            this.Name = "PurchasesReportParameterView";
            this.Size = new System.Drawing.Size(671, 167);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseTypeComboBoxEdit.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
