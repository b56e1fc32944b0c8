/*
 * A contact menu item captioned "Show Contact Involvement...", with no image index set. Its
 * Execute switches to the wait cursor and then straight back to the default cursor.
 */
using System;
using System.Windows.Forms;

using CMS.Util;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Domain;

using CMS.Ui.Forms;
using CMS.Ui.Status;
using CMS.Ui.Notification;
using CMS.Ui.Images;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Controls.Contact.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class ShowInvolvementMenuItem : ContactMenuItem
    {
        public ShowInvolvementMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = "Show Contact Involvement...";
        }

        public override void Execute(object sender, EventArgs e)
        {
            // The wait cursor is set and cleared in the same call, with no step between the two
            // assignments.
            Cursor.Current = Cursors.WaitCursor;
            
            Cursor.Current = Cursors.Default;
        }
    }
}
