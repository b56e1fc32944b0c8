using System.Collections.Generic;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using IconResources = LANBEREX.Infrastructure.Resources.IconResources;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    /// <summary>
    /// A Work Item that manages showing the Manage Clients List View.
    /// </summary>
    public class ClientListWorkItem : WorkItem
    {
        private IWorkspace layoutWorkspace;
        private ClientListView view;

        /// <summary>
        /// Both permissions default to granted; callers that need to restrict them must set them
        /// before the work item runs, because they are copied into the view only once.
        /// </summary>
        public ClientListWorkItem() : base()
        {
            this.AllowCreate = true;
            this.AllowDelete = true;
        }

        /// <summary>
        /// Gets or sets the boolean that determines whether the current operator 
        /// has the authority to create Clients.
        /// </summary>
        public bool AllowCreate { get; set; }

        /// <summary>
        /// Gets or sets the boolean that determines whether the current operator 
        /// has the authority to delete Clients.
        /// </summary>
        public bool AllowDelete { get; set; }

        protected override void OnRunStarted()
        {
            try
            {
                layoutWorkspace = Workspaces.Get("MainWorkspace");

                view = SmartParts.AddNew<ClientListView>();
                view.AllowCreate = this.AllowCreate;
                view.AllowDelete = this.AllowDelete;
                // Closing the view tears down the whole work item, so a closed window leaves no
                // live work item behind.
                view.Disposed += delegate
                {
                    Dispose();
                };

                // The icon is created from a fresh GDI handle and disposed after Show, which
                // assumes the workspace has taken what it needs by then.
                Icon viewIcon = Icon.FromHandle(IconResources.Clients_16.GetHicon());

                RibbonWindowSmartPartInfo viewSPInfo = new RibbonWindowSmartPartInfo
                {
                    Width = view.Width,
                    Height = view.Height,
                    Title = Resources.ClientList_Manage_Title,
                    
                    Icon = viewIcon
                };

                layoutWorkspace.Show(view, viewSPInfo);

                base.OnRunStarted();

                viewIcon.Dispose();
            }
            catch
            {
                // A failed start disposes the work item and rethrows, so the caller sees the error
                // and no half-built window remains.
                Dispose();
                throw;
            }
        }

        protected override void OnActivated()
        {
            base.OnActivated();

            // Activating the work item brings its existing window forward instead of opening
            // another.
            layoutWorkspace.Activate(view);
        }
    }
}
