/*
 * A search bar that gathers disbursement filters into a DisbursementSearchCriteria. Each filter
 * pairs a check edit with an editor: the constructor ties their enabled state together with data
 * bindings, and unchecking a filter clears its field in the criteria. OnLoad fills the division
 * list, registers supplier, matter and client selectors with the WorkItem, and then binds
 * criteriaBindingSource to the criteria so the date pickers and division lookup write into it.
 * OnSearchClick copies the remaining control values into the criteria before calling the base,
 * while ContextMode and SetCriteria adjust controls from outside.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Commands;

using DevExpress.XtraEditors;

using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.BusinessCore.Views;


using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;

using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SearchCriteria = LANBEREX.SmartClient.Infrastructure.Interface.SearchCriteria;

using LANBEREX.SmartClient.Accounting.BusinessEntities;

using LANBEREX.Accounting.Interface.Constants;


using LANBEREX.Infrastructure.Interface.Constants;

using LANBEREX.Infrastructure.Resources;

using IxmeVex.Infrastructure.Client;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class DisbursementSearchBar : SearchBarView
    {
        #region Fields

        /// <summary>
        /// The object that SearchCriteria returns and that OnSearchClick fills. SetCriteria
        /// replaces it, so nothing should hold on to an earlier instance.
        /// </summary>
        private DisbursementSearchCriteria searchCriteria;
        private DisbursementListContextMode _contextMode;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DisbursementSearchBar"/> class.
        /// </summary>
        public DisbursementSearchBar()
        {
            // Must run first, because every binding below refers to controls that
            // InitializeComponent creates.
            InitializeComponent();
            // Created here so the CheckedChanged handlers and the SearchCriteria getter have an
            // object even before OnLoad or SetCriteria runs.
            searchCriteria = new DisbursementSearchCriteria();
            // Each editor's Enabled follows its check edit's Checked. An unchecked filter
            // therefore greys out its editor, and so does the date panel.
            paymentStatusComboBox.DataBindings.Add("Enabled", paymentCriteriaCheckBox, "Checked");
            billingStatusComboBox.DataBindings.Add("Enabled", billingCriteriaCheckBox, "Checked");
            this.dateCriteriaPanel.DataBindings.Add("Enabled", this.dateCriteriaCheckBox, "Checked");
            divisionLookUpEdit.DataBindings.Add("Enabled", divisionCheckEdit, "Checked");
            supplierButtonEdit.DataBindings.Add("Enabled", supplierCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            // The direction is reversed for matter and client. The check edit's Checked is the
            // bound property and the button edit's Enabled is the source, written back on every
            // change. Because the designer starts both button edits disabled, both check edits
            // start unchecked.
            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            amountCriteriaPanel.DataBindings.Add("Enabled", amountCriteriaCheckBox, "Checked");

            // Item values are the InternalValue of each info entry. OnSearchClick, SetCriteria and
            // ContextMode cast these values straight back to BillingStatusType or
            // PaymentStatusType.
            billingStatusComboBox.Properties.Items.AddRange(EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>().Select(i => new DevExpress.XtraEditors.Controls.CheckedListBoxItem(i.InternalValue,i.DisplayName)).ToArray());
            paymentStatusComboBox.Properties.Items.AddRange(EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>().Select(i => new DevExpress.XtraEditors.Controls.CheckedListBoxItem(i.InternalValue, i.DisplayName)).ToArray());
         
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the search criteria.
        /// </summary>
        /// <value>The search criteria.</value>
        public override SearchCriteria SearchCriteria
        {
            // After SetCriteria this is the caller's object, not the one built in the constructor.
            get { return searchCriteria; }
        }

        /// <summary>
        /// The setter only disables or reveals controls and never re-enables or hides them again.
        /// Setting a second mode therefore adds to the effects of the first.
        /// </summary>
        public DisbursementListContextMode ContextMode
        {
            get
            {
                return _contextMode;
            }

            set
            {
                _contextMode = value;
                switch (value)
                {
                    // Matter mode locks the division filter. It also skips the unpaid preselection
                    // below.
                    case DisbursementListContextMode.Matter:
                        divisionCheckEdit.Enabled = false;
                        divisionLookUpEdit.Enabled = false;
                        break;
                    case DisbursementListContextMode.Supplier:
                        supplierCheckEdit.Enabled = false;
                        supplierButtonEdit.Enabled = false;
                        break;
                    case DisbursementListContextMode.AnticipatedSelector:
                        // Chained assignment reveals the matter and client pickers, which the
                        // designer hides.
                        matterCheckEdit.Visible = matterButtonEdit.Visible
                             = clientCheckEdit.Visible = clientButtonEdit.Visible = true;
                        break;
                    case DisbursementListContextMode.InvoiceDisbursementSelector:
                        // Hides billing status and locks division. The early return also skips the
                        // unpaid preselection.
                        billingCriteriaCheckBox.Visible = billingStatusComboBox.Visible = false;
                        divisionCheckEdit.Enabled = false;
                        divisionLookUpEdit.Enabled = false;
                        return;
                }

                // Reached for Purchase, Supplier and AnticipatedSelector. Purchase has no case
                // above, so it only gets this step.
                if (_contextMode != DisbursementListContextMode.Matter)
                {
                    paymentCriteriaCheckBox.Checked = true;
                    // Turns the payment filter on with just the Unpaid item ticked. Any item
                    // ticked earlier stays ticked.
                    this.paymentStatusComboBox.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where(i => ((PaymentStatusType)(i.Value)) == PaymentStatusType.Unpaid).ForEach(i => i.CheckState = CheckState.Checked);
                   
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// With an id, the chained assignment sets Enabled to false and then Checked to false.
        /// Unchecking fires supplierCheckEdit_CheckedChanged, which clears SupplierID, and the
        /// binding disables the picker. With null, the check edit is enabled again but left
        /// unchecked.
        /// </summary>
        public void SetContextSupplier(long? supplierId)
        {
            searchCriteria.ContextSupplierId = supplierId;
            if (supplierId.HasValue)
                supplierCheckEdit.Checked = supplierCheckEdit.Enabled = false;
            else
                supplierCheckEdit.Enabled = true;
        }

        /// <summary>
        /// Stores the type in the criteria; no control changes here.
        /// </summary>
        public void SetContextType(DisbursementType? type)
        {
            searchCriteria.ContextType = type;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the Load event of the DisbursementSearchBar control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Returns before base.OnLoad when HasLoaded is already true. This keeps the selectors
            // from being added to the WorkItem a second time.
            if (HasLoaded) return;

            base.OnLoad(e);
            // The division list feeds divisionLookUpEdit. Its null text "(All)" shows while
            // DivisionID is null.
            UpdateLookupData(
                EnumUtils.ToBindingList<DisbursementType, DisbursementTypeInfo>(),
                BusinessCoreService.FindDivisions(null).ToList());

            // Each selector wraps its button edit. The supplier one goes into SmartParts, the
            // others into Items.
            var supplierSelector = new SupplierSelector(supplierButtonEdit);
            this.WorkItem.SmartParts.Add(supplierSelector);
            var matterSelector = new MatterSelector(matterButtonEdit);
            this.WorkItem.Items.Add(matterSelector);
            var clientSelector = new ClientSelector(clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);
            
            // Until this line the binding source holds only the type, so the designer bindings
            // have no instance to write MinEntryDate, MaxEntryDate or DivisionID into.
            criteriaBindingSource.DataSource = searchCriteria;
        }

        /// <summary>
        /// Sets the criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public void SetCriteria(DisbursementSearchCriteria criteria)
        {
            // Swaps in the caller's object and rebinds the date and division editors to it.
            this.searchCriteria = criteria;
            criteriaBindingSource.DataSource = criteria;

            // Only the status filters are restored from the criteria. A null array leaves the
            // check edit and its ticks as they were, and other filters' check edits are not
            // touched.
            if (criteria.BillingStatusType != null)
            {
                billingCriteriaCheckBox.Checked = true;
                // An item ends up ticked only if its value is in the array. For example, an array
                // holding one status ticks that item and unticks all others.
                this.billingStatusComboBox.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().ForEach(i => i.CheckState = criteria.BillingStatusType.Contains((BillingStatusType)i.Value) ? CheckState.Checked : CheckState.Unchecked);
            }

            if (criteria.PaymentStatusType != null)
            {
                paymentCriteriaCheckBox.Checked = true;
                this.paymentStatusComboBox.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().ForEach(i => i.CheckState = criteria.PaymentStatusType.Contains((PaymentStatusType)i.Value) ? CheckState.Checked : CheckState.Unchecked);
            }
        }

        /// <summary>
        /// Raises when the search button is clicked.
        /// </summary>
        /// <param name="e">The <see cref="LANBEREX.SmartClient.Infrastructure.Library.Views.SearchEventArgs"/> instance containing the event data.</param>
        protected override void OnSearchClick(SearchEventArgs e)
        {
            // Null means no payment filter. A checked filter with nothing ticked gives an empty
            // array instead of null.
            PaymentStatusType[] paymentStatuses = null;

            if (paymentCriteriaCheckBox.Checked)
            {
                paymentStatuses = paymentStatusComboBox.Properties.GetItems().Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                                                                            .Where(item => item.CheckState == CheckState.Checked)
                                                                            .Select(item => ((PaymentStatusType)(item.Value)))
                                                                            .ToArray();
            }

            BillingStatusType[] billingStatuses = null;

            if (billingCriteriaCheckBox.Checked)
            {
                billingStatuses = billingStatusComboBox.Properties.GetItems().
                    Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                                                                            .Where(item => item.CheckState == CheckState.Checked)
                                                                            .Select(item => ((BillingStatusType)(item.Value)))
                                                                            .ToArray();
            }
            // Overwrites whatever the bindings wrote, using the pickers' DateTime values, or null
            // when the date filter is off.
            searchCriteria.MinEntryDate = dateCriteriaCheckBox.Checked ? minEntryDatePicker.DateTime : null;
            searchCriteria.MaxEntryDate = dateCriteriaCheckBox.Checked ? maxEntryDatePicker.DateTime : null;
            searchCriteria.PaymentStatusType = paymentStatuses;
            searchCriteria.BillingStatusType = billingStatuses;

            // Each of these filters is written only while checked. When unchecked, the value its
            // CheckedChanged handler cleared stays. An EditValue that isn't a FormattedSupplier
            // sets SupplierID to null.
            if (supplierCheckEdit.Checked)
                searchCriteria.SupplierID = (supplierCheckEdit.Checked && supplierButtonEdit.EditValue != null && supplierButtonEdit.EditValue is FormattedSupplier) ? (long?)((supplierButtonEdit.EditValue) as FormattedSupplier).SupplierID : null;
            // A null EditValue gives a null MatterID; otherwise the value is cast to
            // FormattedMatter.
            if (matterCheckEdit.Checked)
                searchCriteria.MatterID = !matterCheckEdit.Checked || matterButtonEdit.EditValue == null ? null : ((FormattedMatter)matterButtonEdit.EditValue).MatterID;
            if (clientCheckEdit.Checked)
                searchCriteria.ClientID = !clientCheckEdit.Checked || clientButtonEdit.EditValue == null ? null : ((FormattedClient)clientButtonEdit.EditValue).ClientID;
            // When unchecked, AmountMin and AmountMax stay as
            // amountCriteriaCheckBox_CheckedChanged left them.
            if (amountCriteriaCheckBox.Checked)
            {
                decimal min;
                // The parse uses NumberStyles.Currency with the current culture, so the "c2"
                // display text parses back. For example, "$1,234.50" under en-US gives 1234.50. A
                // failed parse clears AmountMin, and the same holds for
                // AmountMax.
                searchCriteria.AmountMin = decimal.TryParse(minAmountTextEdit.Text, NumberStyles.Currency, null, out min) ? min : null;
                decimal max;
                searchCriteria.AmountMax = decimal.TryParse(maxAmountTextEdit.Text, NumberStyles.Currency, null, out max) ? max : null;
            }
            // Runs last, so the base sees the fully updated searchCriteria.
            base.OnSearchClick(e);

        }

        /// <summary>
        /// Handles the CheckedChanged event of the dateCriteriaCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void dateCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // search only needed when users want to discard the date related search criteria and re apply search
            if (!dateCriteriaCheckBox.Checked)
                searchCriteria.MaxEntryDate = searchCriteria.MinEntryDate = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Replaces the lists behind both binding sources. The division list reaches
        /// divisionLookUpEdit through divisionBindingSource.
        /// </summary>
        private void UpdateLookupData(IList<DisbursementTypeInfo> disbursementTypes, IList<Division> divisions)
        {
            disbursementTypeBindingSource.DataSource = disbursementTypes;
            divisionBindingSource.DataSource = divisions;
        }

        #endregion

        #region Services

        /// <summary>
        /// Gets or sets the business core service.
        /// </summary>
        /// <value>The business core service.</value>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService { get; set; }

        #endregion

        private void paymentStatusComboBox_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unchecking clears DivisionID; checking sets nothing, since the bound lookup supplies the
        /// value.
        /// </summary>
        private void divisionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!divisionCheckEdit.Checked)
                searchCriteria.DivisionID = null;
        }

        /// <summary>
        /// Unchecking clears SupplierID. Checking sets nothing; OnSearchClick reads the picker.
        /// </summary>
        private void supplierCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!supplierCheckEdit.Checked)
                searchCriteria.SupplierID = null;
        }

        /// <summary>
        /// Fires when matterButtonEdit's Enabled changes through the reversed binding, as well as
        /// when the user clicks.
        /// </summary>
        private void matterCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!matterCheckEdit.Checked)
                searchCriteria.MatterID = null;
        }

        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!clientCheckEdit.Checked)
                searchCriteria.ClientID = null;
        }

        /// <summary>
        /// Clears both bounds together. Re-checking leaves them null until the next OnSearchClick
        /// parses the text boxes.
        /// </summary>
        private void amountCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!amountCriteriaCheckBox.Checked)
                searchCriteria.AmountMin = searchCriteria.AmountMax = null;
        }

        /// <summary>
        /// The values are explicit, so stored or compared numbers keep their meaning if members are
        /// reordered.
        /// </summary>
        public enum DisbursementListContextMode
        {
            Purchase = 0,
            Matter = 1,
            Supplier = 2,
            AnticipatedSelector = 3,
            InvoiceDisbursementSelector = 4,
        }

    }
}
