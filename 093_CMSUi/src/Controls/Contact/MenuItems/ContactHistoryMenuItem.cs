/*
 * A context-menu command for a contact that shows a history caption and icon. Its Execute wraps
 * its work in a wait cursor, logs any exception through the shared logger and always puts the
 * default cursor back.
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
using System.Diagnostics.Eventing.Reader;
using CMS.Ui.Images;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class ContactHistoryMenuItem : ContactMenuItem
    {
        public ContactHistoryMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = "Show History...";
            ImageIndex = CMSImageList.Instance.ShowHistory;
        }

        /// <summary>
        /// The try/catch/finally pattern means no exception leaves this handler; failures only
        /// reach the log.
        /// </summary>
        public override void Execute(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // This runs in finally, so the cursor is reset whether or not an exception was
                // logged.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
