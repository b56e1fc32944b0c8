/*
 * A small filter control for matter labels: a check box turns the filter on, a checked combo box
 * picks labels, and a combo chooses "All" or "Any". The check box gates both editors, and when it
 * is off the getters return an empty array and a null operator. A change to the label selection or
 * to the operator calls LabelSelectionChangedHandler. If it returns false while labels are
 * checked, the selection is cleared. A flag keeps that clearing from running the handler a second
 * time.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Label = LANBEREX.Infrastructure.Domain.Label;

namespace LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls
{
    public partial class MatterLabelFilterComponent: UserControl
    {
        /// <summary>
        /// These strings are the operator combo items. GetMatterLabelsOperator parses the chosen
        /// item into SelectionCombinationOperator, so they must match its member names.
        /// </summary>
        public static readonly string IncludeAll = "All";
        public static readonly string IncludeAny = "Any";
        /// <summary>
        /// Called after each selection or operator change while labels are checked. A false result
        /// rejects the change and clears the selection.
        /// </summary>
        public LabelSelectionChangedDelegate LabelSelectionChangedHandler { get; set; }        

        public MatterLabelFilterComponent(string title)
        {
            InitializeComponent();
            matterLabelsCheckEdit.Text = title;
            // The combo and operator box start enabled only if the check box is already checked.
            // After that, the CheckedChanged handler keeps them in step.
            matterLabelsCheckedComboBoxEdit.Enabled = operatorComboBox.Enabled = matterLabelsCheckEdit.Checked;
            operatorComboBox.Items.AddRange(new Object[] { IncludeAll, IncludeAny});
            // The operator defaults to "Any".
            operatorComboBox.SelectedIndex = operatorComboBox.FindStringExact(IncludeAny);
        }

        public bool Enabled()
        {
            return matterLabelsCheckEdit.Checked;
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged, which enables or disables the editors. The method
        /// returns the value it assigned.
        /// </summary>
        public bool Enable(bool enable=true)
        {
            return matterLabelsCheckEdit.Checked = enable;
        }
        /// <summary>
        /// Replaces the binding source's data. The combo shows Name and uses LabelID as each item's
        /// value.
        /// </summary>
        public void BindMatterLabels(List<Label> matterLabels)
        {
            this.matterLabelsBindingSource.DataSource = matterLabels;
        }

        private void matterLabelsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.matterLabelsCheckedComboBoxEdit.Properties.ReadOnly = !this.matterLabelsCheckEdit.Checked;
            this.matterLabelsCheckedComboBoxEdit.Enabled = operatorComboBox.Enabled = matterLabelsCheckEdit.Checked;
        }

        /// <summary>
        /// Set while the EditValueChanged handler runs, so a change caused by its own SetEditValue
        /// call does not run the handler again.
        /// </summary>
        private bool CheckedComboBox_ChangedProgrammatically = false;
        private void MatterLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            if(!CheckedComboBox_ChangedProgrammatically)
            {
                CheckedComboBox_ChangedProgrammatically = true;
                // Collects the checked items. Only whether there are any is used below.
                List<Tuple<int, string>> selectedLabels = matterLabelsCheckedComboBoxEdit.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where(item => { return item.CheckState == CheckState.Checked; }).Select(item => { return new Tuple<int, string>(Convert.ToInt32(item.Value), item.Description); }).ToList();
                // The handler runs only when at least one label is checked. Clearing every label
                // is therefore never passed to it or rejected.
                if(this.LabelSelectionChangedHandler != null && selectedLabels.Any() && !this.LabelSelectionChangedHandler())
                {
                    matterLabelsCheckedComboBoxEdit.SetEditValue(string.Empty);
                }
                CheckedComboBox_ChangedProgrammatically = false;
            }            
        }

        /// <summary>
        /// Returns an empty array when the filter is switched off, whatever is checked in the
        /// combo. Otherwise it returns the values of the checked items.
        /// </summary>
        public long[] GetSelectedLabels()
        {
            List<long> typedSelection = new List<long>();
            if (Enabled())
            {
                typedSelection = this.matterLabelsCheckedComboBoxEdit.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                                         .Where(item => { return item.CheckState == CheckState.Checked; })
                                         .Select(item => (long)item.Value).ToList();
            }
            return typedSelection.ToArray();
        }

        /// <summary>
        /// Returns null when the filter is off. Otherwise it returns the parsed operator, which is
        /// "Any" unless the user picked "All".
        /// </summary>
        public SelectionCombinationOperator? GetMatterLabelsOperator()
        {
            SelectionCombinationOperator matterLabelsOperator;
            Enum.TryParse(operatorComboBox.SelectedItem.ToString(), out matterLabelsOperator);
            if(!Enabled())
            {
                return null;
            }
            else
            {
                return matterLabelsOperator;
            }
        }

        /// <summary>
        /// A different operator may change the meaning of the current selection, so the handler
        /// gets the same veto here and a false result clears the labels.
        /// </summary>
        private void operatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<Tuple<int, string>> selectedLabels = matterLabelsCheckedComboBoxEdit.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where(item => { return item.CheckState == CheckState.Checked; }).Select(item => { return new Tuple<int, string>(Convert.ToInt32(item.Value), item.Description); }).ToList();
            if (this.LabelSelectionChangedHandler != null && selectedLabels.Any() && !this.LabelSelectionChangedHandler())
            {
                matterLabelsCheckedComboBoxEdit.SetEditValue(string.Empty);
            }                   
        }
    }
}
