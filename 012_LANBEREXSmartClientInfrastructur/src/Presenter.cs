using System;
using System.Collections.Generic;

using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    /// <summary>
    /// Base presenter that closes its view and takes itself out of its work item when disposed.
    /// </summary>
    public abstract class Presenter<TView> : IDisposable {

        protected static ILog Log = LogManager.GetLogger(typeof(Presenter<TView>));

        #region Fields

        private WorkItem workItem;
        private bool isClosingView = false;

        #endregion

        #region Properties

        /// <remarks>Can be a Form, DockingWindow, Dialog, etc</remarks>
        public TView View {
            get { return view;  }
            set {
                view = value;
                OnViewSet();
            }
        }
        private TView view;


        [ServiceDependency]
        public WorkItem WorkItem {
            get { return workItem;  }
            set { workItem = value; }
        }

        #endregion

        /// <summary>
        /// Runs at most once per presenter.
        /// </summary>
        protected void CloseView() {

            if(isClosingView) {
                return;
            }
            isClosingView = true;


            IWorkspaceLocatorService workspaceLocatorService = WorkItem.Services.Get<IWorkspaceLocatorService>();
            IWorkspace workspace = workspaceLocatorService.FindContainingWorkspace(WorkItem, this.View);

            if (workspace != null) {
                workspace.Close(this.View);
            }

            // Checked again after Close; the view is removed and disposed only when no workspace
            // still contains it.
            workspace = workspaceLocatorService.FindContainingWorkspace(WorkItem, this.View);
            if (workspace == null) {
                WorkItem.SmartParts.Remove(this.View);

                IDisposable d = this.View as IDisposable;
                if (d != null) {
                    d.Dispose();
                }
            }
        }


        /// <summary>
        /// This method is for the presenter to hook data sources and services onto the view. Set references etc.
        /// </summary>
        /// <remarks>It is possible to have a presenter without a view</remarks>
        public virtual void OnViewReady() {
        }
      

        protected virtual void OnViewSet() {
        }


        public virtual void OnCloseView() {
            CloseView();
        }


        #region IDisposal proper implementation

        // The bulk of the clean-up code is implemented in Dispose(bool).
        ~Presenter() {
            this.Dispose(false);
        }


        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        private bool disposed;

        /// <summary>
        /// Work item cleanup is skipped on finalization, as other managed objects may already be
        /// gone.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposed) {
                return;
            }
            disposed = true;

            // The object itself is being destroyed.
            if (disposing) {

                // Clean up WorkItem-owned managed resources.
                if (workItem != null) {

                    // Clean up when work item is cleaned up, by the view is dead this should be done eagerly ASAP.
                    if (View != null) {
                        OnCloseView();

                        // The smart part positively does not have a reference anymore.
                        workItem.Items.Remove(View);
                    }

                    // Do this last now I think about it!
                    workItem.Items.Remove(this);
                }
            }
        }
    }
}
