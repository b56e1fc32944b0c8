/*
 * Adds accounting tabs to a workspace supplied by the caller and keeps their visibility in step
 * with the client being edited. At run start it registers a financial summary placeholder view
 * and, only when invoicing permission is granted, an invoice list placeholder. Each one is shown
 * with a tab info that is also stored in editSmartPartInfos. When the client-changed topic
 * arrives, the handler caches the client and hides every stored tab for a client whose ID is zero.
 * Any smart part added later re-fires that topic to descendants with the cached client.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.SmartClient.Accounting.WorkItems {
	public class ClientAccountingWorkItem : WorkItem {

		private IWorkspace workspace;
		private FormattedClient formattedClient;
		/// <summary>
		/// Maps each shown smart part to the tab info it was shown with, so later visibility
		/// changes are applied to the same part with the same info object; it is filled only in
		/// OnRunStarted.
		/// </summary>
		private IDictionary<object, XtraTabSmartPartInfo> editSmartPartInfos;

		public ClientAccountingWorkItem( IWorkspace workspace ) {
			this.workspace = workspace;
			this.editSmartPartInfos = new Dictionary<object, XtraTabSmartPartInfo>();
		}

		/// <summary>
		/// The handler is attached after base initialisation, so smart parts added from then on,
		/// including the placeholders in OnRunStarted, raise SmartParts_Added.
		/// </summary>
		protected override void OnInitialized() {
			base.OnInitialized();
			// Handle SmartPart added event and modify the spInfo for this workspace accordingly
			SmartParts.Added += new EventHandler<DataEventArgs<object>>( SmartParts_Added );
		}
		protected override void OnRunStarted() {
			InvoicingPermission invoicingPermission = new InvoicingPermission();

			// Add the view to the work item, which causes it to be added to the workspace also
			DemandAddPlaceholderControl control1;
			SmartParts.Add( control1 = new DemandAddPlaceholderControl( typeof( ClientAccountingView ) ), "ClientAccountingView" );	// add ClientAccountingView
			// Only this first placeholder is activated here; the invoice list placeholder below is
			// shown without a call to Activate.
			control1.ActiveControl = control1.Activate();
			// Now show the SmartPart in the workspace with SmartPartInfo passed in
			workspace.Show( control1, editSmartPartInfos[control1] = new XtraTabSmartPartInfo(){ Title = Properties.Resources.FinancialSummary, ActivateTab = false, Image = IconResources.Invoice_16 } );
			
			// Without invoicing permission editSmartPartInfos holds a single entry, and client
			// changes toggle only the summary tab.
			if( invoicingPermission.IsGranted() ) {
				DemandAddPlaceholderControl control2;
				SmartParts.Add( control2 = new DemandAddPlaceholderControl( typeof( InvoiceListView ) ) );	// add InvoiceListView
				workspace.Show( control2, editSmartPartInfos[control2] = new XtraTabSmartPartInfo(){ Title = Properties.Resources.AccountingMatter_InvoiceList_Title, ActivateTab = false, Image = IconResources.Invoice_16 } );
			}

			base.OnRunStarted();
		}
		
		private void SmartParts_Added( object sender, DataEventArgs<object> e ) {
			// we configure the newly added smart part ...
			if( formattedClient == null ) {
				// Until the first client-changed event the cached client is null, so adding a part
				// publishes nothing.
				return;
			}
			// Republishes the cached client with Descendants scope, so a part added after the
			// client was chosen is still told which client is current.
			EventTopics["BusinessCore.ClientEditClientChanged"].Fire( this, new EventArgs<FormattedClient>( formattedClient ), this, PublicationScope.Descendants ); // publish Client to all registered subscribers
		}

		[EventSubscription( "BusinessCore.ClientEditClientChanged" )]
		public void OnClientEditClientChanged( object sender, EventArgs<FormattedClient> e ) {
			// Caches the client for SmartParts_Added to republish. Example: ClientID 0 sets
			// PageVisible false on every stored tab and ClientID 42 sets it true, and
			// ApplySmartPartInfo pushes the flag to the workspace for each part.
			this.formattedClient = e.Data;
			foreach( var kv in editSmartPartInfos ) {
				kv.Value.PageVisible = e.Data.ClientID != 0;
				workspace.ApplySmartPartInfo( kv.Key, kv.Value );
			}
		}
		/// <summary>
		/// Subscribed to the commit topic, but the handler body is empty.
		/// </summary>
		[EventSubscription( "BusinessCore.ClientEditClientCommitted" )]
		public void OnClientEditClientCommitted( object sender, EventArgs<FormattedClient> e ) {}

		/// <summary>
		/// Filled in by the framework through the ServiceDependency attribute.
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { 
			get; set; 
		}

	}
}
