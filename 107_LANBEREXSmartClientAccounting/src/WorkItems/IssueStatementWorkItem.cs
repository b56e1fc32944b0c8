/*
 * Opens the issue statement window, a report view whose task views depend on the current user's
 * permissions. OnRunStarted checks the permissions and puts an empty statement dictionary keyed by
 * long into Items. It then reuses an existing report view or adds one, adds a task view for each
 * granted right and shows the view in the main workspace with a resized icon. Run(matter) stores
 * the context matter before running, so it is already in Items when OnRunStarted executes.
 * Disposing the view disposes the work item.
 */
using System;
using System.Linq;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;

namespace LANBEREX.SmartClient.Accounting.WorkItems {
	public class IssueStatementWorkItem : WorkItem {

		/// <summary>
		/// Keys under which Items holds this work item's shared objects.
		/// </summary>
		public const string SelectedClientsKey = "item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/SelectedClients";
		public const string ContextMatterKey = "item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextMatter";
		public const string ContextCriteriaKey = "item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextCriteria";
		public const string ClientStatementsKey = "item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ClientStatements";

		[ServiceDependency]
		public IMessageBoxService MessageBoxService {
			private get; set;
		}

		protected override void OnRunStarted() {
			InvoicingPermission invoicePermission = new InvoicingPermission();
			bool invoicePermissionGranted = invoicePermission.IsGranted();

			// Each AccountingGeneralPermission sets one flag, so each result reflects that single
			// right.
			bool canPrintCombinedLedgerReport = new AccountingGeneralPermission { CanPrintCombinedLedgerReport = true }.IsGranted(); 
			bool canPrintPreBillReport = new AccountingGeneralPermission { CanPrintPreBillReport = true }.IsGranted(); 
			// The posting permissions are built from their string names with false as the second
			// argument.
			bool canIssueDebtorAccountsNotice = new PostingPermission( "P:Accounting.TrustPosting", false ).IsGranted(); 
			bool canViewTrustLedger = new AccountingGeneralPermission { CanViewTrustLedger = true }.IsGranted(); 
			bool canPrintControlledMoneyLedger = new PostingPermission( "P:Accounting.InvestmentPosting", false ).IsGranted(); 

			// Holds statement data per long ID in Items under ClientStatementsKey.
			Items.Add( new Dictionary<long,StatementReportData>() , ClientStatementsKey );	// statement data tracking

			// Reuses a report view already registered in SmartParts, if there is one, before
			// adding a new one.
			IssueClientReportView view = SmartParts.FindByType<IssueClientReportView>().FirstOrDefault();
			if( view == null ) {
				view = SmartParts.AddNew<IssueClientReportView>(); 
			}
			view.Disposed += ( s, e ) => Dispose();
			// The print statement and debtor notice tasks both depend on invoicing permission
			// alone.
			if( invoicePermissionGranted ) {
				view.AddTaskView<PrintStatementView>(); 
			}
			if( invoicePermissionGranted ) {
				view.AddTaskView<DebtorNoticeView>(); 
			}
			// Either right on its own adds the trust ledger task; the non-short-circuit OR
			// evaluates both values, but the result is the same as with ||.
			if( canViewTrustLedger | canIssueDebtorAccountsNotice ) {
				view.AddTaskView<PrintTrustLedgerView>(); 
			}
			if( canPrintControlledMoneyLedger ) {
				view.AddTaskView<PrintControlledMoneyLedgerView>(); 
			}
			if( canPrintCombinedLedgerReport ) {
				view.AddTaskView<PrintCombinedLedgerView>(); 
			}
			if( canPrintPreBillReport ) {
				view.AddTaskView<PrintPreBillView>(); 
			}
			IWorkspace workspace = Workspaces[WorkspaceLocator.WorkspaceNames.MainWorkspace];
			// The 32-pixel statement image is resized to 16 by 16 before it is turned into the
			// window icon.
			Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap( IconResources.Statement_32, 16, 16 ).GetHicon());
			RibbonWindowSmartPartInfo spinfo = new RibbonWindowSmartPartInfo {
				Title = Resources.IssueStatement,
				Icon = icon,
			};
			workspace.Show( view, spinfo );
			icon.Dispose();

			base.OnRunStarted();  // Workitem loaded
		}
		
		public void Run( FormattedMatter matter ) {
			// The matter is stored before base.Run, so it is present in Items while the run
			// starts.
			ContextMatter = matter;
			base.Run();
		}

		public FormattedMatter ContextMatter {
			get {
				return (FormattedMatter)Items[ContextMatterKey];
			}
			set {
				// A non-null value replaces any object already under the key, because the old one
				// is removed before adding; null only removes the current entry.
				if( value != null ) {
					if( Items.Contains( ContextMatterKey ) ) {
						Items.Remove( Items[ContextMatterKey] );
					}
					Items.Add( value, ContextMatterKey );
				}
				else {
					if( Items[ContextMatterKey] != null ) {
						Items.Remove( Items[ContextMatterKey] );
					}
				}
			}
		}
	}
}
