/*
 * Lets a user split one disbursement total into several described amounts, and only accepts the
 * split when the amounts add up to the total. The caller fills Splits through LoadData, and OnLoad
 * binds the header and the grid to that same object. Each grid edit, added row or deletion
 * recomputes the out-of-balance figure. Rows flagged ReadOnly can't be edited or removed with the
 * Delete key. Save validates, sets DialogResult to OK and closes the view; Cancel sets Cancel and
 * closes without validating.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.Utils;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class DisbursementSplitView : BaseView
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.GridControl splitGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView splitGridView;
        private System.Windows.Forms.BindingSource splitPartsBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.TextEdit disbOutOfBalance;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.BindingSource splitDisbursementBindingSource;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit amountTextEdit;

        public DialogResult DialogResult { get; set; }

        #region Public Properties

        public DisbursementSplitInfo Splits { get; set; }

        #endregion //Public Properties

        #region Public Methods
        public DisbursementSplitView()
        {
            InitializeComponent();
            Splits = new DisbursementSplitInfo();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binding happens here rather than in the constructor, so the controls show whatever
            // DisbursementSplitInfo is held in Splits at load time.
            splitDisbursementBindingSource.DataSource = Splits;
            splitPartsBindingSource.DataSource = Splits.Parts;
        }

        /// <summary>
        /// With a balance that differs from the total, the settled portion becomes a locked row and
        /// the remainder an editable row. For example, total 100 and balance 40 give a read-only 60
        /// and an editable 40. A null balance gives one editable row of 100.
        /// </summary>
        public void LoadData(string description, decimal totalAmount, decimal? balance)
        {
            Splits.TotalAmount = totalAmount;

            if (balance != null && balance.Value != totalAmount)
            {
                Splits.Parts.Add(new UIDisbursementSplit
                                     {
                                         Description = description,
                                         Amount = totalAmount - balance.Value,
                                         ReadOnly = true
                                     });
            }

            // When balance is null, (totalAmount - balance) is null and ?? 0 keeps the full total;
            // otherwise the expression reduces to balance itself.
            Splits.Parts.Add(new UIDisbursementSplit()
                                 {
                                     Description = description,
                                     Amount = totalAmount - ((totalAmount - balance) ?? 0),
                                 });

            UpdateOutOfBalance();
        }

        public bool ValidateDisbursements()
        {
            ErrorProvider.ClearErrors();

            bool result = true;

            // Any nonzero difference fails, including a negative one when the parts exceed the
            // total.
            if (CalculateOutOfBalance() != 0M)
            {
                ErrorProvider.SetError(disbOutOfBalance, "The allocations for the disbursements must add up to the total amount");
                result = false;
            }

            return result;
        }

        #endregion //Public Methods

        #region Event Handlers

        private void okButton_Click(object sender, EventArgs e)
        {
            if (ValidateDisbursements() == false)
            {
                return;
            }

            DialogResult = DialogResult.OK;
            CloseView();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            CloseView();
        }

        /// <summary>
        /// Pre-fills the new row with what is still unallocated: a total of 100 with parts summing
        /// 70 gives 30. When the parts already meet or exceed the total, the amount keeps its
        /// default.
        /// </summary>
        private void splitPartsBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            var newSplit = new UIDisbursementSplit();

            decimal outOfBalanceAmount = CalculateOutOfBalance();

            if (outOfBalanceAmount > 0)
            {
                newSplit.Amount = outOfBalanceAmount;
            }

            e.NewObject = newSplit;
            UpdateOutOfBalance();
        }

        private decimal CalculateOutOfBalance()
        {
            // The cast to decimal? lets Sum skip null amounts and yield zero for an empty list.
            // Rounding to two places makes a sum such as 99.999 count as 100.00 against a total of
            // 100.
            decimal sum = Decimal.Round(Splits.Parts.Sum(al => (decimal?)al.Amount).GetValueOrDefault(), 2);
            return Splits.TotalAmount - sum;
        }

        private void UpdateOutOfBalance()
        {
            disbOutOfBalance.EditValue = CalculateOutOfBalance();
        }

        private void splitGridView_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            UpdateOutOfBalance();
        }

        private void splitGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Deletes only rows that have a data object and are not ReadOnly, so locked rows
                // survive a Delete keypress.
                splitGridView.GetSelectedRows()
                    .Where(handle => splitGridView.GetRow(handle) != null)
                    .Select(handle => new { Handle = handle, DisbursementSplit = (UIDisbursementSplit)splitGridView.GetRow(handle) }).Where(ds => !ds.DisbursementSplit.ReadOnly)
                    .ForEach(ds => splitGridView.DeleteRow(ds.Handle));

                UpdateOutOfBalance();
            }
        }

        private void splitGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Cancelling here keeps an in-place editor from opening on a locked row, so its
            // description and amount stay as loaded.
            var row = (UIDisbursementSplit)splitGridView.GetRow(splitGridView.FocusedRowHandle);

            if (row != null)
            {
                if(row.ReadOnly)
                {
                    e.Cancel = true;
                }
            }
        }

        #endregion //Event Handlers

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The new-item row sits at the bottom of the grid and gets its starting amount from
        /// splitPartsBindingSource_AddingNew. Both header boxes are read-only, and amounts are
        /// typed through a two-decimal numeric mask and shown as currency.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            cancelButton = new DevExpress.XtraEditors.SimpleButton();
            okButton = new DevExpress.XtraEditors.SimpleButton();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            splitGridControl = new DevExpress.XtraGrid.GridControl();
            splitPartsBindingSource = new System.Windows.Forms.BindingSource(components);
            splitGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            amountTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            disbOutOfBalance = new DevExpress.XtraEditors.TextEdit();
            splitDisbursementBindingSource = new System.Windows.Forms.BindingSource(components);
            label6 = new System.Windows.Forms.Label();
            textEdit1 = new DevExpress.XtraEditors.TextEdit();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitPartsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(amountTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(disbOutOfBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitDisbursementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEdit1.Properties)).BeginInit();
            SuspendLayout();
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelButton.Location = new System.Drawing.Point(458, 402);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 4;
            cancelButton.Text = "Cancel";
            cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(376, 402);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 3;
            okButton.Text = "Save";
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // labelControl1
            // 
            labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl1.Location = new System.Drawing.Point(22, 16);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(511, 37);
            labelControl1.TabIndex = 6;
            labelControl1.Text = "Split the disbursement into multiple entries. The sum of the disbursements must add up to the amount of the orginal entry.";
            // 
            // splitGridControl
            // 
            splitGridControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            splitGridControl.DataSource = splitPartsBindingSource;
            splitGridControl.Location = new System.Drawing.Point(22, 90);
            splitGridControl.MainView = splitGridView;
            splitGridControl.Name = "splitGridControl";
            splitGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { amountTextEdit });
            splitGridControl.ShowOnlyPredefinedDetails = true;
            splitGridControl.Size = new System.Drawing.Size(511, 280);
            splitGridControl.TabIndex = 19;
            splitGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { splitGridView });
            // 
            // splitPartsBindingSource
            // 
            splitPartsBindingSource.DataSource = typeof(UIDisbursementSplit);
            splitPartsBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(splitPartsBindingSource_AddingNew);
            // 
            // splitGridView
            // 
            splitGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            splitGridView.Appearance.EvenRow.Options.UseBackColor = true;
            splitGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colDescription, colAmount });
            splitGridView.GridControl = splitGridControl;
            splitGridView.Name = "splitGridView";
            splitGridView.OptionsBehavior.AutoExpandAllGroups = true;
            splitGridView.OptionsDetail.ShowDetailTabs = false;
            splitGridView.OptionsView.EnableAppearanceEvenRow = true;
            splitGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            splitGridView.OptionsView.ShowFooter = true;
            splitGridView.OptionsView.ShowGroupPanel = false;
            splitGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(splitGridView_ShowingEditor);
            splitGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(splitGridView_RowUpdated);
            splitGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(splitGridView_KeyDown);
            // 
            // colDescription
            // 
            colDescription.FieldName = "Description";
            colDescription.Name = "colDescription";
            colDescription.Visible = true;
            colDescription.VisibleIndex = 0;
            // 
            // colAmount
            // 
            colAmount.Caption = "Amount (incl tax)";
            colAmount.ColumnEdit = amountTextEdit;
            colAmount.DisplayFormat.FormatString = "c2";
            colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colAmount.FieldName = "Amount";
            colAmount.Name = "colAmount";
            colAmount.Visible = true;
            colAmount.VisibleIndex = 1;
            // 
            // amountTextEdit
            // 
            amountTextEdit.AutoHeight = false;
            amountTextEdit.DisplayFormat.FormatString = "c2";
            amountTextEdit.EditFormat.FormatString = "n2";
            amountTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            amountTextEdit.Mask.EditMask = "n2";
            amountTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            amountTextEdit.Name = "amountTextEdit";
            // 
            // disbOutOfBalance
            // 
            disbOutOfBalance.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            disbOutOfBalance.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", splitDisbursementBindingSource, "OutOfBalance", true));
            disbOutOfBalance.Location = new System.Drawing.Point(416, 376);
            disbOutOfBalance.Name = "disbOutOfBalance";
            disbOutOfBalance.Properties.Appearance.Options.UseTextOptions = true;
            disbOutOfBalance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            disbOutOfBalance.Properties.DisplayFormat.FormatString = "c2";
            disbOutOfBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            disbOutOfBalance.Properties.ReadOnly = true;
            disbOutOfBalance.Size = new System.Drawing.Size(117, 20);
            disbOutOfBalance.TabIndex = 20;
            // 
            // splitDisbursementBindingSource
            // 
            splitDisbursementBindingSource.DataSource = typeof(DisbursementSplitInfo);
            // 
            // label6
            // 
            label6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(313, 381);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(82, 13);
            label6.TabIndex = 21;
            label6.Text = "Out of Balance:";
            // 
            // textEdit1
            // 
            textEdit1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", splitDisbursementBindingSource, "TotalAmount", true));
            textEdit1.Location = new System.Drawing.Point(416, 64);
            textEdit1.Name = "textEdit1";
            textEdit1.Properties.Appearance.Options.UseTextOptions = true;
            textEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            textEdit1.Properties.DisplayFormat.FormatString = "c2";
            textEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEdit1.Properties.ReadOnly = true;
            textEdit1.Size = new System.Drawing.Size(117, 20);
            textEdit1.TabIndex = 22;
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(313, 69);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(75, 13);
            label1.TabIndex = 23;
            label1.Text = "Total Amount:";
            // 
            // DisbursementSplitView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(textEdit1);
            Controls.Add(label1);
            Controls.Add(disbOutOfBalance);
            Controls.Add(label6);
            Controls.Add(splitGridControl);
            Controls.Add(labelControl1);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Name = "DisbursementSplitView";
            Size = new System.Drawing.Size(554, 443);
            ((System.ComponentModel.ISupportInitialize)(ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitPartsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(amountTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(disbOutOfBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitDisbursementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEdit1.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
