/*
 * Base class for controllers that run inside a CompositeUI WorkItem. The WorkItem is injected as a
 * service dependency, and the helpers create views as smart parts of that WorkItem and show them
 * in a named workspace. Run is an empty hook for subclasses.
 */
using System;
using Microsoft.Practices.CompositeUI;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public abstract class WorkItemController : IWorkItemController
    {
        private WorkItem _workItem;

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        /// <summary>
        /// Gets the action catalog this workitem has been configured to use.
        /// </summary>
        public IActionCatalogService ActionCatalogService
        {
            get
            {
                // Looked up from the WorkItem's services on every access, so WorkItem must already
                // be set.
                return _workItem.Services.Get<IActionCatalogService>();
            }
        }

        public virtual void Run()
        {
        }

        protected virtual TView ShowViewInWorkspace<TView>(string workspaceName)
        {
            // Always adds a new smart part, so each call shows another instance.
            TView view =  this.WorkItem.SmartParts.AddNew<TView>();

            this.WorkItem.Workspaces[workspaceName].Show(view);

            return view;
        }

        protected virtual TView ShowViewInWorkspace<TView>(string viewId, 
            string workspaceName)
        {
            TView view = default(TView);

            // Reuses the view registered under viewId, so repeated calls with the same id show one
            // instance.
            if (this.WorkItem.SmartParts.Contains(viewId))
            {
                view = this.WorkItem.SmartParts.Get<TView>(viewId);
            }
            else
            {
                view = this.WorkItem.SmartParts.AddNew<TView>(viewId);
            }

            this.WorkItem.Workspaces[workspaceName].Show(view);

            return view;
        }
    }
}
