/*
 * Edits one ConveyancingSettlementCheque in a dialog, binding each editor to the cheque so user
 * edits flow straight into the object passed to the constructor. The payable-to list comes from a
 * semicolon-separated string stored under a "SettlementAdjustmentWorksheet." key. The Edit button
 * lets the user rewrite that list, saves it, reloads the combo and keeps or picks a value. OK and
 * Cancel set the result on the hosting form and close it, so the control must sit on a form.
 */
using System;
using System.ComponentModel;
using CMS.Settlement.Client.DataTypes;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CMS.Settlement.Shared.Constants;

namespace CMS.Settlement.Client.Render
{
    /// <summary>
    /// Summary description for SettlementTransferEditView.
    /// </summary>
    public class SettlementTransferEditView : XtraUserControl
    {
        /// <summary>
        /// The cheque being edited, the same instance the binding source points at, so Target
        /// returns the edited object.
        /// </summary>
        private ConveyancingSettlementCheque _target;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource settlementChequesBindingSource;
        private SpinEdit amountSpinEdit;
        private TextEdit payableFromTextEdit;
        private SimpleButton cancelButton;
        private SimpleButton commitButton;
        private System.Windows.Forms.ComboBox chequeTypeComboBox;
        private TextEdit chequeSourceEdit;
        private System.Windows.Forms.CheckBox excludeCheck;
        private TextEdit descriptionTextEdit;
        private System.Windows.Forms.Button payableToComboBoxEditButton;
        private ComboBoxEdit payableToComboBoxEdit;

        public SettlementTransferEditView(ConveyancingSettlementCheque item)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // InitializeComponent must run first, because it creates the binding source; pointing
            // it at the item replaces the type-only data source the designer set, so the editors
            // show this cheque's values.
            _target = item;
            settlementChequesBindingSource.DataSource = item;
            this.UpdateCombo("PayableToCombo", payableToComboBoxEdit);
        }

        /// <summary>
        /// Rebuilds the combo's items from the stored list for "SettlementAdjustmentWorksheet."
        /// plus context, e.g. "SettlementAdjustmentWorksheet.PayableToCombo".
        /// </summary>
        private void UpdateCombo(string context, ComboBoxEdit comboBoxEdit)
        {
            // Get custom contexts from combo type
            string contextKey = string.Format("{0}.{1}", "SettlementAdjustmentWorksheet", context);
            comboBoxEdit.Properties.Items.Clear();
            foreach (string item in ComboBoxDataSourceUtil.Instance.Get(contextKey).Split(';'))
            {
                // Duplicates are dropped, so a stored "A;B;A" yields the two items A and B.
                if (!comboBoxEdit.Properties.Items.Contains(item))
                    comboBoxEdit.Properties.Items.Add(item);
            }
        }

