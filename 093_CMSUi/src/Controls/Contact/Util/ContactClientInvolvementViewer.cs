/*
 * A fixed-size dialog listing the clients a contact is involved with, sorted by client name, each
 * row showing the client reference and name. Assigning Involvement sorts the supplied list in
 * place with ContactClientInvolvementComparer and rebuilds the rows; ContactName sets the window
 * title. Double-clicking a row opens that client. With no client UI plugin loaded it goes through
 * ClientUiView; otherwise it opens the plugin's client form inside the desktop MDI parent and
 * updates the status bar around it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;

using CMS.Ui.Forms;
using CMS.Business.Localisation;
using CMS.Ui.Util;
using CMS.Ui.Client.View;
using CMS.Ui.Plugin;
using CMS.Ui.Desktop;

using CMS.Util;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Status;

namespace CMS.Ui.Controls.Contact.Util
{
    //Contact Client Involvement Viewer
    public class ContactClientInvolvementViewer : System.Windows.Forms.Form
    {
        public String ContactName
        {
            set
            {
                this.Text = DomainManager.Instance.Domain + " - Contact - " + value + " Client Involvement";
            }
        }

        /// <summary>
        /// Write-only: each assignment clears the old rows first and adds one row per client.
        /// </summary>
        public ArrayList Involvement
        {
            set
            {
                involvementListView.Items.Clear();
                // This sorts the caller's own ArrayList, so the caller sees the new order too. For
                // example, clients named "Beta" and "Alpha" become "Alpha", "Beta" before rows are
                // added.
                value.Sort(new ContactClientInvolvementComparer());
                foreach(IClientInfo clientInfo in value)
                {
                    CMSLogger.Logger.Debug("Adding " + clientInfo.ToString());
                    ListViewItem item = new ListViewItem();
                    item.SubItems[0].Text = clientInfo.Reference;
                    item.SubItems.Add(clientInfo.Name);

                    involvementListView.Items.Add(item);
                    // The client is kept on the row so OnDoubleClick can open it.
                    item.Tag = clientInfo;
                }
            }
        }

        private BaseListView involvementListView;
        private System.ComponentModel.IContainer components = null;

        public ContactClientInvolvementViewer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 375);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ContactClientInvolvementViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - " + DomainManager.Instance.CaseSingular + " -";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The reference column gets a localised header and a fixed 80-pixel width. The name column
        /// uses -2 to size itself to its header.
        /// </summary>
        private void CustomInitializeComponent()
        {
            involvementListView = new BaseListView();
            
            involvementListView.View = View.Details;
            involvementListView.SortingEnabled = false;
            involvementListView.GridLines = true;
            involvementListView.MultiSelect = false;
            
            involvementListView.Dock = DockStyle.Fill;

            // add control to control array
            this.Controls.Add(involvementListView);

            //Initialize columns
            ColumnHeader cruid = new ColumnHeader();
            cruid.Text = Local.Instance.GetText((int)LocalisationMap.DA_CLIENT_REFERENCE_LOC_eval);
            cruid.Width = 80;

            ColumnHeader name = new ColumnHeader();
            name.Text = "Client              ";
            name.Width = -2;

            involvementListView.Columns.AddRange(new ColumnHeader[] { cruid, name });

            involvementListView.DoubleClick += new EventHandler(OnDoubleClick);
        }
        
        protected void OnDoubleClick(object sender, EventArgs e)
        {
            if (involvementListView.SelectedItems.Count != 1)
            {
                return;
            }
            IClientInfo clientInfo = involvementListView.SelectedItems[0].Tag as IClientInfo;
            // Rows built by Involvement always hold an IClientInfo, so this guard only returns for
            // a Tag of another type.
            if (clientInfo == null)
            {
                return;
            }

            // Without a plugin, the generic client view opens the client; the cursor and status
            // text change only on the plugin path.
            if (ClientUiPluginManager.Instance.Plugin == null)
            {
                ClientUiView.OpenClient(clientInfo);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Opening Client " + clientInfo.Name + "...";

                Form clientForm = ClientUiPluginManager.Instance.Plugin.GetClientForm(clientInfo);

                StringBuilder title = new StringBuilder();
                title.Append(DomainManager.Instance.Domain);
                title.Append(" - Client Details - ");
                title.Append(clientInfo.Name);
                // The title follows the same "domain - label - name" pattern as the ContactName
                // setter.
                clientForm.Text = title.ToString();

                //Load client in MDI context
                clientForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
                // Setting the MDI parent before Show makes the form open as a child window of the
                // desktop.
                clientForm.Show();
                clientForm.BringToFront();

                // Show does not wait for the form to close, so status and cursor are reset as soon
                // as it is displayed.
                CMSStatus.Instance.Text = "Ready.";
                Cursor.Current = Cursors.Default;
            }
        }
    }
    
    //COmparer
    public class ContactClientInvolvementComparer : IComparer
    {
        /// <summary>
        /// Orders clients by Name using string.CompareTo, which is culture-sensitive; for example,
        /// "Alpha" compared with "Beta" gives a negative result.
        /// </summary>
        public int Compare(object a, object b)
        {
            // A null on either side counts as equal, so ArrayList.Sort may leave it anywhere in
            // the result.
            if (a == null || b == null)
            {
                CMSLogger.Logger.Debug("Null found");
                return 0;
            }

            IClientInfo clientA = a as IClientInfo;
            IClientInfo clientB = b as IClientInfo;

            // Both arguments must be IClientInfo and the left one must have a non-null Name. A
            // null Name on the right gives 1, since CompareTo(null) is positive.
            return clientA.Name.CompareTo(clientB.Name);
        }
    }
}
