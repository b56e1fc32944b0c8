/*
 * Hosts a rate-definition child view and a grid of rate sets, and saves both along with one
 * accounting setting. OnLoad creates the child view in the panel, loads the rate sets from
 * AccountingService into a tracking list bound to the grid, finds the "Default" set, fills the
 * copy-source combo and reads the config. Each change of current set goes through
 * GetSelectedRateSetID, which enables or disables the panel and grid editing, then points the
 * child view at that set. Leaving a row is refused while names are invalid or the child view
 * objects. Commit validates, saves the sets, re-wraps the local items with the saved ones matched
 * by name, saves the config and then commits the child view.
 */
using DevExpress.XtraBars;
using LANBEREX.SmartClient.Infrastructure;
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Services;
using LANBEREX.Accounting.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Library;
using Microsoft.Practices.CompositeUI.Commands;
using DevExpress.XtraEditors;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.BusinessCore.Interface;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;


namespace LANBEREX.SmartClient.Accounting.Views {


    /// <summary>
    /// Billing rate configuration control.
    /// </summary>
    public partial class BillingRateConfigView : BaseView, ISettingsItemView, ICommitableView {

        /// <summary>
        /// Created in OnLoad and null before it; the print and commit paths check for null, but the
        /// add, row-leave and selection handlers use it directly.
        /// </summary>
        private RateDefinitionListView _rateDefinitionListView;
        /// <summary>
        /// The same list object is the grid's data source, so rows added with AddNew appear in the
        /// grid and Commit can update items in place.
        /// </summary>
        private ItemTrackingList<UIRateSet> _rateSets;
        private LANBEREX.Accounting.Interface.Configuration.AccountingConfig accountingConfig;
        /// <summary>
        /// Null when no set is named exactly "Default"; the comparison is case-sensitive.
        /// </summary>
        private long? defaultRateSetID;

        public BillingRateConfigView() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
                        
            // Must be created before the binding source gets its data, because CurrentChanged
            // calls into this view.
            _rateDefinitionListView = WorkItem.SmartParts.AddNew<RateDefinitionListView>();
            _rateDefinitionListView.Dock = DockStyle.Fill;
            billingRateDefinitionPanel.Controls.Add(_rateDefinitionListView);

            // An empty criteria object is passed and each returned set is wrapped in a UIRateSet.
            _rateSets = new ItemTrackingList<UIRateSet>(AccountingService.FindRateSets(new RateSetCriteria()).Select(rs => new UIRateSet(rs)).ToList());
            // The cast to long? makes FirstOrDefault return null, not 0, when there is no match.
            defaultRateSetID = _rateSets.Where(rs => rs.SetName == "Default").Select(rs => (long?)rs.RateSetID).FirstOrDefault();
            rateSetBindingSource.DataSource = _rateSets;
            
            RefreshDropDownList(_rateSets);

            accountingConfig = AccountingService.GetAccountingConfig();
            prioritiseTaskTypeRatesCheckEdit.Checked = accountingConfig.PrioritiseTaskTypeRates;
        }


        /// <summary>
        /// The name check runs even when base validation fails, so the user still sees name
        /// problems.
        /// </summary>
        public override bool ValidateChildren() {
            bool result = base.ValidateChildren();

            if (!ValidateSetName())
                result = false;

            return result;
        }


