using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class MatterSearchBarView : SearchBarView
    {
        private UIMatterSearchCriteria criteria;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        private bool isClientMode;

        //-------------------------------------------------------
        // Constructors
        //-------------------------------------------------------
        #region Constructors

        public MatterSearchBarView()
        {
            InitializeComponent();

            criteria = new UIMatterSearchCriteria();
            
            // Data Binding
            clientNameTextBox.DataBindings.Add("Enabled", clientNameCheckBox, "Checked");
            // Each editor is enabled only while its checkbox is ticked. The search then reads a
            // filter only when its box is checked.
            matterNumberTextBox.DataBindings.Add("Enabled", matterNumberCheckBox, "Checked");
            employeeLookUpEdit.DataBindings.Add("Enabled", employeeCheckEdit, "Checked");
            categoryComboBoxEdit.DataBindings.Add("Enabled", matterCategoryCheckEdit, "Checked");
            statusesCheckedComboBox.DataBindings.Add("Enabled", statusCheckEdit, "Checked");
            divisionLookUpEdit.DataBindings.Add("Enabled", divisionsCheckEdit, "Checked");
            creditRatingTextEdit.DataBindings.Add("Enabled", creditRatingCheckEdit, "Checked");
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 1) Binds UIMatterSearchCriteria to BindingSource.
        /// 2) Populates MatterStatusTypes combo box and selects the first checkbox.
        /// 3) Populates employees.
        /// 4) Retrieves Matter Categories from Matter's Property Table.
        /// 5) Retrieves Divisions to populate Divisions combo.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode)
            {
                // The designer bindings target the criteria type. Pointing them at this instance
                // makes edits to the bound editors write straight into criteria.
                criteriaBindingSource.DataSource = criteria;

                statusBindingSource.DataSource =
                    EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();

                // The checked combo builds its items from the status binding source. Refreshing
                // here makes the items exist before Open is ticked below.
                statusesCheckedComboBox.RefreshEditValue();
                // Client mode must be set through InitialiseClientMode before OnLoad runs, because
                // this is the only place it is read. In that mode the status filter starts
                // unticked, so matters of every status are listed.
                statusCheckEdit.Checked = !isClientMode;

                // Open is ticked even in client mode. There the list stays disabled through its
                // Enabled binding and is ignored on search until the status box is ticked.
                statusesCheckedComboBox.Properties.Items
                    .Cast<CheckedListBoxItem>()
                    .Where(li => ((MatterStatusType)li.Value) == MatterStatusType.InProgress)
                    .ForEach(li => li.CheckState = CheckState.Checked);

                // Employees:
                var empResults = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria(), new PageInfo(0, int.MaxValue));
                var employees = empResults.Select(ea => new FormattedEmployee(EntityTranslatorService.Translate<Employee>(ea)));
                employeeBindingSource.DataSource = employees;

                // Matter Categories are now System Type Property Values:
                matterCategoryBindingSource.DataSource =
                    BusinessCoreService.FindPropertyValues(9L)
                        .Select(pva => EntityTranslatorService.Translate<PropertyValue>(pva))
                        .OrderBy(pva => pva.Name)
                        .ToList();

                // Divisions:
                divisionsBindingSource.DataSource = BusinessCoreService.FindDivisions(null);
            } // (!DesignMode)

            // The base load runs last, so anything it triggers already sees the filled lists.
            base.OnLoad(e);
        }

        #region SearchBarView Overrides
        //-------------------------------------------------------
        // SearchBarView Overriden Properties and Methods
        //-------------------------------------------------------
        #region SearchBarView Overrides

        public override SearchCriteria SearchCriteria
        {
            get { return criteria; }
        }

        /// <summary>
        /// 1) UIMatterSearchCriteria object already bound to BindingSource, only need to specify ClientName, MatterNumber
        /// and EmployeeID to criteria since they use checkboxes. EmployeeID also needs to be specified with a checkbox.
        /// No need to specify PageInfo since MyMatterComponent will specify during search. MyMatterComponent will also
        /// test for whether criteria passed in is correct type.
        /// If Checkbox is not checked for clientname or matternumber, search criteria for clientname or matternumber
        /// will be null - which is equivalent for no search criteria.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSearchClick(SearchEventArgs e)
        {
            if (statusCheckEdit.Checked)
            {
                MatterStatusType[] matterStatuses = statusesCheckedComboBox.Properties.Items
                     .Cast<CheckedListBoxItem>()
                    .Where(li => li.CheckState == CheckState.Checked)
                    .Select(li => (MatterStatusType)li.Value)
                    .ToArray();

                // With the status box ticked but nothing chosen, this is an empty array. That
                // differs from null, which means all statuses.
                criteria.MatterStatuses = matterStatuses;
            }
            else // show all statuses
            {
                criteria.MatterStatuses = null;
            }

            // When nothing is picked the editor shows "(Show All Divisions)" and this is null,
            // which leaves DivisionID null even when the box is ticked.
            Division division = divisionLookUpEdit.EditValue as Division;

            if (matterCategoryCheckEdit.Checked)
            {
                // The category ValueMember is Name, so the values are category name strings, not
                // ids.
                criteria.MatterCategories =
                    categoryComboBoxEdit.Properties.Items
                        .Cast<CheckedListBoxItem>()
                        .Where(mc => mc.CheckState == CheckState.Checked)
                        .Select(li => (string)li.Value)
                        .ToArray(); 
            }
            else // show all categories
            {
                criteria.MatterCategories = null;
            }

            criteria.MatterNumber = matterNumberCheckBox.Checked ? matterNumberTextBox.Text : null;
            criteria.ClientName = clientNameCheckBox.Checked ? clientNameTextBox.Text : null;
            // The lookup's ValueMember is EmployeeID, so EditValue holds a long or null. Unticking
            // the box already cleared it.
            criteria.EmployeeID = employeeCheckEdit.Checked ? (long?)employeeLookUpEdit.EditValue : null;
            criteria.DivisionID = (divisionsCheckEdit.Checked && division != null) ? division.DivisionID : null;
            // An unticked credit rating gives an empty string rather than null, unlike the other
            // text filters.
            criteria.ClientCreditRating = creditRatingCheckEdit.Checked ? creditRatingTextEdit.Text : string.Empty;

            // The base search runs only after every criteria field is set from the checkboxes.
            base.OnSearchClick(e);
        }

        #endregion
        #endregion

        #region UI Events
        //-------------------------------------------------------
        // UI Event Delegates
        //-------------------------------------------------------
        #region UI Events

        /// <summary>
        /// If a search criteria checkbox is unchecked, the text/edit value of the text box or edit box will be cleared,
        /// and the OnSearchHandler will consider the search criteria empty (no search criteria).
        /// </summary>

        private void EmployeeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit ce = sender as CheckEdit;
            if (ce != null)
            {
                if (!ce.Checked)
                {
                    // The two-way binding updates on property change, so clearing the editor also
                    // clears EmployeeID in criteria.
                    employeeLookUpEdit.EditValue = null;
                }
            }
        }

        private void ClientNameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit ce = sender as CheckEdit;
            if (ce != null)
            {
                if (!ce.Checked)
                {
                    // This also clears ClientName through the OnPropertyChanged binding.
                    clientNameTextBox.Text = string.Empty;
                }
            }
        }

        private void MatterNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit ce = sender as CheckEdit;
            if (ce != null)
            {
                if (!ce.Checked)
                {
                    matterNumberTextBox.Text = string.Empty;
                }
            }
        }

        #endregion UI Event Delegates
        #endregion

        #region Client Mode
        /// <summary>
        /// Set client mode
        /// </summary>
        public void InitialiseClientMode()
        {
            // This takes effect only if called before the view loads, since OnLoad reads the flag
            // once.
            isClientMode = true;
        }
        #endregion
    }
}
