/*
 * Adds a menu command titled "New <auditName>..." that creates a new "riskaudit" data-driven
 * instance and edits it in a modal DataDrivenForm. Only when that form returns OK is the object
 * stored through the entity session and a CREATE notification sent. Any exception is logged and
 * reported in a message box.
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
    internal class CreateRiskAuditMenuItem : CMSMenuCommand
    {
        /// <summary>
        /// For example, "Risk Audit" gives the title "New Risk Audit...".
        /// </summary>
        private static string TITLE = @"New {0}...";

        public CreateRiskAuditMenuItem(string auditName)
        {
            Text = string.Format(CreateRiskAuditMenuItem.TITLE, auditName);
        }


        //======================
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                // The instance is made before the dialog opens, so the form edits an object that
                // has not been stored yet.
                IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance("riskaudit", true);

                CMS.Ui.DataDriven.Forms.DataDrivenForm form = new CMS.Ui.DataDriven.Forms.DataDrivenForm();
                form.DataDrivenInfo = info;
                if (form == null)
                {
                    throw new CMSException("Failed to open data driven client with the DataDrivenForm");
                }
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                form.BringToFront();
                form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                // Any result other than OK discards the instance, and nothing is created or sent.
                if(form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    info = form.DataDrivenInfo;
                    // Create takes info by ref, so the notification carries whatever object the
                    // session leaves in info.
                    if (!EntityUtil.Instance.Session.Create(ref info))
                    {
                        throw new CMSException("Failed to create the new object");
                    }

                    // This notification is keyed by the model's name.
                    LocalObjectEventArgs args = new LocalObjectEventArgs(info.Model.ModelName, Business.Notification.NotificationType.CREATE, info);
                    EventSinkResponse.Instance.Respond(args);
                }
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(@"Failed to create composite object", ex);
                System.Windows.Forms.MessageBox.Show(@"Failed to create the Risk Audit.",
                    @"Create - " + Business.Domain.DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
