/*
 * Lets the user edit label definitions grouped by label type. LoadSettings fills the left grid
 * with the LabelType values and wraps the labels fetched from AccountingService in a
 * change-tracking list bound to the right grid. Focusing a type filters the label grid to that
 * type, and new rows take the selected type. Commit validates added rows, sends added and updated
 * labels plus the IDs of deleted ones to SaveLabels, then reloads. LoadSettings must run before
 * the buttons, validation or Commit, since they all use definitions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Label = LANBEREX.Infrastructure.Domain.Label;
using DecoratedItemTrackingListOfLabelAndUILabel = LANBEREX.SmartClient.Infrastructure.Interface.DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Label, SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILabel>;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class LabelConfigView : BaseView, ISettingsItemView, ICommitableView
	{
		/// <summary>
		/// Wraps each Label in a UILabel and records added, updated and deleted entries; a new list
		/// replaces it on every LoadSettings call.
		/// </summary>
		private DecoratedItemTrackingListOfLabelAndUILabel definitions;

		public LabelConfigView()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Runs base validation first, then checks only added entries, so edits to existing rows
        /// pass this check; at most one warning is shown because the loop stops at the first entry
        /// missing Name or Description.
        /// </summary>
        public override bool ValidateChildren()
        {
            this.ErrorProvider.ClearErrors();
            var validated = base.ValidateChildren();

            foreach(var lbl in definitions.GetChanges(EntityChangeType.Added))
            {
                if(String.IsNullOrWhiteSpace(lbl.Description) || String.IsNullOrWhiteSpace(lbl.Name))
                {
                    MessageBox.Show("Name and Description must be specified for all entries. \n\nPlease review the entries and fill in the empty fields.", "Auto Text", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    validated = false;
                    break;
                } 
            }

            return validated;

        }

        #region ISettingsItemView Members

		public void LoadSettings()
		{
		    var types = EnumUtils.ToBindingList<LabelType, LabelTypeInfo>();
		    labelCategoryBindingSource.DataSource = types;

            // An empty LabelCriteria is passed, so labels of every type are loaded at once; the
            // type grid's filter decides which are visible.
            definitions = new DecoratedItemTrackingList<Label, UILabel>(AccountingService.FindLabels(new LANBEREX.Accounting.Interface.DataTypes.LabelCriteria()).ToList(), cc => new UILabel(cc));
            // A new row takes its Type from the selected label type, so it matches the active
            // filter and stays visible after being added.
            definitions.AddingNew += (s, e) => e.NewObject = new UILabel(new Label{ Type = (short)GetSelectedLabelType()});
            this.labelBindingSource.DataSource = definitions;
		}

		public bool Commit()
		{
            // Returns false without saving when validation fails or the service throws; in both
            // cases the pending changes stay tracked in definitions.
            if(!ValidateChildren())
                return false;

            try
            {
                // Added and modified entries are sent together, followed by the deleted entries.
                AccountingService.SaveLabels(definitions.GetChanges(EntityChangeType.Added | EntityChangeType.Updated).Select(cc => cc.Inner).ToArray(),
                                    definitions.GetChanges(EntityChangeType.Deleted).Select(defn => defn.LabelID).ToArray());
            }
            catch(Exception e)
            {
                MessageBoxService.Show(e.Message, "Label Configuration");
                return false;
            }
			// Reloading replaces definitions with a fresh list, so changes already saved are not
			// sent again on the next Commit.
			LoadSettings();
            return true;
		}

		public void Cancel()
		{
		}

		#endregion

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        private void addDefinitionButton_Click(object sender, EventArgs e)
        {
            // AddNew raises AddingNew, which builds the UILabel of the selected type; the new row
            // is then focused on the Name column with its editor open.
            var definition = definitions.AddNew();

            // GetRowHandle turns the list index into the grid's row handle, which can differ while
            // a filter is active.
            labelGridView.FocusedRowHandle = labelGridView.GetRowHandle(definitions.IndexOf(definition));
            labelGridView.FocusedColumn = this.colName;
            labelGridView.ShowEditor();
        }

		private void removeDefinitionButton_Click(object sender, EventArgs e)
		{
			// GetRow gives null when no row is focused, for example when the filtered list is
			// empty.
			var definition = (UILabel)labelGridView.GetRow(labelGridView.FocusedRowHandle);
            if(definition == null)
                return;

            var labelType = this.GetSelectedLabelType();

            var isUsed = false;

            // Only Client and Matter labels are checked for use; any other type goes straight to
            // the confirmation.
            switch(labelType)
            {
                case LabelType.Client:
                    isUsed = AccountingService.GetActiveClientLabels().Any(l => l.LabelID == definition.LabelID);
                    if(isUsed)
                    {
                        MessageBoxService.Show("You cannot remove this label because it has been used in a Client.", "Remove Label", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
                case LabelType.Matter:
                    isUsed = AccountingService.GetActiveMatterLabels().Any(l => l.LabelID == definition.LabelID);
                    if (isUsed)
                    {
                        MessageBoxService.Show("You cannot remove this label because it has been used in a Matter.", "Remove Label", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
            }

			// The removal reaches the service only on Commit, through the deleted entries' LabelID
			// values.
			if(!isUsed && MessageBoxService.Show("Are you sure you want to remove this label?", "Remove Label", MessageBoxButtons.YesNo,
												 MessageBoxIcon.Question) == DialogResult.Yes)
                definitions.Remove(definition);
		}

		private void labelTypeGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
            var selectedCategory = this.GetSelectedLabelType(); 
			// For a selected type whose short value is 2, the filter reads [Type] = 2, matching
			// each UILabel's Type field.
			labelGridView.ActiveFilterString = String.Format("[{0}] = {1}", "Type", (short)selectedCategory );
		}

        private LabelType GetSelectedLabelType()
        {
            // Current follows the focused row of the type grid; its InternalValue is cast back to
            // LabelType.
            var selectedTypeInfo = (LabelTypeInfo)this.labelCategoryBindingSource.Current;
            var selectedCategory = (LabelType)selectedTypeInfo.InternalValue;
            return selectedCategory;
        }
	}
}
