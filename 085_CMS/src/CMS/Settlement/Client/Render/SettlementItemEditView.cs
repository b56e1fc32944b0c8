/*
 * Edits one ConveyancingAdjustmentItem. The constructor binds the item to the designer's controls,
 * fills the type combo with two header entries and their groups of adjustment options, and loads
 * the payable-for and payable-to lists from a shared combo data store keyed by worksheet and
 * context. Choosing a type runs DrawPanels: the view is reset to a base state, then the chosen
 * option adjusts it and the payable-for list is reloaded or cleared. The Edit buttons let the user
 * rewrite a stored list and reload its combo. OK asks the selected option to save its settings
 * into the item, and both OK and Cancel set the parent form's result and close it.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CMS.Settlement.Shared.Constants;
using CMS.Ui.Forms;
using System.Drawing;
using System.ComponentModel;
using DevExpress.Utils;
using CMS.Settlement.Client.DataTypes;
using CMS.Settlement.Client.Views;
using ASettlementAdjustmentOption = CMS.Settlement.Client.DataTypes.ASettlementAdjustmentOption;
#endregion

namespace CMS.Settlement.Client.Render
{
    public partial class SettlementItemEditView : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private Fields
        /// <summary>
        /// Suffix added to an option name to build the context of that option's payable-for list,
        /// so an option named "X" reads the list under context "X_payableFor".
        /// </summary>
        private const string constPayableForCombo = "_payableFor";
        /// <summary>
        /// Prefix for every store key; it is joined to a context with a dot, giving
        /// "SettlementAdjustmentWorksheet.&lt;context&gt;".
        /// </summary>
        private const string constSettlementAdjustmentWorksheet = "SettlementAdjustmentWorksheet";

        /// <summary>
        /// The item under edit: it is the binding source's data source, and it is also written
        /// directly by DrawPanels and the Edit handlers.
        /// </summary>
        ConveyancingAdjustmentItem _target;
        /// <summary>
        /// Re-entry guard for DrawPanels, which sets SelectedIndex to -1 on a header and so raises
        /// EditValueChanged again while it is still running.
        /// </summary>
        bool drawing;
        /// <summary>
        /// Set by EditValueChanging and cleared after each EditValueChanged; it starts true so the
        /// first value change redraws even if no Changing event came before it.
        /// </summary>
        private bool changing = true;
        #endregion

        #region Constructor
        public SettlementItemEditView(ConveyancingAdjustmentItem target)
        {
            // Must run first so the binding source exists; the next lines swap the designer's
            // type-only data source for the real item.
            InitializeComponent();

            this._target = target;
            this.adjustmentItemsBindingSource.DataSource = _target;

            #region Default Bindings

            // Only Enabled follows the check box here; visibility is set in
            // UnitLotEntitlementCheckEdit_CheckedChanged.
            this.unitsTextEdit.DataBindings.Add("Enabled", this.unitLotEntitlementCheckEdit, "Checked");
            this.lotsTextEdit.DataBindings.Add("Enabled", this.unitLotEntitlementCheckEdit, "Checked");

            #endregion

            #region Setup Panels
            BlankControlPanel panel = new BlankControlPanel() { Dock = System.Windows.Forms.DockStyle.Fill };
            this.apportionItemHoriSplitContainer.Panel2.Controls.Add(panel);
            #endregion

            #region Add Types

            // Order is header, non-apportionable options, header, apportionable options; headers
            // are painted gray by DrawItem and rejected as a selection by DrawPanels.
            this.typeComboBoxEdit.Properties.Items.Add(new NonApportionableHeader());
            this.typeComboBoxEdit.Properties.Items.AddRange(SettlementAdjustmentArray.GetItems().Where((sao) => sao.Class == ItemClass.NonApportionable).ToList());

            this.typeComboBoxEdit.Properties.Items.Add(new ApportionableHeader());
            this.typeComboBoxEdit.Properties.Items.AddRange(SettlementAdjustmentArray.GetItems().Where((sao) => sao.Class == ItemClass.Apportionable).ToList());

            this.gSTApplicableCheckEdit.Visible = this.gSTApplicableLabel.Visible = this._target.GSTApplies;

            // Payable-for context defaults to GeneralOption's name and uses the chosen option's
            // name when one is already selected.
            var option = new GeneralOption().Name;
            if ((this.typeComboBoxEdit.SelectedItem as ASettlementAdjustmentOption) != null)
                option = (this.typeComboBoxEdit.EditValue as ASettlementAdjustmentOption).Name;

            this.UpdateCombo(option + constPayableForCombo, this.payableForComboBoxEdit);

            this.UpdateCombo("PayableToCombo", this.payableToComboBoxEdit);

            // Payable-by choices come from a fixed array, not the combo store.
            this.payableByComboEdit.Properties.Items.AddRange(PayableByType.PayableByArray);

            #endregion
        }
        #endregion

        #region Public Properties
        public ConveyancingAdjustmentItem Target { get { return _target; } }
        #endregion

        #region Private Methods
        /// <summary>
        /// Layout is suspended and the guard set before the checks, so the finally resumes layout
        /// and clears the guard even on the early returns for no option or a header.
        /// </summary>
        private void DrawPanels()
        {
            if (this.drawing) return;

            try
            {
                drawing = true;

                SuspendLayout();

                //get the selected option and ensure it isn't a header
                var option = this.typeComboBoxEdit.EditValue as ASettlementAdjustmentOption;
                if (option == null) return;
                if (option.IsHeader)
                {
                    this.typeComboBoxEdit.SelectedIndex = -1;
                    return;
                }

                ClearViewPropertiesToDefault();


                #region Transfer Appropriate view
                // Runs after the reset, so the option only changes what differs from the base
                // state.
                option.MakeVisible(this);

                // Options that keep no list of their own get payable-for blanked on both the combo
                // and the target.
                if (option.UpdatesCombo)
                    UpdateCombo(option.Name + constPayableForCombo, this.payableForComboBoxEdit);
                else
                    this.payableForComboBoxEdit.EditValue = _target.PayableFor = string.Empty;
                #endregion
            }
            finally
            {
                ResumeLayout();
                drawing = false;
            }
        }

        /// <summary>
        /// Base state: amount and manual adjustment editable, pays and allows fields hidden,
        /// payable-for and payable-by editable, and the payable-for Edit button enabled.
        /// </summary>
        private void ClearViewPropertiesToDefault()
        {
            this.amountSpinEdit.ReadOnly = manualAdjustmentSpinEdit.ReadOnly = false;
            purchaserPaysEdit.Visible = vendorPaysEdit.Visible = paysLabel.Visible = vendorAllowsEdit.Visible = purchaserAllowsEdit.Visible = allowsLabel.Visible = false;


            this.payableForComboBoxEdit.ReadOnly = payableByComboEdit.ReadOnly = false;
            this.payableForComboBoxEditButton.Enabled = true;
        }

        private void CommitButton_Click(object sender, EventArgs e)
        {
            // DialogResult is set before saving; with no option selected, only the bound values
            // reach the target.
            ParentForm.DialogResult = DialogResult.OK;
            var option = typeComboBoxEdit.SelectedItem as ASettlementAdjustmentOption;
            if (option != null)
                option.SaveSettings(_target);

            ParentForm.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            ParentForm.DialogResult = DialogResult.Cancel;
            ParentForm.Close();
        }

        private void UnitLotEntitlementCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.lotsTextEdit.Visible = this.unitLotSlashLabel.Visible = this.unitLotEntitlementCheckEdit.Checked;

            this.unitsTextEdit.Visible = this.unitLotEntitlementCheckEdit.Checked;
        }

        /// <summary>
        /// Uses the same context rule as the constructor, so it edits exactly the list the combo
        /// was loaded from.
        /// </summary>
        private void payableForComboBoxEditButton_Click(object sender, EventArgs e)
        {
            ComboTypeRendererDataSourceForm form = new ComboTypeRendererDataSourceForm();
            var option = typeComboBoxEdit.SelectedItem as ASettlementAdjustmentOption;
            var context = new GeneralOption().Name;
            if (option != null)
                context = option.Name;

            context = context + constPayableForCombo;

            var current = SettlementAdjusterTypes.GetCustomTypes(context);

            form.Elements = string.Join(";", current);

            form.StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.OK)
            {
                var org = "SettlementAdjustmentWorksheet" + "." + context;
                var payableForText = this.payableForComboBoxEdit.Text;

                CMS.Ui.DataDriven.Render.ComboBoxDataSourceUtil.Instance.Set(org, form.Elements);
                UpdateCombo(context, this.payableForComboBoxEdit);

                // Keeps the prior text unless it was empty and the dialog added an entry: empty
                // text with LastAdded "A" selects "A".
                this.payableForComboBoxEdit.EditValue = (string.IsNullOrEmpty(payableForText) && !string.IsNullOrEmpty(form.LastAdded)) ? form.LastAdded : payableForText;
                _target.PayableFor = this.payableForComboBoxEdit.EditValue as string;
            }
        }

        /// <summary>
        /// Rebuilds the combo from the stored ';'-joined string, adding each entry once, so "a;b;a"
        /// gives the items a and b.
        /// </summary>
        private void UpdateCombo(string context, ComboBoxEdit comboBoxEdit)
        {
            var org = string.Format("{0}.{1}", constSettlementAdjustmentWorksheet, context);

            comboBoxEdit.Properties.Items.Clear();
            foreach (var comboItem in CMS.Ui.DataDriven.Render.ComboBoxDataSourceUtil.Instance.Get(org).Split(';'))
            {
                if (!comboBoxEdit.Properties.Items.Contains(comboItem))
                    comboBoxEdit.Properties.Items.Add(comboItem);
            }
        }

        /// <summary>
        /// Only header options are custom drawn (gray fill and their name) and marked handled; all
        /// other items use default drawing.
        /// </summary>
        private void typeComboBoxEdit_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            var option = e.Item as ASettlementAdjustmentOption;
            if (option.IsHeader)
            {
                e.Graphics.FillRectangle(Brushes.Gray, e.Bounds);
                e.Graphics.DrawString(option.Name, Control.DefaultFont, Brushes.Black, e.Bounds);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same flow as the payable-for editor, but the context is fixed and the result is written
        /// to PayableTo.
        /// </summary>
        private void payableToComboBoxEditButton_Click(object sender, EventArgs e)
        {
            ComboTypeRendererDataSourceForm form = new ComboTypeRendererDataSourceForm();

            var context = "PayableToCombo";

            var current = SettlementAdjusterTypes.GetCustomTypes(context);

            form.Elements = string.Join(";", current);

            form.StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.OK)
            {
                var org = string.Format("{0}.{1}", constSettlementAdjustmentWorksheet, context);
                var payableForText = this.payableToComboBoxEdit.Text;

                CMS.Ui.DataDriven.Render.ComboBoxDataSourceUtil.Instance.Set(org, form.Elements);
                UpdateCombo(context, this.payableToComboBoxEdit);
                // The previous payable-to text wins unless it was empty and the dialog reports a
                // last added entry.
                this.payableToComboBoxEdit.EditValue = (string.IsNullOrEmpty(payableForText) && !string.IsNullOrEmpty(form.LastAdded)) ? form.LastAdded : payableForText;
                _target.PayableTo = this.payableToComboBoxEdit.EditValue as string;
            }

        }

        #endregion

        private void typeComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Redraws only when the preceding Changing event saw a different value; the flag is
            // then consumed.
            if (changing) DrawPanels();

            changing = false;
        }

        private void typeComboBoxEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // The values are compared as object references, not with Equals.
            changing = e.NewValue != e.OldValue;
        }
    }
}
