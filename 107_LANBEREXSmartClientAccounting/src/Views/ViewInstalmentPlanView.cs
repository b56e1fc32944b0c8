/*
 * Shows one invoice's instalment plan beside the payments recorded against that invoice, and lets
 * the user save the plan, ask to change it or delete it. InitView must run first: it stores the
 * invoice and plan, fills the read-only header fields, fetches the invoice's payments from the
 * accounting service and builds a schedule showing how those payments cover each instalment. Each
 * button handler sets DialogResult, and for Change or Delete also IsChange or IsDelete, then
 * closes the view. The caller reads those three values afterwards to learn the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class ViewInstalmentPlanView : BaseView
    {
        #region Data members...

        /// <summary>
        /// Set only by InitView and read by the loading code and the OK and Delete handlers; null
        /// until InitView succeeds.
        /// </summary>
        private FormattedInvoice _invoice;
        private InvoiceInstalmentPlan _instalmentPlan;
        /// <summary>
        /// Both flags are reset to false by InitView and set to true only by the matching button
        /// handler, just before the view closes.
        /// </summary>
        private bool _isDelete;
        private bool _isChange;

        #endregion

        #region Properties...

        /// <summary>
        /// Injected through CompositeUI; InitView uses it at once to load ledger entries, so it
        /// must be set before InitView is called.
        /// </summary>
        [ServiceDependency]
        public WebService.ServiceContracts.IAccountingService AccountingService { get; set; }
        /// <summary>
        /// Written before CloseView so the caller can tell how the view closed; a failed save or a
        /// declined delete leaves it unchanged.
        /// </summary>
        public DialogResult DialogResult { get; set; }
        public bool IsDelete { get { return _isDelete; } }
        public bool IsChange { get { return _isChange; } }

        #endregion

        #region Constructor...

        public ViewInstalmentPlanView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods...

        #region InitView

        /// <summary>
        /// If either argument is null, a message is shown and the method returns before any field,
        /// grid or flag is touched. canModify shows or hides the Change and Delete buttons.
        /// </summary>
        public void InitView(FormattedInvoice invoice, InvoiceInstalmentPlan instalmentPlan, bool canModify)
        {
            if (invoice == null)
            {
                MessageBox.Show("This action can only be performed when an invoice has been selected",
                    "View Instalment Plan", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (instalmentPlan == null)
            {
                MessageBox.Show("This action can only be performed when an instalment plan has been created",
                    "View Instalment Plan", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _invoice = invoice;
            _instalmentPlan = instalmentPlan;

            clientMatterTextEdit.EditValue = _invoice.Matter.MatterNumber;
            descriptionTextEdit.EditValue = _invoice.InvoiceTitle;
            invoiceTextEdit.EditValue = _invoice.DisplayName;
            invoiceAmountTextEdit.EditValue = _invoice.TotalAmount;
            outstandingAmountTextEdit.EditValue = _invoice.Balance;

            // Must follow the two assignments above, because the schedule is built from _invoice
            // and _instalmentPlan.
            loadInstalmentsAndPayments();
            _isDelete = false;
            _isChange = false;
            changeButton.Visible = canModify;
            deleteButton.Visible = canModify;
        }

        #endregion

        #region Event Handlers

        private void okButton_Click(object sender, EventArgs e)
        {
            // The view closes only if the service reports success; otherwise it stays open so the
            // user can retry or cancel.
            if (AccountingService.SaveInvoiceInstalmentPlan(_instalmentPlan))
            {
                DialogResult = DialogResult.OK;
                CloseView();
            }
            else
            {
                MessageBox.Show("Creation of the Invoice Instalment Plan failed.", "Invoice Instalment Plan",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            CloseView();
        }

        /// <summary>
        /// Nothing is saved here; the caller is expected to act on IsChange.
        /// </summary>
        private void changeButton_Click(object sender, EventArgs e)
        {
            _isChange = true;
            DialogResult = DialogResult.OK;
            CloseView();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so the service delete runs only after the user answers Yes.
            // If the user answers No or the delete returns false, the view stays open and no flag
            // changes.
            if (MessageBox.Show("Are you sure you want to delete this Invoice Instalment Plan?",
                "Invoice Instalment Plan", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes &&
                AccountingService.DeleteInvoiceInstalmentPlan(_invoice.InvoiceID))
            {
                _isDelete = true;
                DialogResult = DialogResult.OK;
                CloseView();
            }
        }

        #endregion
        #region Private Methods...

        /// <summary>
        /// Example: 100 paid before the start date and 120 after, three instalments of 100 with a
        /// final amount of 50. The opening row is 100/100. Then row 1 is 100/100 with 20 left, row
        /// 2 is 100/20 and the remainder is clamped to 0, and row 3 is 50/0.
        /// </summary>
        private void loadInstalmentsAndPayments()
        {
            IList<Transaction> payments = GetInvoicePayments();
            paymentsBindingSource.DataSource = payments;
            // Only payments dated strictly before the plan's start day count here; a payment on
            // the start day itself counts toward the instalments.
            decimal paymentBalance = (from a in payments where a.TransactionDate.Date < _instalmentPlan.StartDate.Date select a.Amount).Sum();

            // This sum covers payments dated on or after the start day; the loop spends it on
            // instalments in date order.
            decimal totalPayments = payments.Select(a => a.Amount).Sum() - paymentBalance;
            // An opening row dated at the start date shows the earlier payments as fully paid.
            var instalments = new List<InstalmentPayment> { new InstalmentPayment { Amount = paymentBalance, AmountPaid = paymentBalance, InstalmentDate = _instalmentPlan.StartDate } };

            // Instalment i falls DaysBetween * i days after the start date. If InstalmentNumber is
            // 0 or less, only the opening row is shown.
            for (int i = 1; i <= _instalmentPlan.InstalmentNumber; i++)
            {
                var amount = _instalmentPlan.InstalmentAmount;
                if (i == _instalmentPlan.InstalmentNumber)
                {
                    amount = _instalmentPlan.FinalPaymentAmount;
                }
                instalments.Add(new InstalmentPayment
                {
                    Amount = amount,
                    AmountPaid = totalPayments >= amount ? amount : totalPayments,
                    InstalmentDate = _instalmentPlan.StartDate.AddDays(_instalmentPlan.DaysBetween * i)
                });
                totalPayments = totalPayments - amount;
                // The clamp keeps AmountPaid at zero, rather than negative, on every row after the
                // payments run out.
                if (totalPayments <= 0) totalPayments = 0;
            }
            instalmentsBindingSource.DataSource = instalments;
        }

        /// <summary>
        /// Keeps the Transaction of each ledger entry for this invoice that has a Payment, sorted
        /// by ascending TransactionDate so the payments grid lists the oldest first.
        /// </summary>
        private List<Transaction> GetInvoicePayments()
        {
            var payments = new List<Transaction>();
            foreach (var entry in AccountingService.FindLedgerEntries(new LedgerEntryCriteria {InvoiceID = _invoice.InvoiceID}).LedgerEntries)
            {
                if (entry.Payment != null)
                {
                    payments.Add(entry.Transaction);
                }
            }
            return payments.OrderBy(a => a.TransactionDate).ToList();
        }

        #endregion

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The payments binding source is given InstalmentPayment as its design-time type, but at
        /// run time it is replaced with a Transaction list; its columns bind to TransactionDate and
        /// Amount.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.clientMatterlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.clientMatterTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.descriptionTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.descriptionLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.invoiceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.invoiceLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.outstandingAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.outstandingAmountlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.invoiceAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.amountLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.instalmentsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.instalmentsGridControl = new DevExpress.XtraGrid.GridControl();
            this.instalmentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.instalmentsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInstalmentDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstalmentAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstalmentAmountPaid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.paymentsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.paymentsGridControl = new DevExpress.XtraGrid.GridControl();
            this.paymentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPaymentDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.changeButton = new DevExpress.XtraEditors.SimpleButton();
            this.deleteButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientMatterTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsGroupControl)).BeginInit();
            this.instalmentsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsGroupControl)).BeginInit();
            this.paymentsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(689, 468);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(607, 468);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // clientMatterlabelControl
            // 
            this.clientMatterlabelControl.Location = new System.Drawing.Point(11, 14);
            this.clientMatterlabelControl.Name = "clientMatterlabelControl";
            this.clientMatterlabelControl.Size = new System.Drawing.Size(67, 13);
            this.clientMatterlabelControl.TabIndex = 0;
            this.clientMatterlabelControl.Text = "Client\\Matter:";
            // 
            // clientMatterTextEdit
            // 
            this.clientMatterTextEdit.Location = new System.Drawing.Point(84, 11);
            this.clientMatterTextEdit.Name = "clientMatterTextEdit";
            this.clientMatterTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.clientMatterTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.clientMatterTextEdit.Properties.EditFormat.FormatString = "n2";
            this.clientMatterTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.clientMatterTextEdit.Properties.ReadOnly = true;
            this.clientMatterTextEdit.Properties.UseMaskAsDisplayFormat = true;
            this.clientMatterTextEdit.Size = new System.Drawing.Size(180, 20);
            this.clientMatterTextEdit.TabIndex = 0;
            this.clientMatterTextEdit.TabStop = false;
            // 
            // descriptionTextEdit
            // 
            this.descriptionTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionTextEdit.Location = new System.Drawing.Point(363, 11);
            this.descriptionTextEdit.Name = "descriptionTextEdit";
            this.descriptionTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.descriptionTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.descriptionTextEdit.Properties.EditFormat.FormatString = "n2";
            this.descriptionTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.descriptionTextEdit.Properties.ReadOnly = true;
            this.descriptionTextEdit.Properties.UseMaskAsDisplayFormat = true;
            this.descriptionTextEdit.Size = new System.Drawing.Size(401, 20);
            this.descriptionTextEdit.TabIndex = 2;
            this.descriptionTextEdit.TabStop = false;
            // 
            // descriptionLabelControl
            // 
            this.descriptionLabelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionLabelControl.Location = new System.Drawing.Point(300, 14);
            this.descriptionLabelControl.Name = "descriptionLabelControl";
            this.descriptionLabelControl.Size = new System.Drawing.Size(57, 13);
            this.descriptionLabelControl.TabIndex = 1;
            this.descriptionLabelControl.Text = "Description:";
            // 
            // invoiceTextEdit
            // 
            this.invoiceTextEdit.Location = new System.Drawing.Point(84, 47);
            this.invoiceTextEdit.Name = "invoiceTextEdit";
            this.invoiceTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.invoiceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.invoiceTextEdit.Properties.EditFormat.FormatString = "n2";
            this.invoiceTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.invoiceTextEdit.Properties.ReadOnly = true;
            this.invoiceTextEdit.Properties.UseMaskAsDisplayFormat = true;
            this.invoiceTextEdit.Size = new System.Drawing.Size(180, 20);
            this.invoiceTextEdit.TabIndex = 4;
            this.invoiceTextEdit.TabStop = false;
            // 
            // invoiceLabelControl
            // 
            this.invoiceLabelControl.Location = new System.Drawing.Point(39, 50);
            this.invoiceLabelControl.Name = "invoiceLabelControl";
            this.invoiceLabelControl.Size = new System.Drawing.Size(39, 13);
            this.invoiceLabelControl.TabIndex = 3;
            this.invoiceLabelControl.Text = "Invoice:";
            // 
            // outstandingAmountTextEdit
            // 
            this.outstandingAmountTextEdit.Location = new System.Drawing.Point(607, 47);
            this.outstandingAmountTextEdit.Name = "outstandingAmountTextEdit";
            this.outstandingAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.outstandingAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.outstandingAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.outstandingAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.outstandingAmountTextEdit.Properties.ReadOnly = true;
            this.outstandingAmountTextEdit.Properties.UseMaskAsDisplayFormat = true;
            this.outstandingAmountTextEdit.Size = new System.Drawing.Size(156, 20);
            this.outstandingAmountTextEdit.TabIndex = 8;
            this.outstandingAmountTextEdit.TabStop = false;
            // 
            // outstandingAmountlabelControl
            // 
            this.outstandingAmountlabelControl.Location = new System.Drawing.Point(538, 50);
            this.outstandingAmountlabelControl.Name = "outstandingAmountlabelControl";
            this.outstandingAmountlabelControl.Size = new System.Drawing.Size(63, 13);
            this.outstandingAmountlabelControl.TabIndex = 7;
            this.outstandingAmountlabelControl.Text = "Outstanding:";
            // 
            // invoiceAmountTextEdit
            // 
            this.invoiceAmountTextEdit.Location = new System.Drawing.Point(363, 47);
            this.invoiceAmountTextEdit.Name = "invoiceAmountTextEdit";
            this.invoiceAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.invoiceAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.invoiceAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.invoiceAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.invoiceAmountTextEdit.Properties.ReadOnly = true;
            this.invoiceAmountTextEdit.Properties.UseMaskAsDisplayFormat = true;
            this.invoiceAmountTextEdit.Size = new System.Drawing.Size(156, 20);
            this.invoiceAmountTextEdit.TabIndex = 6;
            this.invoiceAmountTextEdit.TabStop = false;
            // 
            // amountLabelControl
            // 
            this.amountLabelControl.Location = new System.Drawing.Point(316, 50);
            this.amountLabelControl.Name = "amountLabelControl";
            this.amountLabelControl.Size = new System.Drawing.Size(41, 13);
            this.amountLabelControl.TabIndex = 5;
            this.amountLabelControl.Text = "Amount:";
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl.Location = new System.Drawing.Point(0, 85);
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.instalmentsGroupControl);
            this.splitContainerControl.Panel1.Text = "Panel1";
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.paymentsGroupControl);
            this.splitContainerControl.Panel2.Text = "Panel2";
            this.splitContainerControl.Size = new System.Drawing.Size(767, 366);
            this.splitContainerControl.SplitterPosition = 435;
            this.splitContainerControl.TabIndex = 19;
            // 
            // instalmentsGroupControl
            // 
            this.instalmentsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.instalmentsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.instalmentsGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.instalmentsGroupControl.Controls.Add(this.instalmentsGridControl);
            this.instalmentsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instalmentsGroupControl.Location = new System.Drawing.Point(0, 0);
            this.instalmentsGroupControl.Name = "instalmentsGroupControl";
            this.instalmentsGroupControl.Size = new System.Drawing.Size(435, 366);
            this.instalmentsGroupControl.TabIndex = 0;
            this.instalmentsGroupControl.Text = "Instalments";
            // 
            // instalmentsGridControl
            // 
            this.instalmentsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.instalmentsGridControl.DataSource = this.instalmentsBindingSource;
            gridLevelNode1.RelationName = "Level1";
            this.instalmentsGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.instalmentsGridControl.Location = new System.Drawing.Point(0, 26);
            this.instalmentsGridControl.MainView = this.instalmentsGridView;
            this.instalmentsGridControl.Name = "instalmentsGridControl";
            this.instalmentsGridControl.Size = new System.Drawing.Size(432, 337);
            this.instalmentsGridControl.TabIndex = 0;
            this.instalmentsGridControl.TabStop = false;
            this.instalmentsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.instalmentsGridView});
            // 
            // instalmentsBindingSource
            // 
            this.instalmentsBindingSource.DataSource = typeof(ViewInstalmentPlanView.InstalmentPayment);
            // 
            // instalmentsGridView
            // 
            this.instalmentsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.instalmentsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.instalmentsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInstalmentDate,
            this.colInstalmentAmount,
            this.colInstalmentAmountPaid});
            this.instalmentsGridView.GridControl = this.instalmentsGridControl;
            this.instalmentsGridView.Name = "instalmentsGridView";
            this.instalmentsGridView.OptionsCustomization.AllowGroup = false;
            this.instalmentsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.instalmentsGridView.OptionsMenu.EnableFooterMenu = false;
            this.instalmentsGridView.OptionsSelection.MultiSelect = true;
            this.instalmentsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.instalmentsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colInstalmentDate
            // 
            this.colInstalmentDate.Caption = "Date";
            this.colInstalmentDate.FieldName = "InstalmentDate";
            this.colInstalmentDate.Name = "colInstalmentDate";
            this.colInstalmentDate.OptionsColumn.FixedWidth = true;
            this.colInstalmentDate.Visible = true;
            this.colInstalmentDate.VisibleIndex = 0;
            this.colInstalmentDate.Width = 40;
            // 
            // colInstalmentAmount
            // 
            this.colInstalmentAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colInstalmentAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colInstalmentAmount.DisplayFormat.FormatString = "c2";
            this.colInstalmentAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInstalmentAmount.FieldName = "Amount";
            this.colInstalmentAmount.Name = "colInstalmentAmount";
            this.colInstalmentAmount.OptionsColumn.AllowEdit = false;
            this.colInstalmentAmount.OptionsColumn.FixedWidth = true;
            this.colInstalmentAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Amount", "{0:c2}"),
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "Amount", "{0}")});
            this.colInstalmentAmount.Visible = true;
            this.colInstalmentAmount.VisibleIndex = 1;
            // 
            // colInstalmentAmountPaid
            // 
            this.colInstalmentAmountPaid.AppearanceHeader.Options.UseTextOptions = true;
            this.colInstalmentAmountPaid.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colInstalmentAmountPaid.DisplayFormat.FormatString = "c2";
            this.colInstalmentAmountPaid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInstalmentAmountPaid.FieldName = "AmountPaid";
            this.colInstalmentAmountPaid.Name = "colInstalmentAmountPaid";
            this.colInstalmentAmountPaid.OptionsColumn.AllowEdit = false;
            this.colInstalmentAmountPaid.OptionsColumn.FixedWidth = true;
            this.colInstalmentAmountPaid.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "AmountPaid", "{0:c2}"),
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "Amount", "{0}")});
            this.colInstalmentAmountPaid.Visible = true;
            this.colInstalmentAmountPaid.VisibleIndex = 2;
            // 
            // paymentsGroupControl
            // 
            this.paymentsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.paymentsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.paymentsGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.paymentsGroupControl.Controls.Add(this.paymentsGridControl);
            this.paymentsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paymentsGroupControl.Location = new System.Drawing.Point(0, 0);
            this.paymentsGroupControl.Name = "paymentsGroupControl";
            this.paymentsGroupControl.Size = new System.Drawing.Size(322, 366);
            this.paymentsGroupControl.TabIndex = 0;
            this.paymentsGroupControl.Text = "Payments";
            // 
            // paymentsGridControl
            // 
            this.paymentsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentsGridControl.DataSource = this.paymentsBindingSource;
            this.paymentsGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.paymentsGridControl.Location = new System.Drawing.Point(0, 26);
            this.paymentsGridControl.MainView = this.paymentsGridView;
            this.paymentsGridControl.Name = "paymentsGridControl";
            this.paymentsGridControl.Size = new System.Drawing.Size(318, 337);
            this.paymentsGridControl.TabIndex = 0;
            this.paymentsGridControl.TabStop = false;
            this.paymentsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.paymentsGridView});
            // 
            // paymentsBindingSource
            // 
            this.paymentsBindingSource.DataSource = typeof(ViewInstalmentPlanView.InstalmentPayment);
            // 
            // paymentsGridView
            // 
            this.paymentsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.paymentsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.paymentsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPaymentDate,
            this.colPaymentAmount});
            this.paymentsGridView.GridControl = this.paymentsGridControl;
            this.paymentsGridView.Name = "paymentsGridView";
            this.paymentsGridView.OptionsCustomization.AllowGroup = false;
            this.paymentsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.paymentsGridView.OptionsMenu.EnableFooterMenu = false;
            this.paymentsGridView.OptionsSelection.MultiSelect = true;
            this.paymentsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.paymentsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colPaymentDate
            // 
            this.colPaymentDate.Caption = "Date";
            this.colPaymentDate.FieldName = "TransactionDate";
            this.colPaymentDate.Name = "colPaymentDate";
            this.colPaymentDate.OptionsColumn.FixedWidth = true;
            this.colPaymentDate.Visible = true;
            this.colPaymentDate.VisibleIndex = 0;
            this.colPaymentDate.Width = 40;
            // 
            // colPaymentAmount
            // 
            this.colPaymentAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colPaymentAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPaymentAmount.DisplayFormat.FormatString = "c2";
            this.colPaymentAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPaymentAmount.FieldName = "Amount";
            this.colPaymentAmount.Name = "colPaymentAmount";
            this.colPaymentAmount.OptionsColumn.AllowEdit = false;
            this.colPaymentAmount.OptionsColumn.FixedWidth = true;
            this.colPaymentAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Amount", "{0:c2}"),
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "Amount", "{0}")});
            this.colPaymentAmount.Visible = true;
            this.colPaymentAmount.VisibleIndex = 1;
            // 
            // changeButton
            // 
            this.changeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.changeButton.Location = new System.Drawing.Point(445, 468);
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new System.Drawing.Size(75, 23);
            this.changeButton.TabIndex = 10;
            this.changeButton.Text = "Change";
            this.changeButton.Click += new System.EventHandler(this.changeButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(526, 468);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(75, 23);
            this.deleteButton.TabIndex = 11;
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // ViewInstalmentPlanView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.changeButton);
            this.Controls.Add(this.splitContainerControl);
            this.Controls.Add(this.invoiceAmountTextEdit);
            this.Controls.Add(this.amountLabelControl);
            this.Controls.Add(this.outstandingAmountTextEdit);
            this.Controls.Add(this.outstandingAmountlabelControl);
            this.Controls.Add(this.invoiceTextEdit);
            this.Controls.Add(this.invoiceLabelControl);
            this.Controls.Add(this.descriptionTextEdit);
            this.Controls.Add(this.descriptionLabelControl);
            this.Controls.Add(this.clientMatterTextEdit);
            this.Controls.Add(this.clientMatterlabelControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.MinimumSize = new System.Drawing.Size(767, 498);
            this.Name = "ViewInstalmentPlanView";
            this.Size = new System.Drawing.Size(767, 498);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientMatterTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).EndInit();
            this.splitContainerControl.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).EndInit();
            this.splitContainerControl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsGroupControl)).EndInit();
            this.instalmentsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsGroupControl)).EndInit();
            this.paymentsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.paymentsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentsGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.LabelControl clientMatterlabelControl;
        private DevExpress.XtraEditors.TextEdit clientMatterTextEdit;
        private DevExpress.XtraEditors.TextEdit descriptionTextEdit;
        private DevExpress.XtraEditors.LabelControl descriptionLabelControl;
        private DevExpress.XtraEditors.TextEdit invoiceTextEdit;
        private DevExpress.XtraEditors.LabelControl invoiceLabelControl;
        private DevExpress.XtraEditors.TextEdit outstandingAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl outstandingAmountlabelControl;
        private DevExpress.XtraEditors.TextEdit invoiceAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl amountLabelControl;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraEditors.GroupControl instalmentsGroupControl;
        private DevExpress.XtraGrid.GridControl instalmentsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView instalmentsGridView;
        private System.Windows.Forms.BindingSource instalmentsBindingSource;
        private DevExpress.XtraEditors.GroupControl paymentsGroupControl;
        private DevExpress.XtraGrid.GridControl paymentsGridControl;
        private System.Windows.Forms.BindingSource paymentsBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView paymentsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colInstalmentDate;
        private DevExpress.XtraGrid.Columns.GridColumn colInstalmentAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colInstalmentAmountPaid;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentDate;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentAmount;
        private DevExpress.XtraEditors.SimpleButton changeButton;
        private DevExpress.XtraEditors.SimpleButton deleteButton;
        #endregion

        /// <summary>
        /// Row type for the instalments grid. Its property names must match the columns' FieldName
        /// values (InstalmentDate, Amount, AmountPaid), or those columns will show nothing.
        /// </summary>
        internal class InstalmentPayment
        {
            public DateTime InstalmentDate { get; set; }
            public decimal Amount { get; set; }
            public decimal AmountPaid { get; set; }
        }
    }
}
