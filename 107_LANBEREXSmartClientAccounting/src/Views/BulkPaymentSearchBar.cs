/*
 * Collects filter input for a bulk payment search into one DisbursementSearchCriteria object. The
 * constructor creates the criteria and ties each editor's Enabled state to its checkbox. OnLoad
 * fills the division and disbursement-type lists, registers a supplier selector for the supplier
 * box, and binds the criteria to the date and division editors. OnSearchClick copies the remaining
 * inputs into the criteria before the base search runs, and the CheckedChanged handlers clear a
 * criterion as soon as its checkbox is unchecked.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

using DevExpress.XtraEditors;

using EnumUtils = LANBEREX.Infrastructure.Interface.EnumUtils;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class BulkPaymentSearchBar : SearchBarView
    {
        public BulkPaymentSearchBar()
        {
            InitializeComponent();
            // PaymentStatusType starts as All; this same object later becomes
            // criteriaBindingSource's data source, so the bound date and division editors write
            // straight into it.
            this.searchCriteria = new DisbursementSearchCriteria { PaymentStatusType = new PaymentStatusType[] { PaymentStatusType.All } };

            // The designer leaves the due date null, so the picker starts at the current time
            // instead.
            this.dueEntryDatePicker.EditValue = DateTime.Now;

            // Each editor or panel is enabled only while its checkbox is checked; the due date
            // picker follows DueDateRange, which the designer starts checked.
            this.dueEntryDatePicker.DataBindings.Add("Enabled", this.DueDateRange, "Checked");
            this.dateCriteriaPanel.DataBindings.Add("Enabled", this.dateCriteriaCheckBox, "Checked");
            this.divisionLookUpEdit.DataBindings.Add("Enabled", this.divisionCheckEdit, "Checked");
            this.supplierButtonEdit.DataBindings.Add("Enabled", this.supplierCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            this.amountCriteriaPanel.DataBindings.Add("Enabled", this.amountCriteriaCheckBox, "Checked");
        }

        protected override void OnLoad(EventArgs e)
        {
            // Returns early on a repeat load so the lists are not rebuilt and a second supplier
            // selector is not added.
            if (this.HasLoaded)
            {
                return;
            }

            base.OnLoad(e);

            this.disbursementTypeBindingSource.DataSource = EnumUtils.ToBindingList<DisbursementType, DisbursementTypeInfo>();
            this.divisionBindingSource.DataSource = this.BusinessCoreService.FindDivisions(null).ToList();

            var supplierSelector = new SupplierSelector(this.supplierButtonEdit);
            this.WorkItem.SmartParts.Add(supplierSelector);

            // Binding the criteria here links the min and max date pickers and the division lookup
            // to searchCriteria.
            this.criteriaBindingSource.DataSource = this.searchCriteria;
        }

        private DisbursementSearchCriteria searchCriteria;
        public override SearchCriteria SearchCriteria
        {
            get { return this.searchCriteria; }
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // Never assigned, so every search sets BillingStatusType to null.
            BillingStatusType[] billingStatusType = null;

            // With the date range unchecked, both bounds go out as null even if the pickers still
            // hold dates.
            this.searchCriteria.MinEntryDate = this.dateCriteriaCheckBox.Checked ? this.minEntryDatePicker.DateTime : null;
            this.searchCriteria.MaxEntryDate = this.dateCriteriaCheckBox.Checked ? this.maxEntryDatePicker.DateTime : null;
            this.searchCriteria.DueDate = this.DueDateRange.Checked ? this.dueEntryDatePicker.DateTime : null;

            this.searchCriteria.BillingStatusType = billingStatusType;
            this.searchCriteria.EFTPurchasesOnly = EFTPurchasesOnlyCheckEdit.Checked;

            if (this.supplierCheckEdit.Checked)
            {
                // SupplierID gets a value only when the box holds a FormattedSupplier; empty or
                // typed text gives null.
                this.searchCriteria.SupplierID = (this.supplierCheckEdit.Checked && this.supplierButtonEdit.EditValue != null && this.supplierButtonEdit.EditValue is FormattedSupplier) ? ((FormattedSupplier)this.supplierButtonEdit.EditValue).SupplierID : null;
            }

            // When unchecked, the amounts are left alone here because
            // amountCriteriaCheckBox_CheckedChanged has already cleared them.
            if (this.amountCriteriaCheckBox.Checked)
            {
                decimal amount;

                // A failed parse, including empty text, clears AmountMin, so a cleared field
                // no longer filters.
                if (Decimal.TryParse(this.minAmountTextEdit.Text, System.Globalization.NumberStyles.Currency, null, out amount))
                {
                    this.searchCriteria.AmountMin = amount;
                }
                else
                {
                    this.searchCriteria.AmountMin = null;
                }

                // Same rule as the minimum: unparseable or empty text clears
                // AmountMax.
                if (Decimal.TryParse(this.maxAmountTextEdit.Text, System.Globalization.NumberStyles.Currency, null, out amount))
                {
                    this.searchCriteria.AmountMax = amount;
                }
                else
                {
                    this.searchCriteria.AmountMax = null;
                }
            }

            // Runs last so the base search sees the fully filled criteria.
            base.OnSearchClick(e);
        }

        private void dateCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.dateCriteriaCheckBox.Checked == false)
            {
                this.searchCriteria.MaxEntryDate = this.searchCriteria.MinEntryDate = null;
            }
        }

        private void dueDateRange_CheckedChanged(object sender, EventArgs e)
        {
            if (DueDateRange.Checked == false)
            {
                // Unchecking keeps an existing date and only puts today into an empty picker;
                // OnSearchClick still sends a null DueDate while unchecked.
                this.dueEntryDatePicker.EditValue = this.dueEntryDatePicker.EditValue ?? DateTime.Today;
            }
        }

        private void divisionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.divisionCheckEdit.Checked == false)
            {
                // Clearing on uncheck means a division picked earlier does not carry into the next
                // search.
                this.searchCriteria.DivisionID = null;
            }
        }

        private void supplierCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.supplierCheckEdit.Checked == false)
            {
                // OnSearchClick only sets SupplierID while checked, so this is what removes the
                // supplier filter.
                this.searchCriteria.SupplierID = null;
            }
        }

        private void amountCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.amountCriteriaCheckBox.Checked == false)
            {
                this.searchCriteria.AmountMin = this.searchCriteria.AmountMax = null;
            }
        }

        #region "Services"
        /// <summary>
        /// CompositeUI injects this service; it must be set before OnLoad, which calls
        /// FindDivisions on it.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService { get; set; }
        #endregion
    }
}
