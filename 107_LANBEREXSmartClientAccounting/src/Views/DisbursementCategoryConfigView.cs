/*
 * Loads disbursement categories from the accounting service into a change-tracking list that is
 * bound to the grid, lets the user add, delete and edit rows, and saves only the tracked changes.
 * LoadSettings must run first, because it creates _categories, which ValidateChildren, Commit and
 * the Add button rely on. Commit calls ValidateChildren, which discards blank added rows and
 * checks names and codes. It then sends the updated entities and the deleted IDs in one save call,
 * fires a global event, and reloads from the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Domain.Constants.Accounting;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class DisbursementCategoryConfigView : BaseView, 
        ISettingsItemView, ICommitableView
    {
        /// <summary>
        /// Wraps each DisbursementCategory in a FormattedDisbursementCategory for grid binding and
        /// records which entries were added, updated or deleted. A new list replaces it on every
        /// LoadSettings.
        /// </summary>
        private DecoratedItemTrackingList<DisbursementCategory, FormattedDisbursementCategory> _categories;

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        public DisbursementCategoryConfigView()
        {
            this.InitializeComponent();
        }

        public void LoadSettings()
        {
            // An empty search criteria object is passed, so this view applies no filter of its
            // own.
            _categories = new DecoratedItemTrackingList<DisbursementCategory, FormattedDisbursementCategory>(
                AccountingService.FindDisbursementCategories(new DisbursementCategorySearchCriteria()).ToList(),
                dc => new FormattedDisbursementCategory(dc));

            // Categories with no type get an empty string, so the Type column holds a string
            // rather than null.
            _categories.ForEach(c => { if (c.DisbursementCategoryType == null) { c.DisbursementCategoryType = String.Empty; } });
            disbursementCategoryBindingSource.DataSource = _categories;

            var clientMatterTypeProperty = BusinessCoreService.GetProperty(4000L);
            var CMC_Type = new UIProperty(EntityTranslatorService.Translate<Property>(clientMatterTypeProperty));
            // Clearing first keeps the items from doubling when LoadSettings runs again after a
            // successful Commit.
            jobTitleItemComboBox.Items.Clear();
            jobTitleItemComboBox.Items.AddRange(CMC_Type.PropertyValues.Select(pv => pv.Value).ToArray());

            // Makes AddNew produce a wrapper around a fresh, empty DisbursementCategory.
            _categories.AddingNew += (s, e) => e.NewObject = new FormattedDisbursementCategory(new DisbursementCategory());
            
            // Fills the drop-down of the Type column with the known category types.
            categoryTypeComboBox.Items.AddRange(DisbursementCategoryTypeInfo.CategoryTypes.ToArray());

        }

        /// <summary>
        /// The base result is kept, and the checks below can only turn it false.
        /// </summary>
        public override bool ValidateChildren()
        {
            bool valid = true;
            valid = base.ValidateChildren();
            // An added row whose name, code and description are all blank is dropped rather than
            // reported. For example, a row created with Add and left empty disappears silently.
            var removables = _categories.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Added)
                .Where(dc => String.IsNullOrWhiteSpace(dc.Inner.DisbursementCategoryName)
                    && String.IsNullOrWhiteSpace(dc.Inner.DisbursementCategoryCode)
                    && String.IsNullOrWhiteSpace(dc.Inner.Description));
            if (removables.Count() > 0)
            {
                foreach (var removable in removables)
                {
                    _categories.Remove(removable);
                }
            }

            // The rules are tested in order, and only the first one that fails shows a message.
            if (_categories.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => String.IsNullOrWhiteSpace(dc.Inner.DisbursementCategoryName)))
            {
                MessageBoxService.Show("Category name must be specified for all entries.");
                valid = false;
            }
            else if (_categories.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => String.IsNullOrWhiteSpace(dc.Inner.DisbursementCategoryCode)))
            {
                MessageBoxService.Show("Category code must be specified for all entries.");
                valid = false;
            }
            else if (_categories.GroupBy(dc => dc.Inner.DisbursementCategoryName.ToLower().Trim()).Any(g => g.Count() > 1))
            {
                MessageBoxService.Show("Category name must be unique.");
                valid = false;
            }
            else if (_categories.GroupBy(dc => dc.Inner.DisbursementCategoryCode.ToLower().Trim()).Any(g => g.Count() > 1))
            {
                MessageBoxService.Show("Category code must be unique.");
                valid = false;
            }

            return valid;
        }

        public bool Commit()
        {
            // If validation fails, nothing is sent to the service.
            if (!ValidateChildren())
                return false;


            try
            {
                // Updated entities are unwrapped to their inner DisbursementCategory. Deleted
                // entries contribute only their IDs.
                AccountingService.SaveDisbursementCategories(_categories.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Select(cc => cc.Inner).ToArray(), _categories.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deleted).Select(defn => defn.DisbursementCategoryID).ToList());

                // Publishes on a global scope so that other subscribers to this topic can refresh
                // their category data.
                WorkItem.EventTopics["event://LANBEREX.Accounting/DisbursementCategoriesChanged"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
				
			}
            catch (Exception ex)
            {
                // On failure the list keeps its unsaved changes, so the user can correct the data
                // and commit again.
                MessageBoxService.Show(ex.Message, "Edit Disbursement Categories");
                return false;
            }

            // Reloading makes the saved state the new baseline for change tracking.
            LoadSettings();

            return true;
        }

        /// <summary>
        /// Does nothing, so edits stay in _categories until the next LoadSettings.
        /// </summary>
        public void Cancel()
        {
        }

        #region Private Methods
        private void addPlanButton_Click(object sender, EventArgs e)
        {
            // AddNew goes through the AddingNew handler set in LoadSettings.
            var item = _categories.AddNew();
            // The list index is converted to a grid row handle, because handles need not match
            // list positions.
            categoryGridView.FocusedRowHandle = categoryGridView.GetRowHandle(_categories.IndexOf(item));
            categoryGridView.FocusedColumn = colCategoryName;
            // Opens the name cell for typing straight away.
            categoryGridView.ShowEditor();
        }

        private void deletePlanButton_Click(object sender, EventArgs e)
        {
            // Returns early when no category row has focus.
            if (

                !(categoryGridView.GetFocusedRow() is FormattedDisbursementCategory))
            {
                return;
            }

                if (DialogResult.Yes == MessageBoxService.Show("Are you sure you want to delete this category?", "Disbursement Config", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    // Deleting through the grid removes the row from the bound list.
                    categoryGridView.DeleteRow(categoryGridView.FocusedRowHandle);
                }
        }

        private void categoryTypeComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = categoryGridView.GetFocusedRow() as FormattedDisbursementCategory;
            var edit = sender as DevExpress.XtraEditors.ComboBoxEdit;
            // Ignores the change when no row has focus or nothing is selected.
            if (item == null || edit.SelectedItem == null)
                return;
            string value = edit.SelectedItem.ToString();
            // Writes the chosen type directly to the focused category.
            item.DisbursementCategoryType = value;
        }

        private void categoryTypeComboBoxEdit_DoubleClick(object sender, EventArgs e)
        {
            var item = categoryGridView.GetFocusedRow() as FormattedDisbursementCategory;
            if (item == null)
                return;

            // A double-click clears the type to null and empties the editor, which gives a way to
            // unset a type that the drop-down list cannot.
            item.DisbursementCategoryType = null;
            ((DevExpress.XtraEditors.ComboBoxEdit)sender).EditValue = null;
        }

        #endregion
    }
}
