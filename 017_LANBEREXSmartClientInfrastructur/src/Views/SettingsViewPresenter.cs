/*
 * Publishes a global settings-opened event when the view is ready and shows the items gathered in
 * its arguments, and can also push a given item list straight to the view.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    public class SettingsViewPresenter : SmartClientPresenter<ISettingsView>
    {
        private IList<SettingsViewItem> settingsViewItems;
        public override void OnViewReady()
        {
            base.OnViewReady();
            SettingsViewOpenedEventArgs e = new SettingsViewOpenedEventArgs(base.WorkItem);
            base.WorkItem.EventTopics["E:Infrastructure.Interface.SettingsViewOpened"].Fire(this, e, base.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            // This runs only after Fire returns, so items that handlers added to e are shown.
            base.View.UpdateView(e.SettingsViewItems);
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }


        /// <summary>
        /// Stores the list and refreshes the view without raising the event.
        /// </summary>
        public void LoadSettingsViewItems(IList<SettingsViewItem> settingsViewItems)
        {
            this.settingsViewItems = settingsViewItems;
            base.View.UpdateView(settingsViewItems);
        }
    }
}