        /// <summary>
        /// Read by the caller after the dialog closes; it holds the edits made through the
        /// bindings.
        /// </summary>
        public ConveyancingSettlementCheque Target
        {
            get { return _target; }
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers
        private void commitButton_Click(object sender, EventArgs e)
        {
            // Requires ParentForm; a control not hosted on a form has none here.
            ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
            ParentForm.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ParentForm.Close();
        }

        private void payableToComboBoxEditButton_Click(object sender, EventArgs e)
        {
            // Show form editor
            ComboTypeRendererDataSourceForm dataSource = new ComboTypeRendererDataSourceForm();
            string context = "PayableToCombo";
            string[] items = SettlementAdjusterTypes.GetCustomTypes(context);
            dataSource.Elements = string.Join(";", items);
            dataSource.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (dataSource.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Reload combo
                string contextKey = string.Format("{0}.{1}", "SettlementAdjustmentWorksheet", context);
                // Captured before the reload, because UpdateCombo clears the items.
                string currentText = payableToComboBoxEdit.Text;
                ComboBoxDataSourceUtil.Instance.Set(contextKey, dataSource.Elements);
                UpdateCombo(context, payableToComboBoxEdit);
                // Keeps the user's existing text; only when it was empty and the editor reported a
                // newly added entry does that entry become the value.
                payableToComboBoxEdit.EditValue = string.IsNullOrEmpty(currentText) && !string.IsNullOrEmpty(dataSource.LastAdded) ? dataSource.LastAdded : currentText;
                // The value was set in code, so it is written to the cheque directly rather than
                // waiting for the binding to push it on validation.
                this._target.PayableTo = payableToComboBoxEdit.EditValue as string;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label amountLabel;
            System.Windows.Forms.Label descriptionLabel;
            System.Windows.Forms.Label payableToLabel;
            System.Windows.Forms.Label payableFromLabel;
            System.Windows.Forms.Label chequeTypeLabel;
            System.Windows.Forms.Label chequeSourceLabel;
            this.amountSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.settlementChequesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.payableFromTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.commitButton = new DevExpress.XtraEditors.SimpleButton();
            this.chequeTypeComboBox = new System.Windows.Forms.ComboBox();
            this.chequeSourceEdit = new DevExpress.XtraEditors.TextEdit();
            this.excludeCheck = new System.Windows.Forms.CheckBox();
            this.descriptionTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.payableToComboBoxEditButton = new System.Windows.Forms.Button();
            this.payableToComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            amountLabel = new System.Windows.Forms.Label();
            descriptionLabel = new System.Windows.Forms.Label();
            payableToLabel = new System.Windows.Forms.Label();
            payableFromLabel = new System.Windows.Forms.Label();
            chequeTypeLabel = new System.Windows.Forms.Label();
            chequeSourceLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.amountSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settlementChequesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableFromTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeSourceEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableToComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // amountLabel
            // 
            amountLabel.AutoSize = true;
            amountLabel.Location = new System.Drawing.Point(18, 155);
            amountLabel.Name = "amountLabel";
            amountLabel.Size = new System.Drawing.Size(48, 13);
            amountLabel.TabIndex = 8;
            amountLabel.Text = "Amount:";
            // 
            // descriptionLabel
            // 
            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new System.Drawing.Point(18, 129);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new System.Drawing.Size(64, 13);
            descriptionLabel.TabIndex = 6;
            descriptionLabel.Text = "Description:";
            // 
            // payableToLabel
            // 
            payableToLabel.AutoSize = true;
            payableToLabel.Location = new System.Drawing.Point(18, 75);
            payableToLabel.Name = "payableToLabel";
            payableToLabel.Size = new System.Drawing.Size(64, 13);
            payableToLabel.TabIndex = 2;
            payableToLabel.Text = "Payable To:";
            // 
            // payableFromLabel
            // 
            payableFromLabel.AutoSize = true;
            payableFromLabel.Location = new System.Drawing.Point(18, 49);
            payableFromLabel.Name = "payableFromLabel";
            payableFromLabel.Size = new System.Drawing.Size(76, 13);
            payableFromLabel.TabIndex = 0;
            payableFromLabel.Text = "Payable From:";
            // 
            // chequeTypeLabel
            // 
            chequeTypeLabel.AutoSize = true;
            chequeTypeLabel.Location = new System.Drawing.Point(19, 101);
            chequeTypeLabel.Name = "chequeTypeLabel";
            chequeTypeLabel.Size = new System.Drawing.Size(35, 13);
            chequeTypeLabel.TabIndex = 4;
            chequeTypeLabel.Text = "Type:";
            // 
            // chequeSourceLabel
            // 
            chequeSourceLabel.AutoSize = true;
            chequeSourceLabel.Location = new System.Drawing.Point(18, 23);
            chequeSourceLabel.Name = "label1";
            chequeSourceLabel.Size = new System.Drawing.Size(44, 13);
            chequeSourceLabel.TabIndex = 12;
            chequeSourceLabel.Text = "Source:";
            // 
            // amountSpinEdit
            // 
            this.amountSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settlementChequesBindingSource, "Amount", true));
            this.amountSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.amountSpinEdit.Location = new System.Drawing.Point(102, 152);
            this.amountSpinEdit.Name = "amountSpinEdit";
            this.amountSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.amountSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.amountSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountSpinEdit.Size = new System.Drawing.Size(242, 20);
            this.amountSpinEdit.TabIndex = 9;
            // 
            // settlementChequesBindingSource
            // 
            this.settlementChequesBindingSource.DataSource = typeof(ConveyancingSettlementCheque);
            // 
            // payableFromTextEdit
            // 
            this.payableFromTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settlementChequesBindingSource, "PayableFrom", true));
            this.payableFromTextEdit.Location = new System.Drawing.Point(102, 46);
            this.payableFromTextEdit.Name = "payableFromTextEdit";
            this.payableFromTextEdit.Size = new System.Drawing.Size(242, 20);
            this.payableFromTextEdit.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(269, 205);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // commitButton
            // 
            this.commitButton.Location = new System.Drawing.Point(188, 205);
            this.commitButton.Name = "commitButton";
            this.commitButton.Size = new System.Drawing.Size(75, 23);
            this.commitButton.TabIndex = 10;
            this.commitButton.Text = "OK";
            this.commitButton.Click += new System.EventHandler(this.commitButton_Click);
            // 
            // chequeTypeComboBox
            // 
            this.chequeTypeComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settlementChequesBindingSource, "ChequeType", true));
            this.chequeTypeComboBox.FormattingEnabled = true;
            this.chequeTypeComboBox.Items.AddRange(new object[] {
            "Bank",
            "Trust",
            "Bank/Trust",
            "PEXA"});
            this.chequeTypeComboBox.Location = new System.Drawing.Point(102, 98);
            this.chequeTypeComboBox.Name = "chequeTypeComboBox";
            this.chequeTypeComboBox.Size = new System.Drawing.Size(242, 21);
            this.chequeTypeComboBox.TabIndex = 5;
            // 
            // chequeSourceEdit
            // 
            this.chequeSourceEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settlementChequesBindingSource, "ChequeSource", true));
            this.chequeSourceEdit.Location = new System.Drawing.Point(102, 20);
            this.chequeSourceEdit.Name = "chequeSourceEdit";
            this.chequeSourceEdit.Size = new System.Drawing.Size(242, 20);
            this.chequeSourceEdit.TabIndex = 13;
            // 
            // excludeCheck
            // 
            this.excludeCheck.AutoSize = true;
            this.excludeCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.settlementChequesBindingSource, "ExcludeFromTotal", true));
            this.excludeCheck.Location = new System.Drawing.Point(174, 182);
            this.excludeCheck.Name = "excludeCheck";
            this.excludeCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.excludeCheck.Size = new System.Drawing.Size(170, 17);
            this.excludeCheck.TabIndex = 14;
            this.excludeCheck.Text = "Exclude from Settlement Total";
            this.excludeCheck.UseVisualStyleBackColor = true;
            // 
            // descriptionTextEdit
            // 
            this.descriptionTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settlementChequesBindingSource, "Description", true));
            this.descriptionTextEdit.Location = new System.Drawing.Point(102, 126);
            this.descriptionTextEdit.Name = "descriptionTextEdit";
            this.descriptionTextEdit.Size = new System.Drawing.Size(242, 20);
            this.descriptionTextEdit.TabIndex = 7;
            // 
            // payableToComboBoxEditButton
            // 
            this.payableToComboBoxEditButton.Location = new System.Drawing.Point(305, 72);
            this.payableToComboBoxEditButton.Name = "payableToComboBoxEditButton";
            this.payableToComboBoxEditButton.Size = new System.Drawing.Size(39, 20);
            this.payableToComboBoxEditButton.TabIndex = 76;
            this.payableToComboBoxEditButton.Text = "Edit";
            this.payableToComboBoxEditButton.UseVisualStyleBackColor = true;
            this.payableToComboBoxEditButton.Click += new System.EventHandler(this.payableToComboBoxEditButton_Click);
            // 
            // payableToComboBoxEdit
            // 
            this.payableToComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settlementChequesBindingSource, "PayableTo", true));
            this.payableToComboBoxEdit.Location = new System.Drawing.Point(102, 72);
            this.payableToComboBoxEdit.Name = "payableToComboBoxEdit";
            this.payableToComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.payableToComboBoxEdit.Size = new System.Drawing.Size(197, 20);
            this.payableToComboBoxEdit.TabIndex = 3;
            // 
            // SettlementChequeEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.payableToComboBoxEditButton);
            this.Controls.Add(this.excludeCheck);
            this.Controls.Add(chequeSourceLabel);
            this.Controls.Add(this.chequeSourceEdit);
            this.Controls.Add(chequeTypeLabel);
            this.Controls.Add(this.chequeTypeComboBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.commitButton);
            this.Controls.Add(payableFromLabel);
            this.Controls.Add(this.payableFromTextEdit);
            this.Controls.Add(amountLabel);
            this.Controls.Add(this.amountSpinEdit);
            this.Controls.Add(descriptionLabel);
            this.Controls.Add(payableToLabel);
            this.Controls.Add(this.descriptionTextEdit);
            this.Controls.Add(this.payableToComboBoxEdit);
            this.Name = "SettlementChequeEditView";
            this.Size = new System.Drawing.Size(357, 245);
            ((System.ComponentModel.ISupportInitialize)(this.amountSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settlementChequesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableFromTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeSourceEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableToComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
