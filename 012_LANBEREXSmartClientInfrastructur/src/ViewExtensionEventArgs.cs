/*
 * Event arguments pairing a work item with a workspace; both are passed to the constructor and are
 * read-only afterwards.
 */
using System;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class ViewExtensionEventArgs : EventArgs {

        public ViewExtensionEventArgs(WorkItem workItem, IWorkspace workspace) {
            WorkItem = workItem;
            Workspace = workspace;
        }

        #region Properties

        public WorkItem WorkItem { get; private set; }

        public IWorkspace Workspace { get; private set; }
        
        #endregion
    }
}
