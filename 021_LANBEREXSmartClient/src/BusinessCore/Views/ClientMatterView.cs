/*
 * Matter list shown as a ribbon tab, limited to one client's matters. It records the current
 * client from the ClientChanged event and lists that client's matters only the first time the tab
 * is activated.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Interface.EventArgs;
using EventArgs=System.EventArgs;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class ClientMatterView : MatterListView, IClientMatterView, IRibbonTabPageView
    {

        private FormattedClient client;
        /// <summary>
        /// Once set, later activations do not reload the list, even if ClientChanged has since
        /// delivered a different client.
        /// </summary>
        private bool hasBeenLoaded;

        public ClientMatterView()
        {
            InitializeComponent();
            // Puts the inherited matter list into its per-client mode.
            ListViewMode = ListViewModes.ClientsMatters;
        }

        /// <summary>
        /// Only stores the client; listing waits for the tab to be activated.
        /// </summary>
        [EventSubscription("BusinessCore.ClientEditClientChanged")]
        public void LoadClient(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedClient> e)
        {
            client = e.Data;
        }

        public override void OnPageActivate()
        {
            if (!this.hasBeenLoaded)
            {
                this.LoadData();
                this.hasBeenLoaded = true;
            }
            base.OnPageActivate();
        }
        private void LoadData()
        {
            // ClientID 0 is a client not yet saved, which has no matters to list.
            if (client.ClientID == 0)
            {
                return;
            }
            this.ListByClient(client.ClientID);
        }
    }
}
