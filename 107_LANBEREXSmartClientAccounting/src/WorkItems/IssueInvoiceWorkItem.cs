/*
 * Runs an invoice issuing window whose starting context depends on the constructor used: no
 * context, a matter, a list of invoices, or both. OnRunStarted puts two shared collections into
 * State under public keys, creates the issue view, hands it the context and shows it in the main
 * workspace. The window gets a composite or regular invoice title and icon. Other code reads the
 * context and collections through the read-only properties. When the view's control is disposed,
 * the view is removed and the work item disposes itself.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.WorkItems {
	public class IssueInvoiceWorkItem : WorkItem {
		/// <summary>
		/// With no context the work item defaults to batch issuing.
		/// </summary>
		public IssueInvoiceWorkItem() {
			this.action = InvoiceAction.BatchIssue;
		}
		public IssueInvoiceWorkItem( FormattedMatter matter, InvoiceAction action ) {
			// A null matter discards the requested action and falls back to batch issuing, leaving
			// matter null.
			if( matter == null ) {
					this.action = InvoiceAction.BatchIssue;
					return;
			}

			this.action = action;
			this.matter = matter;
		}
		/// <summary>
		/// parentInvoiceId is only stored for SplitParentInvoiceId, and inPlaceEdit reaches the
		/// view only through the invoice-only branch of OnRunStarted.
		/// </summary>
		public IssueInvoiceWorkItem( IList<FormattedInvoice> invoices, InvoiceAction action, bool reload = false, long? parentInvoiceId = default( long? ), bool inPlaceEdit = false ) {
			this.invoices = invoices;
			this.action = action;
			this.reload = reload;
			_splitParentInvoiceId = parentInvoiceId;
			_inPlaceEdit = inPlaceEdit;
		}
		public IssueInvoiceWorkItem( FormattedMatter matter, IList<FormattedInvoice> invoices, InvoiceAction action, bool reload = false ) {
			this.matter = matter;
			this.invoices = invoices;
			this.action = action;
			this.reload = reload;
		}
		
		protected override void OnRunStarted() {
			// SelectedMatters and TargetInvoices cast these State entries back to lists, so the
			// stored types have to keep implementing those list interfaces.
			State[SelectedMattersKey] = new LANBEREX.Infrastructure.Interface.ItemTrackingList<UIMatterAccountSummary>(); // Collection of matters selected as available to invoice
			State[InvoicedMattersKey] = new BindingList<MatterInvoiceAggregate>();	// Collection of matters issued to invoice
			
			IIssueInvoiceView view = SmartParts.AddNew<IssueInvoiceView>( );
			// Branch order decides the context. Invoices plus CompositeIssue take the combined
			// overload, otherwise a matter wins over invoices, and with neither the view gets no
			// context call. Example: a matter and invoices with a non-composite action pass only
			// the matter.
			if( ( invoices != null ) && ( action == InvoiceAction.CompositeIssue ) ) {
				view.SetContextMode( matter, invoices, action );
			}
			else  if( matter != null ) {
				// A true result ends the run here, before the window is shown, before
				// base.OnRunStarted and before the dispose handler is attached.
				if( view.SetContextMode( matter, action ) ) {
					return;						
				}
			}
			else if( invoices != null ) {
				view.SetContextMode( invoices, action, reload, _inPlaceEdit );
			}
			
			IWorkspace workspace = Workspaces[WorkspaceLocator.WorkspaceNames.MainWorkspace];
            Icon icon;
            if (action == InvoiceAction.CompositeIssue)
            {
                icon = Icon.FromHandle(IconResources.ConsolidateInvoice_16.GetHicon());
            }
            else
            {
                icon = Icon.FromHandle(IconResources.Invoice_16.GetHicon());
            }
            
			WindowSmartPartInfo spinfo = new WindowSmartPartInfo() {
                Title = (action == InvoiceAction.CompositeIssue) ? Properties.Resources.IssueCompositeInvoice
                                                            : Properties.Resources.IssueInvoice,
				Icon = icon
			};
			workspace.Show( view, spinfo );
			icon.Dispose();

			( (Control)view ).Disposed += ( s, e ) => {
				// Closing the window disposes the view's control; removing the view and disposing
				// this work item ends the work item together with its window.
				SmartParts.Remove( view );
				Dispose();	// Tidy up
			};
			
			base.OnRunStarted();
		}
		#region Public Properties
		
		public FormattedMatter ContextMatter {
			get {
				return matter;
			}
		}
		public InvoiceAction Action {
			get {
				return action;
			}
		}
		public long? SplitParentInvoiceId {
			get {
				return _splitParentInvoiceId;
			}
		}
		public IList<UIMatterAccountSummary> SelectedMatters {
			get {
				return (IList<UIMatterAccountSummary>)State[SelectedMattersKey];
			}
		}
		public IList<MatterInvoiceAggregate> TargetInvoices {
			get {
				return (IList<MatterInvoiceAggregate>)State[InvoicedMattersKey];
			}
		}
		#endregion
		
		#region Private Fields
		
		private FormattedMatter matter;
		private IList<FormattedInvoice> invoices;

		private InvoiceAction action;
		private bool reload;
		private long? _splitParentInvoiceId;

		private bool _inPlaceEdit;

		/// <summary>
		/// The keys are public so other code can reach the same State entries.
		/// </summary>
		public const string SelectedMattersKey = "IssueInvoiceWorkItem.SelectedMatters";
		public const string InvoicedMattersKey = "IssueInvoiceWorkItem.InvoicedMatters";
		#endregion

	}
}
