/*
 * Event arguments exposing the work item and a list to which handlers add settings view items.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class SettingsViewOpenedEventArgs : EventArgs {

        private IList<SettingsViewItem> settingsViewItems;

        public SettingsViewOpenedEventArgs(WorkItem workItem){
            this.WorkItem = workItem;
            List<SettingsViewItem> list = new List<SettingsViewItem>();
            // Wraps a new list in a SynchronizedCollection that locks on the list's own SyncRoot,
            // so each access is serialized when handlers on different threads add items.
            settingsViewItems = new System.Collections.Generic.SynchronizedCollection<SettingsViewItem>(((System.Collections.ICollection)list).SyncRoot, list);
        }

        #region Properties

        public IList<SettingsViewItem> SettingsViewItems {
            get { return settingsViewItems; }
        }

        public WorkItem WorkItem { get; private set; }

        #endregion
    }
}
