/*
 * Builds the lodgement search bar, where each filter (three date ranges, allocation types and
 * statuses) is switched on by its own check box. When the control loads, the lookup lists are
 * filled from enums, with every allocation type ticked and every status but Processed ticked. On
 * each search, a fresh criteria object is filled only from the ticked filters and passed through
 * the event args to the base search bar.
 */
#region References

using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class LodgementSearchBarView : SearchBarView
    {
        #region Constructors

        public LodgementSearchBarView()
        {
            InitializeComponent();
            // Binding Enabled to the check box's Checked greys the editors out while their filter
            // is off, and updates as the box is toggled.
            lodgedOnPanel.DataBindings.Add("Enabled", lodgedOnCheckEdit, "Checked");
            receivedOnPanel.DataBindings.Add("Enabled", receivedOnCheckEdit, "Checked");
            createdOnPanel.DataBindings.Add("Enabled", createdOnCheckEdit, "Checked");
            allocationTypeCheckedComboBoxEdit.DataBindings.Add("Enabled", allocationTypeCheckEdit, "Checked");
            statusCheckedComboBoxEdit.DataBindings.Add("Enabled", statusCheckEdit, "Checked");

            // Starting with an empty criteria object means SearchCriteria is not null before the
            // first search.
            _searchCriteria = new LodgementSearchCriteria();
       }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            allocationTypesBindingSource.DataSource = EnumUtils.ToBindingList<LodgementType, LodgementTypeInfo>();
            // CheckAll comes after the data source is set, since the items exist only once the
            // binding source is filled.
            allocationTypeCheckedComboBoxEdit.CheckAll();

            statusBindingSource.DataSource = EnumUtils.ToBindingList<LodgementState, LodgementStateInfo>();
            foreach (
                var item in
                statusCheckedComboBoxEdit.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>())
            {
                // Each item's value is unboxed as short and compared with Processed, which starts
                // unchecked while every other status starts checked.
                item.CheckState = ((short) item.Value == (short)LodgementState.Processed ? CheckState.Unchecked : CheckState.Checked);
            }
        }

        #region Properties

        private LodgementSearchCriteria _searchCriteria;
        public override SearchCriteria SearchCriteria
        {
            get { return _searchCriteria; }
        }

        #endregion

        #region Methods

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // A new object per search keeps earlier filters from carrying over, and unticked date
            // filters stay unset.
            _searchCriteria = new LodgementSearchCriteria();

            if (lodgedOnCheckEdit.Checked)
                _searchCriteria.LodgedOn = new Range<DateTime>(lodgedOnFromDateEdit.DateTime, lodgedOnToDateEdit.DateTime);

            if (receivedOnCheckEdit.Checked)
                _searchCriteria.ReceivedOn = new Range<DateTime>(receivedOnFromDateEdit.DateTime, receivedOnToDateEdit.DateTime);

            if (createdOnCheckEdit.Checked)
                _searchCriteria.CreatedOn = new Range<DateTime>(createdOnFromDateEdit.DateTime, createdOnToDateEdit.DateTime);

            // An unticked box gives null, meaning no filter, while a ticked box with nothing
            // selected gives an empty list. OfType<short> keeps only short values.
            _searchCriteria.AllocationType = (allocationTypeCheckEdit.Checked
                                                  ? allocationTypeCheckedComboBoxEdit.Properties.Items.GetCheckedValues().OfType<short>().ToList()
                                                  : null);
            _searchCriteria.Status = (statusCheckEdit.Checked
                                                  ? statusCheckedComboBoxEdit.Properties.Items.GetCheckedValues().OfType<short>().ToList()
                                                  : null);
            // The criteria must be on the args before the base handler runs.
            e.SearchCriteria = _searchCriteria;

            base.OnSearchClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the two binding sources created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
