/*
 * Supplies the supplier-specific parts of an entity edit work item: the edit view, a window info
 * whose title follows the supplier being edited, and create and edit entry points that forward to
 * the view. When the supplier-changed topic arrives, the supplier is cached and the title is
 * rewritten and reapplied. Each smart part added afterwards re-fires that topic within this work
 * item with the cached supplier.
 */
using System;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.UIElements;

using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure;

namespace LANBEREX.SmartClient.Accounting.WorkItems {
	public class SupplierEditWorkItem : EntityEditWorkItem {
		
		FormattedSupplier formattedSupplier;
		RibbonWindowSmartPartInfo smartPartInfo;
		
		protected override IEntityEditView CreateEntityEditView() {
			return SmartParts.AddNew<SupplierEditView>();
		}

		/// <summary>
		/// The info is created once and reused, so later calls return the same object whose title
		/// the supplier handler rewrites. A new icon is built on every call, but only the one from
		/// the first call is attached.
		/// </summary>
		protected override SmartPartInfo GetSmartPartInfo() {
			Icon icon = Icon.FromHandle( IconResources.Suppliers_16.GetHicon() );
			if( smartPartInfo == null ) {
				smartPartInfo = new RibbonWindowSmartPartInfo { Title = "Supplier [Loading...]", Icon = icon };
			}
			return smartPartInfo;
		}
		protected override void OnSmartPartAdded( object smartPart ) {
			base.OnSmartPartAdded( smartPart );
			// Before any supplier-changed event nothing is cached, so nothing is published.
			if( formattedSupplier == null ) {
				return;
			}
			EventTopics["Accounting.SupplierEditSupplierChanged"].Fire( this, new EventArgs<FormattedSupplier>( formattedSupplier ), this, PublicationScope.WorkItem ); // publish Supplier to all registered subscribers
		}
		public void CreateSupplier() {
			( (SupplierEditView)( base.EntityEditView ) ).CreateSupplier();
		}
		public void EditSupplier( long supplierId ) {
			( (SupplierEditView)( base.EntityEditView ) ).EditSupplier( supplierId );
		}

		/// <summary>
		/// Hides the base property with one that returns the view cast to SupplierEditView.
		/// </summary>
		protected SupplierEditView EntityEditView {
			get { return (SupplierEditView)base.EntityEditView; }
		}

		[EventSubscription( "Accounting.SupplierEditSupplierChanged", ThreadOption.UserInterface )]
		public void OnSupplierEditSupplierChanged( object sender, EventArgs<FormattedSupplier> e ) {
			formattedSupplier = e.Data;
			// An EntityID of 0 gives the title "Supplier [New]"; otherwise the entity's full name
			// is shown. smartPartInfo is used here, so GetSmartPartInfo must have run before this
			// event.
			if( formattedSupplier.EntityID != 0 ) {
				smartPartInfo.Title = "Supplier [" + formattedSupplier.Entity.FullName + "]";
			} else {
				smartPartInfo.Title = "Supplier [New]";
			}
			Workspaces[WorkspaceLocator.WorkspaceNames.MainWorkspace].ApplySmartPartInfo(EntityEditView, smartPartInfo);
		}
	}
}
