/*
 * Shows the matter list in the main workspace in edit mode. The work item disposes itself when the
 * view is disposed, and brings the view forward when the work item is activated.
 */
using System;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore.Views;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Resources;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using System.Drawing;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    /// <summary>
    /// A work item used to orchestrate the management of Matters in the system.
    /// </summary>
    public class MatterListWorkItem : WorkItem
    {
        /// <summary>
        /// A new GUID for each instance, so every list work item registers its view under a
        /// distinct smart part ID.
        /// </summary>
        public readonly string ManageMattersListViewID = Guid.NewGuid().ToString();

        private IWorkspace layoutWorkspace;
        private MatterListView view;

        protected override void OnRunStarted()
        {
            try
            {
                layoutWorkspace = Workspaces.Get("MainWorkspace");

                view = SmartParts.AddNew<MatterListView>(ManageMattersListViewID);
                view.Dock = DockStyle.Fill;
                // Edit mode is set before the view is shown.
                view.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.Edit;
                view.Disposed += delegate
                {
                    // Closing the view disposes the work item, so the two share a lifetime.
                    Dispose();
                };

                Icon viewIcon = Icon.FromHandle(IconResources.Matters_16.GetHicon());

                WindowSmartPartInfo viewSPInfo = new WindowSmartPartInfo
                {
                    Icon = viewIcon,
                    Title = LANBEREX.SmartClient.BusinessCore.Properties.Resources.MatterList_Manage_Title
                };

                layoutWorkspace.Show(view, viewSPInfo);

                // Disposed once Show has taken the window info holding it.
                viewIcon.Dispose();

                base.OnRunStarted();
            }
            catch
            {
                // Disposes any partial setup, then rethrows so the caller sees the failure.
                Dispose();
                throw;
            }
        }

        protected override void OnActivated()
        {
            base.OnActivated();

            // Prevents activation from failing when OnRunStarted did not create the view.
            if (view != null)
            {
                layoutWorkspace.Activate(view);
            }
        }
    }
}
