/*
 * Shows every active client as a tickable row and reports the ticked ones back. The rows come from
 * the client session, and ticks are matched by ID, not by object. InitializeData has to run before
 * AssociatedClients is set, because the setter only ticks rows that are already listed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Client.Util
{
    /// <summary>
    /// Picks the clients associated with a client: the active clients, those associated ticked.
    /// </summary>
    public class AssociatedClientSelectionForm : Form
    {
        /// <summary>
        /// DisplayMember Name makes each row show its descriptor's Name. The items themselves stay
        /// descriptors, which the getter and setter cast back.
        /// </summary>
        private readonly CheckedListBox clientList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };

        public AssociatedClientSelectionForm()
        {
            Text = DomainManager.Instance.Domain + " - Associated Clients";
            ClientSize = new System.Drawing.Size(360, 400);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 190, Top = 6 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 274, Top = 6 };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(clientList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Lists the active clients to choose from.</summary>
        public void InitializeData()
        {
            // Clearing first lets the list be reloaded without doubling rows. Any ticks set
            // earlier are lost, so set AssociatedClients afterwards.
            clientList.Items.Clear();
            foreach (IClientInfoDescriptor client in ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors())
            {
                clientList.Items.Add(client);
            }
        }

        /// <summary>The ticked clients; set, it ticks the listed clients of the same ids.</summary>
        public List<IClientInfoDescriptor> AssociatedClients
        {
            get
            {
                // A fresh list on each read, in row order.
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                foreach (IClientInfoDescriptor client in clientList.CheckedItems)
                    clients.Add(client);
                return clients;
            }
            set
            {
                // A client that is not among the rows cannot be ticked and drops out of what the
                // getter returns. value must not be null, though null entries in it are skipped.
                // For example, value IDs {3, 9} against rows 3 and 5 ticks row 3 and clears row 5,
                // and 9 is lost.
                for (int i = 0; i < clientList.Items.Count; i++)
                {
                    int id = ((IClientInfoDescriptor)clientList.Items[i]).ID;
                    clientList.SetItemChecked(i, value.Exists(c => c != null && c.ID == id));
                }
            }
        }
    }
}
