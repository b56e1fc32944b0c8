namespace CMS.Ui.DataDriven.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.Util;
    using CMS.Ui.Client.Util;

    /// <summary>
    /// Data driven panel for the clients associated with a client.
    /// </summary>
    public class DataDrivenAssociatedClientPanel : DataDrivenPanel
    {
        private Panel fillPanel;
        #region Attributes

        private AssociatedClientSelectionControl assClientControl = null;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor and Destructor

        public DataDrivenAssociatedClientPanel()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            this.CustomInitializeComponent();
        }
        #endregion // Constructor and Destructor

        #region Custom Initialization
        private void CustomInitializeComponent()
        {
            this.assClientControl = new AssociatedClientSelectionControl();
            this.assClientControl.Dirty +=new EventHandler(DirtyEventHandler);
            this.assClientControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Controls.Add(this.assClientControl);
            this.assClientControl.InitializeData();
        }
        #endregion // Initialization

        #region Delegates and Events
        /// <summary>
        /// Overrides the base event, so handlers on this panel get this event and never the base
        /// one.
        /// </summary>
        public override event System.EventHandler DirtyEvent;
        #endregion // Delegates and Events

        #region Public Implementation
        public override bool DisplayOnly
        {
            get { return this.displayOnly;}
            set 
            {
                this.assClientControl.DisplayOnly = value;
                this.displayOnly = value;
            }
        }

        /// <summary>
		/// Saves associated client information.
        /// </summary>
        /// <param name="ddInfo">The data driven object holding that information.</param>
        public override void Save(CMS.Business.DataDriven.IDataDrivenInfo ddInfo)
        {
            // The base Save runs before the associations are written.
            base.Save(ddInfo);

            CMS.Business.Client.IClientInfo client = ddInfo as CMS.Business.Client.IClientInfo;
            if (client == null)
            {
                return;
            }

            List<IDDInfoDescriptor> associatedClients = new List<IDDInfoDescriptor>();
            foreach (IClientInfoDescriptor assClient in this.assClientControl.AssociatedClients)
            {
                // If it is null or the current client is always skip it
                if (assClient == null || assClient.ID == ddInfo.ID) continue;
                associatedClients.Add(assClient);
            }
            // Replaces the "toClient" associations with the filtered list.
            client.SetAssocations("toClient", associatedClients);
        }

        /// <summary>
		/// Loads associated client information.
        /// </summary>
        /// <param name="ddInfo">The data driven object holding that information.</param>
        /// <param name="attributes">Attributes passed on to the base panel.</param>
        public override void Load(CMS.Business.DataDriven.IDataDrivenInfo ddInfo, Hashtable attributes)
        {
            base.Load(ddInfo, attributes);

			CMS.Business.Client.IClientInfo client = ddInfo as CMS.Business.Client.IClientInfo;
            if (client == null)
            {
                return;
            }

            List<IDDInfoDescriptor> associatedClients = client.GetAssocations("toClient");
            List<IClientInfoDescriptor> assInfos = new List<IClientInfoDescriptor>();
            foreach (IDDInfoDescriptor associatedClient in associatedClients)
            {
                // If it is null or the current client is always skip it
                if (associatedClient == null || associatedClient.ID == ddInfo.ID) continue;
                // A descriptor that is not an IClientInfoDescriptor becomes a null entry here.
                assInfos.Add(associatedClient as IClientInfoDescriptor);
            }

            this.assClientControl.AssociatedClients = assInfos;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handlers for when the server control's values have changed.  This
        /// should be set if the control panel wants to report back about changes.
        /// </summary>
        /// <param name="sender">The control</param>
        /// <param name="e">Event Args</param>
        private void DirtyEventHandler(object sender, System.EventArgs e)
        {
            // Changes are forwarded with the inner control as the sender.
            if (this.DirtyEvent != null)
            {
                this.DirtyEvent.Invoke(sender, e);
            }
        }
        #endregion // Event Handlers

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fillPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(405, 310);
            this.fillPanel.TabIndex = 1;
            // 
            // DataDrivenAssociatedClientPanel
            // 
            this.Controls.Add(this.fillPanel);
            this.Name = "DataDrivenAssociatedClientPanel";
            this.Size = new System.Drawing.Size(405, 310);
            this.ResumeLayout(false);
        }
    	#endregion
    }
}
