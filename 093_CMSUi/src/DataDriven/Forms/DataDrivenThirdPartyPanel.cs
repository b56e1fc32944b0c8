/*
 * Shows a third-party list for a case inside a data-driven panel. The list view fills the
 * designer's fill panel, and its Dirty event is raised again as the panel's DirtyEvent. The key
 * and the third-party list come straight from the list view.
 */
using System;

using CMS.Business.DataDriven.Case;
using CMS.Ui.DataDriven.Forms.ThirdParty;

namespace CMS.Ui.DataDriven.Forms
{
    public partial class DataDrivenThirdPartyPanel : DataDrivenPanel
    {
        /// <summary>
        /// Created in CustomInitializeComponent; null until the constructor runs it.
        /// </summary>
        DataDrivenThirdPartyListView thirdPartyListView = null;

        /// <summary>
        /// InitializeComponent must run first because it creates fillPanel, which the list view is
        /// added to. The third party is then assigned to the list view again, and Description comes
        /// from its model, so a null third party throws.
        /// </summary>
        public DataDrivenThirdPartyPanel(IDataDrivenThirdParty thirdParty, bool displayOnly)
        {
            InitializeComponent();

            CustomInitializeComponent(thirdParty);

            this.DisplayOnly = displayOnly;
            thirdPartyListView.ThirdParty = thirdParty;
            thirdPartyListView.DisplayOnly = displayOnly;
            Description = thirdParty.Model.Description;
        }

        private void CustomInitializeComponent(IDataDrivenThirdParty thirdParty)
        {
            thirdPartyListView = new DataDrivenThirdPartyListView(thirdParty);
            thirdPartyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            fillPanel.Controls.Add(thirdPartyListView);
            thirdPartyListView.Dirty += new EventHandler(DirtyEventHandler);
        }

        #region DataDrivenPanel Implementation

        /// <summary>
        /// Raised whenever the hosted list view signals Dirty.
        /// </summary>
        public override event System.EventHandler DirtyEvent;

        #endregion

        /// <summary>
        /// Passes on the list view's original sender and arguments; does nothing if no one
        /// subscribes.
        /// </summary>
        private void DirtyEventHandler(object sender, EventArgs e)
        {
            if (DirtyEvent != null)
            {
                DirtyEvent(sender, e);
            }
        }

        /// <summary>
        /// Returns the list view's key.
        /// </summary>
        public string ThirdPartyKey
        {
            get
            {
                return thirdPartyListView.Key;
            }
        }

        public System.Collections.ArrayList ThirdParties
        {
            get
            {
                return thirdPartyListView.ThirdParties;
            }
            set
            {
                thirdPartyListView.ThirdParties = value;
            }
        }
    }
}
