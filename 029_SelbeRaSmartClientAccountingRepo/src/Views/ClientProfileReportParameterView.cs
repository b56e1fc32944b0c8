/*
 * Collects the parameters for a client profile report: an optional division, picked from a lookup,
 * and a client, picked through a selector attached to the button editor. On load, the division
 * list is fetched and the selector is registered with the work item, and a committed selection is
 * stored in selectedClient. GetCriteria casts the division value and reads the client without
 * checks, so ValidateChildren should return true before it is called.
 */
using System;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
	public partial class ClientProfileReportParameterView : ReportParameterView
	{
		private MattersReportCriteria criteria;
		private FormattedClient selectedClient;

		public ClientProfileReportParameterView()
		{
			InitializeComponent();
            // Binds each check box's Checked to its editor's Enabled, updating on property change,
            // so ticking a box enables its editor; the CheckedChanged handlers set the same
            // property.
            this.clientCheckEdit.DataBindings.Add("Checked", this.clientButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.divisionCheckEdit.DataBindings.Add("Checked", this.divisionLookUpEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Prepends one null Division, the default element of a one-element array, so the list
            // starts with an empty entry.
            var divisionList = (new LANBEREX.Infrastructure.Domain.Division[1]).Concat(divisions).ToList();
            this.divisionsBindingSource.DataSource = divisionList;
            // A null EditValue makes the lookup show its NullText.
            this.divisionLookUpEdit.EditValue = null;
            var clientSelector = new ClientSelector(this.clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);
            // Only a committed selection sets selectedClient; until then it stays null and
            // ValidateChildren fails.
            clientSelector.ItemSelectionCommitted += this.selector_ItemSelectionCommitted;
        }

        private void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            this.selectedClient = e.SelectedItem as FormattedClient;
        }

        public LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ClientProfileReportCriteria GetCriteria()
        {
            // With the box unticked, DivisionID is 0. With it ticked, the cast throws if EditValue
            // is null, which ValidateChildren rules out.
            var divisionId = this.divisionCheckEdit.Checked ? (long)this.divisionLookUpEdit.EditValue : 0;
            // ClientID is read whatever the client box state, and a null selectedClient would
            // throw here.
            return new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ClientProfileReportCriteria
            {
                DivisionID = divisionId,
                ClientID = this.selectedClient.ClientID
            };
        }

        public override bool ValidateChildren()
        {
            // A client is required even when the client box is unticked.
            if (this.selectedClient == null)
            {
                return false;
            }
            // With its box ticked, this rejects both the empty first entry (null) and any value
            // that is not a boxed long, which keeps the cast in GetCriteria valid.
            if (this.divisionCheckEdit.Checked && !(this.divisionLookUpEdit.EditValue is long))
            {
                return false;
            }
            return true;
        }

        private void divisionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.divisionLookUpEdit.Enabled = this.divisionCheckEdit.Checked;
        }

        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.clientButtonEdit.Enabled = this.clientCheckEdit.Checked;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
    }
}
