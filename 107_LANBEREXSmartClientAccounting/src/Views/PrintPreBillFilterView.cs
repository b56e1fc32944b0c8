/*
 * Turns the filter controls of the pre-bill print search bar into a PrintPreBillFilterCriteria
 * that the base SearchBarView searches with. The constructor ties each editor's Enabled state to
 * its checkbox. OnLoad fills the division list from BusinessCoreService and registers selectors
 * for the client, matter and person editors. OnSearchClick copies every filter into one shared
 * criteria object and then hands control to the base class. Two handlers keep "Include Matters
 * Without Billable Items" mutually exclusive with the WIP, disbursement and cost minimum boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class PrintPreBillFilterView : SearchBarView
    {
        #region Private Properties

        /// <summary>
        /// Created once in the constructor and returned by SearchCriteria. Each search reassigns
        /// every field set here, so values from an earlier search never carry over.
        /// </summary>
        private PrintPreBillFilterCriteria criteria;

        #endregion

        #region Dependencies

        /// <summary>
        /// The <see cref="IBusinessCoreClientService"/> that is used to communicate with the BusinessCore module 
        /// to load its lookup data.
        /// </summary>
        [ServiceDependencyAttribute]
        public IBusinessCoreClientService BusinessCoreService
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        public PrintPreBillFilterView()
        {
            this.InitializeComponent();

            this.criteria = new PrintPreBillFilterCriteria();
            // Binding Enabled to Checked disables each editor while its box is unchecked.
            // OnSearchClick still tests the checkbox itself, because a disabled editor keeps its
            // last value.
            this.periodStartDateEdit.DataBindings.Add("Enabled", this.periodCheckEdit, "Checked");
            this.periodEndDateEdit.DataBindings.Add("Enabled", this.periodCheckEdit, "Checked");
            this.divisionLookUpEdit.DataBindings.Add("Enabled", this.divisionCheckEdit, "Checked");
            this.clientButtonEdit.DataBindings.Add("Enabled", this.clientCheckEdit, "Checked");
            this.matterButtonEdit.DataBindings.Add("Enabled", this.matterCheckEdit, "Checked");
            this.responsibleButtonEdit.DataBindings.Add("Enabled", this.responsibleCheckEdit, "Checked");
            this.actingButtonEdit.DataBindings.Add("Enabled", this.actingCheckEdit, "Checked");
            this.minWIPTextEdit.DataBindings.Add("Enabled", this.minWIPCheckEdit, "Checked");
            this.minDisbursementTextEdit.DataBindings.Add("Enabled", this.minDisbursementCheckEdit, "Checked");
            this.minAnticipatedDisbursementTextEdit.DataBindings.Add("Enabled", this.minAnticipatedDisbursementCheckEdit, "Checked");
            this.minCostTextEdit.DataBindings.Add("Enabled", this.minCostCheckEdit, "Checked");

            //Set the acting and responsible captions from the resources
            this.actingCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            this.responsibleCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        #endregion

        #region Overridden Methods                

        /// <summary>
        /// Performs initialization when the view is being loaded.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The guard returns before base.OnLoad, so a repeated load does not reload divisions
            // or register a second set of selectors.
            if (this.HasLoaded) return;
            base.OnLoad(e);

            // BusinessCoreService must already be injected at this point. If the array is empty,
            // FirstOrDefault gives null and the lookup shows its "(Show All Divisions)" null text.
            Division[] divisions = this.BusinessCoreService.FindDivisions(null);
            this.divisionBindingSource.DataSource = divisions;
            //set the edit value before adding the selectors
            this.divisionLookUpEdit.EditValue = divisions.FirstOrDefault();

            // Each selector wraps its button edit and is added to the WorkItem's items. Acting and
            // responsible person use two separate EmployeeSelector instances.
            ClientSelector clientSelector = new ClientSelector(this.clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);

            MatterSelector matterSelector = new MatterSelector(this.matterButtonEdit);
            this.WorkItem.Items.Add(matterSelector);

            EmployeeSelector actingSelector = new EmployeeSelector(this.actingButtonEdit);
            this.WorkItem.Items.Add(actingSelector);

            EmployeeSelector responsibleSelector = new EmployeeSelector(this.responsibleButtonEdit);
            this.WorkItem.Items.Add(responsibleSelector);
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // Null when nothing is selected or the edit value is not a Division; either way no
            // division filter is applied.
            Division selectedDivision = this.divisionLookUpEdit.EditValue as Division;

            long? responsiblePersonID = null;
            // The ID is taken only when the box is checked and the value is a FormattedEmployee.
            // Free text or an empty editor leaves the ID null, which means no filter.
            if (this.responsibleCheckEdit.Checked && this.responsibleButtonEdit.EditValue != null
                && this.responsibleButtonEdit.EditValue is FormattedEmployee)
            {
                responsiblePersonID = ((FormattedEmployee)this.responsibleButtonEdit.EditValue).EmployeeID;
            }

            long? actingPersonID = null;
            if (this.actingCheckEdit.Checked && this.actingButtonEdit.EditValue != null
                && this.actingButtonEdit.EditValue is FormattedEmployee)
            {
                actingPersonID = ((FormattedEmployee)this.actingButtonEdit.EditValue).EmployeeID;
            }

            // Matter and client follow the same rule in one expression: checkbox checked and value
            // of the formatted type, otherwise null.
            long? matterID = (this.matterCheckEdit.Checked && this.matterButtonEdit.EditValue is FormattedMatter ? ((FormattedMatter)this.matterButtonEdit.EditValue).MatterID : null);
            long? clientID = (this.clientCheckEdit.Checked && this.clientButtonEdit.EditValue is FormattedClient ? ((FormattedClient)this.clientButtonEdit.EditValue).ClientID : null);

            this.criteria.DivisionID = (this.divisionCheckEdit.Checked && selectedDivision != null ? selectedDivision.DivisionID : null);
            this.criteria.ResponsiblePersonID = responsiblePersonID;
            this.criteria.ActingPersonID = actingPersonID;
            this.criteria.MatterID = matterID;
            this.criteria.ClientID = clientID;

            if (this.periodCheckEdit.Checked)
            {
                // Built from both editors' DateTime values as they stand, with no check that the
                // start comes before the end.
                this.criteria.BillingPeriod = new Range<DateTime>(this.periodStartDateEdit.DateTime, this.periodEndDateEdit.DateTime);
            }
            else
            {
                this.criteria.BillingPeriod = null;
            }

            //Filter values are stored in the Criteria only if the Checkbox is checked, The criteria may contain the values from previous search, 
            //so they are reset to null otherwise
            decimal minWIP = new decimal();
            // Example: box checked and text "1500.50" gives MinWip 1500.50. Text "abc", or an
            // unchecked box, clears the editor text and sets MinWip to null. The same pattern
            // repeats for the other three minimums.
            if (this.minWIPCheckEdit.Checked && decimal.TryParse(minWIPTextEdit.Text, out minWIP))
            {
                this.criteria.MinWip = minWIP;
            }
            else
            {
                minWIPTextEdit.Text = string.Empty;
                this.criteria.MinWip = null;
            }
            decimal minDisbursement = new decimal();
            if (this.minDisbursementCheckEdit.Checked && decimal.TryParse(minDisbursementTextEdit.Text, out minDisbursement))
            {
                this.criteria.MinDisbursement = minDisbursement;
            }
            else
            {
                minDisbursementTextEdit.Text = string.Empty;
                this.criteria.MinDisbursement = null;
            }

            decimal minAnticipatedDisbursement = new decimal();
            if (this.minAnticipatedDisbursementCheckEdit.Checked && decimal.TryParse(minAnticipatedDisbursementTextEdit.Text, out minAnticipatedDisbursement))
            {
                this.criteria.MinAnticipatedDisbursement = minAnticipatedDisbursement;
            }
            else
            {
                minAnticipatedDisbursementTextEdit.Text = string.Empty;
                this.criteria.MinAnticipatedDisbursement = null;
            }
            decimal minCost = new decimal();
            if (this.minCostCheckEdit.Checked && decimal.TryParse(minCostTextEdit.Text, out minCost))
            {
                this.criteria.MinCost = minCost;
            }
            else
            {
                minCostTextEdit.Text = string.Empty;
                this.criteria.MinCost = null;
            }
            // Copied straight from the checkbox, so this field is set on every search whether
            // checked or not.
            this.criteria.IncludeNonBillable = this.noBillableCheckEdit.Checked;

            // Start at the top of the list when no paging is given
            if (e.PageInfo == null)
            {
                // Replaced only when the caller supplied no paging, so paging from a follow-up
                // request is kept.
                e.PageInfo = new PageInfo(0, 200);
            }

            // Called last, so the base search runs with the criteria already filled in above.
            base.OnSearchClick(e);
        }

        #endregion Overridden Methods

        #region Public Properties

        /// <summary>
        /// Returns the shared instance itself. Before the first search it holds only what the
        /// PrintPreBillFilterCriteria constructor set.
        /// </summary>
        public override SearchCriteria SearchCriteria
        {
            get { return this.criteria; }
        }

        #endregion Public Properties

        #region Event Handlers

        /// <summary>
        /// Checking the box clears the WIP, disbursement and cost boxes. Their shared handler then
        /// sees false and does nothing, so no loop arises. The anticipated-disbursement box is left
        /// as it is, and unchecking this box changes nothing.
        /// </summary>
        private void noBillableCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (noBillableCheckEdit.Checked)
            {
                minWIPCheckEdit.Checked = minDisbursementCheckEdit
                    .Checked = minCostCheckEdit.Checked = false;
            }
        }

        /// <summary>
        /// Shared by the WIP, disbursement and cost boxes. Example: checking the cost box unchecks
        /// noBillableCheckEdit, and that box's handler then returns without action because it is
        /// now unchecked.
        /// </summary>
        private void minCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as CheckEdit).Checked)
            {
                noBillableCheckEdit.Checked = false;
            }
        }
        #endregion
    }
}