        public bool ValidateSetName() {
            // Remove the whitespace from the values.
            _rateSets.ForEach(rs => rs.SetName = rs.SetName == null ? string.Empty : rs.SetName.Trim());

            // Trimming has already turned null names into empty strings, so this one test covers
            // null, empty and whitespace-only names.
            if (_rateSets.Any(rs => string.IsNullOrWhiteSpace(rs.SetName))) {
                MessageBox.Show("The Set Name cannot be empty.", "Empty Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Grouping ignores case: "Hourly" and "hourly " both become "hourly", which is the key
            // shown in the message.
            var lowerCasedNames = _rateSets.Select(rs => rs.SetName).GroupBy(rs => rs.ToLower()).Where(g => g.Count() > 1).Select(g => g.Key).ToArray();
            if (lowerCasedNames != null && lowerCasedNames.Count() != 0) {
                MessageBox.Show(string.Format("The Set Name has to be unique. The following names have been used more that once: {0}", string.Join(" ,", lowerCasedNames)), "Duplicate Names", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }


        public void LoadSettings() {
            _rateDefinitionListView.SetGlobalContext();
        }


        public bool Commit() {
            
            // Nothing is saved, including the config and child view, when validation fails.
            if (!ValidateChildren())return false;

            ItemTrackingList<UIRateSet> updatedRates = new ItemTrackingList<UIRateSet>(AccountingService.SaveRateSets(_rateSets.Select(rs => rs.Inner).ToArray()).Select(rs => new UIRateSet(rs)).ToList());
                                    
            // Keyed by the exact name; ValidateSetName has made every name unique, and a repeated
            // name in the service result would throw here.
            var resultDictionary = updatedRates.ToDictionary(rs => rs.SetName);

            // Keeps the bound objects but points each one at the saved entity with the same name;
            // a name missing from the result throws.
            _rateSets.ForEach(rs => rs.Decorate(resultDictionary[rs.SetName].Inner));
            
            // Built from the saved list so sets that were new (ID 0) become available as copy
            // sources.
            RefreshDropDownList(updatedRates);

            accountingConfig.PrioritiseTaskTypeRates = prioritiseTaskTypeRatesCheckEdit.Checked;
            AccountingService.SaveAccountingConfig(accountingConfig);

            // The child view is committed last, after the sets and config are saved.
            if (_rateDefinitionListView != null) _rateDefinitionListView.Commit();
            return true;
        }


        public void Cancel() {}

        #region Events

        private void printButton_Click(object sender, EventArgs e) {
            if (_rateDefinitionListView == null) return;
            _rateDefinitionListView.Print();
        }

        

        private void addSetButton_Click(object sender, EventArgs e) {
            // Adding is blocked while the child view refuses a change of rate set.
            if (!_rateDefinitionListView.CanChangeRateSet()) return;

            UIRateSet newRateSet = _rateSets.AddNew();
            newRateSet.Enabled = true;
            newRateSet.SetName = GetUniqueNewRateName();
            // The new item's list index is turned into a grid row handle, then its name cell is
            // opened for typing.
            setGridView.FocusedRowHandle = setGridView.GetRowHandle(_rateSets.IndexOf(newRateSet));
            setGridView.FocusedColumn = colSetName;
            setGridView.ShowEditor();
        }


        private string GetUniqueNewRateName() {
            string setName;
            // Tries "New Set", then "New Set (1)" up to "New Set (998)"; if "New Set" and "new set
            // (1)" exist, the result is "New Set (2)", because existing names are trimmed and
            // lowercased before comparing.
            for (int i = 0; i < 999; i++) {
                if (i == 0) {
                    setName = "New Set";
                } else {
                    setName = string.Format("New Set ({0})", i);
                }

                if (!_rateSets.Any(rs => rs.SetName != null && rs.SetName.Trim().ToLower() == setName.ToLower())) {
                    return setName;
                }
            }
            // to many interations
            throw new Exception("Could not generate unique name for new set.");
        }



        private void deactivateSetButton_Click(object sender, EventArgs e) {
            // Not applicable
        }


        /// <summary>
        /// Returns 0 when nothing is current or the current set has ID 0, besides setting panel and
        /// grid state as a side effect.
        /// </summary>
        private long GetSelectedRateSetID() {
            UIRateSet rateSet = rateSetBindingSource.Current as UIRateSet;
            if (rateSet == null) return 0;

            // Disable rate grid if rate set is not valid. Also guards against default behaviour
            // of select first grid row when no rows have been added.
            if (rateSet.RateSetID == 0) {
                billingRateDefinitionPanel.Enabled = false;
            } else {
                billingRateDefinitionPanel.Enabled = true;
            }

            // Make the default rate set read-only, since it cannot be deleted. If the grid view
            // is set to readonly, then no new sets may be added.
            if (defaultRateSetID.HasValue && defaultRateSetID.Value == rateSet.RateSetID) {
                // Editability applies to the whole grid, so while the default set is focused no
                // row can be edited.
                setGridView.OptionsBehavior.Editable = false;
            } else {
                setGridView.OptionsBehavior.Editable = true;
            }

            return rateSet.RateSetID;
        }


        private void rateSetBindingSource_CurrentChanged(object sender, EventArgs e) {
            var rateSetID = GetSelectedRateSetID();
            // With ID 0 the child view keeps its previous set and the combo is not rebuilt.
            if (rateSetID == 0) return;

            _rateDefinitionListView.SetRateSet(rateSetID);
            RefreshDropDownList(_rateSets);
        }


        /// <summary>
        /// The parameter hides the field of the same name; Commit passes the saved list instead.
        /// </summary>
        private void RefreshDropDownList(ItemTrackingList<UIRateSet> _rateSets) {
            copyComboBoxEdit.Properties.Items.Clear();

            var selectedItem = rateSetBindingSource.Current as UIRateSet;
            var selectedName = string.Empty;
            if (selectedItem != null) selectedName = selectedItem.SetName;

            // Sets with ID 0 and the current set (matched by name) are left out, sorted by name;
            // with A(1) current, B(2) and an unsaved C(0), the list is just B.
            var rateSets = _rateSets.Where(rs => rs.RateSetID != 0 && selectedName != rs.SetName).Select(rs => rs.SetName).OrderBy(rs => rs).ToArray();
            if (rateSets != null && rateSets.Count() > 0) {
                copyComboBoxEdit.Properties.Items.AddRange(rateSets);
                // The first name in sorted order becomes the preselected copy source.
                copyComboBoxEdit.EditValue = rateSets.First();
            }
        }

           
        private void setGridView_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e) {
            if (!ValidateSetName()) {
                // Vetoing the move keeps focus on the row with the bad name.
                e.Allow = false;
                return;
            }
            
            if (!_rateDefinitionListView.CanChangeRateSet()) e.Allow = false;            
        }

        #endregion


        private void copySimpleButton_Click(object sender, EventArgs e) {

            // No is the default button, so pressing Enter does not copy.
            DialogResult result = MessageBox.Show(string.Format("Are you sure you would like to copy all the billing rates from '{0}'?", copyComboBoxEdit.EditValue), "Copy Rate Sets", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (DialogResult.Yes == result) {
                // The source is looked up by exact name from the combo's current value.
                long? sourceRateSetID = _rateSets.Where(rs => rs.SetName == (string)copyComboBoxEdit.EditValue).Select(rs => rs.RateSetID).FirstOrDefault();

                if (sourceRateSetID.HasValue) {
                    _rateDefinitionListView.CopyFrom(sourceRateSetID.Value);
                }
            }
        }
    }
}
