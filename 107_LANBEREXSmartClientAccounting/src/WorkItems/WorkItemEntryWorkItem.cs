/*
 * Shows the work item entry view as a window in the main workspace and ties the work item's life
 * to it, so disposing the view removes it and disposes the work item. Activating the work item
 * shows the view again, and View exposes the view's list view.
 */
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;

using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;

namespace LANBEREX.SmartClient.Accounting.WorkItems {
	class WorkItemEntryWorkItem : WorkItem {

		WorkItemEntryView view;

		protected override void OnRunStarted() {
			IWorkspace workspace = Workspaces[WorkspaceLocator.WorkspaceNames.MainWorkspace];
			view = SmartParts.AddNew<WorkItemEntryView>(); 
			view.Disposed += ( s, e ) => {
				SmartParts.Remove( view );
				Dispose();	// Tidy up
			};
			Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.WorkItemEntry_32, 16, 16).GetHicon());
			RibbonWindowSmartPartInfo spinfo = new RibbonWindowSmartPartInfo {
				Title = Properties.Resources.WorkItemEntryListViewTitle,
				Icon = icon
			};
			workspace.Show( view, spinfo );
			icon.Dispose();
			base.OnRunStarted(); // Workitem loaded
		}
		protected override void OnActivated() {
			base.OnActivated();
			// view stays null until OnRunStarted, so an activation before the run shows nothing.
			if( view != null ) {
				Workspaces[WorkspaceLocator.WorkspaceNames.MainWorkspace].Show( view );
			}
		}

		public IWorkItemEntryListView View {
			// Throws if read before OnRunStarted, because view is still null then.
			get { return view.ListView; }
		}

	}
}
