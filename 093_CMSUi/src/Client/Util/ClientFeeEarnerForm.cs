using System.Collections;
using System.Windows.Forms;

using CMS.Business.User;

namespace CMS.Ui.Client.Util
{
    /// <summary>
    /// The users who have a client among their clients, listed in a window of the desktop.
    /// </summary>
    public class ClientFeeEarnerForm : Form
    {
        private readonly ListView userList = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

        public ClientFeeEarnerForm()
        {
            userList.Columns.Add("User", 300);
            Controls.Add(userList);
        }

        public string ClientName
        {
            get { return Text; }
            set { Text = value; }
        }

        public ArrayList Users
        {
            set
            {
                userList.Items.Clear();
                foreach (IUserInfo user in value)
                    userList.Items.Add(user.FriendlyName);
            }
        }
    }
}
