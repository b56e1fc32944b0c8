/*
 * Adds a menu command for one existing data-driven object named by a descriptor. The constructor
 * resolves its model so the title reads "Open <model name>...". Each click loads the object by
 * model id and ID and edits it in a modal DataDrivenForm. On OK it updates the object through the
 * entity session and sends an UPDATE notification; errors are logged and shown.
 */
using System;

using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Ui.MenuCommands;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Util;
using CMS.Ui.Notification;


namespace CMS.Ui.Forms.Risk
{
    public class OpenRiskAuditMenuItem : CMSMenuCommand
    {
        private IDataDrivenModel _model = null;
        private IDDInfoDescriptor _oid = null;

        private static string TITLE = "Open {0}...";

        public OpenRiskAuditMenuItem(IDDInfoDescriptor oid)
        {
            // A null descriptor fails at construction, so _oid and _model are always set when
            // OnClick runs.
            if(oid == null)
                throw new ArgumentNullException();
            _oid = oid;
            // The model is resolved once here and then reused for the title, the notification key
            // and the error text.
            _model = DDMdlCache.Instance.GetModel(_oid.ModelId);
            Text = string.Format(OpenRiskAuditMenuItem.TITLE, _model.ModelName);

       }

       protected override void OnClick(EventArgs e)
       {
            base.OnClick(e);

            try
            {
                // The object is fetched again on every click, so the form shows the stored state
                // rather than an earlier copy.
                IDataDrivenInfo compInfo = EntityUtil.Instance.Session.FindByPrimaryKey(_oid.ModelId, _oid.ID);
                DataDrivenForm form = new DataDrivenForm();
                form.DataDrivenInfo = compInfo;

                if (form == null)
                {
                    throw new CMSException("Failed to open data driven object with the DataDrivenForm");
                }
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                form.BringToFront();
                form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                System.Windows.Forms.DialogResult result = form.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    compInfo = form.DataDrivenInfo;

                    // Update takes compInfo by ref, so the notification carries the object the
                    // session leaves behind.
                    if (!EntityUtil.Instance.Session.Update(ref compInfo))
                    {
                        throw new CMSException("Failed to create the new object");
                    }

                    // This notification is keyed by the model's ID.
                    LocalObjectEventArgs args = new LocalObjectEventArgs(_model.ID, Business.Notification.NotificationType.UPDATE, compInfo);
                    EventSinkResponse.Instance.Respond(args);
                }
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(@"Failed to create/edit composite object", ex);
                // Concatenating _model uses its ToString for the message text.
                System.Windows.Forms.MessageBox.Show(@"Failed to create/edit the " + _model + @".",
                    @"Create - " + Business.Domain.DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
