/*
 * Adds an employee billing tab to a workspace passed in at construction and shows or hides it as
 * the edited employee changes. OnRunStarted creates the tab info and the billing view and shows
 * them. The employee-changed handler then toggles PageVisible on that same info and reapplies it,
 * so it relies on OnRunStarted having run first.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Accounting.Views;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.WorkItems {
	public class EmployeeEditWorkItem : WorkItem {

		private XtraTabSmartPartInfo employeeBillingSpinfo;
		private IEmployeeBillingView billingPageView;
		private IWorkspace workspace;
		
		public EmployeeEditWorkItem( IWorkspace workspace ) {
			this.workspace = workspace;
			
		}
		protected override void OnRunStarted()
        {
            employeeBillingSpinfo = new XtraTabSmartPartInfo() {
				Title = "Accounts",
				Image = IconResources.AccountSummary_16,
				ActivateTab = false
            };
            billingPageView = SmartParts.AddNew<EmployeeBillingView>();

                workspace.Show(billingPageView, employeeBillingSpinfo);
			base.OnRunStarted();
		}

		[EventSubscription( "BusinessCore.EmployeeEditEmployeeChanged" )]
		public void OnEmployeeEditEmployeeSelected( object sender, EventArgs<FormattedEmployee> e ) {
			// An EmployeeID of 0 hides the billing tab, and any other ID shows it.
			employeeBillingSpinfo.PageVisible = e.Data.EmployeeID != 0;
			workspace.ApplySmartPartInfo( billingPageView, employeeBillingSpinfo );
		}
	

	}
}
