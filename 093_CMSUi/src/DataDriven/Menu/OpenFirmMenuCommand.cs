/*
 * Menu item that opens the firm record in a data-driven form and saves it when the form is
 * accepted. OnClick fetches the record and shows the form in one of two ways, chosen by a
 * configuration flag: as a non-blocking MDI child or as a modal dialog. Both paths end in
 * CreateOrUpdateFirm, which creates the record when it has no ID yet and updates it otherwise.
 * After a successful save it raises a local create or update notification. An exception while
 * opening is logged and reported in a message box.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Business.Domain;

namespace CMS.Ui.DataDriven.Menu
{
  public class OpenFirmMenuCommand : CMSMenuCommand
  {
    public OpenFirmMenuCommand()
    {
      Text = "Open Firm...";
    }

		protected override void OnClick(EventArgs e)
		{
            // The finally block resets the cursor, so it reverts even when the fetch fails or the
            // method returns early.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                IDataDrivenInfo firmInfo = DDFirmHelper.Instance.GetFirm();
                // A null firm ends the command with a warning, and no form is created.
                if (firmInfo == null)
                {
                    MessageBox.Show("Unable to retrieve Firm information. Please contact the Administrator to ensure you have security permission on this object.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataDrivenForm form = new DataDrivenForm();
                form.DataDrivenInfo = firmInfo;
                // When a setting is absent it defaults to false, both for this flag and for the
                // MDI flag below.
                form.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);

                // In MDI mode the form is shown without blocking, and saving happens in
                // OnFormClosed. Otherwise the form is shown modally and the firm record is saved
                // when it is closed with OK.
                if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
                {
                    if (!DesktopMdiParent.Instance.MdiParent.Contains(form))
                    {
                        form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    }

                    // OnFormClosed detaches this handler again, so each attachment handles exactly
                    // one close.
                    form.FormClosed += new FormClosedEventHandler(OnFormClosed);
                    FormWindowState prevAFormState = FormWindowState.Minimized;
                    FormWindowState newAFormState = FormWindowState.Maximized;
                    if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                    {
                        prevAFormState = newAFormState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                    }
                    form.WindowState = FormWindowState.Maximized;
                    form.Show();
                    form.BringToFront();
                }
                else
                {
                    // The using block disposes the modal form after it closes; its DataDrivenInfo
                    // is read before that disposal.
                    using (form)
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            CreateOrUpdateFirm(form.DataDrivenInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This only covers opening. In MDI mode saving runs later in OnFormClosed, outside
                // this try block.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected problem occurred while attempting to open the firm information.",
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void CreateOrUpdateFirm(IDataDrivenInfo firmInfo)
        {
            // An ID equal to InfoBase.INVALID_ID marks a record that was never stored, so the
            // record is created instead of updated.
            if (firmInfo.ID == InfoBase.INVALID_ID)
            {
                // firmInfo is passed by ref, so the session may replace it; the notification is
                // built from the value held after the call.
                if (!EntityUtil.Instance.Session.Create(ref firmInfo))
                {
                    // A failure is only logged: the user sees no message and no notification is
                    // raised.
                    CMSLogger.Logger.Error("Failed to create Firm - see server log for details");
                }
                else
                    EventSinkResponse.Instance.Respond(new
                      LocalObjectEventArgs(firmInfo.ModelId,
                                           CMS.Business.Notification.NotificationType.CREATE,
                                           new DataDrivenEntityInfoDescriptor(firmInfo)));
            }
            else
            {
                if (!EntityUtil.Instance.Session.Update(ref firmInfo))
                {
                    CMSLogger.Logger.Error("Failed to update Firm - see server log for details");
                }
                else
                    EventSinkResponse.Instance.Respond(new
                      LocalObjectEventArgs(firmInfo.ModelId,
                                           CMS.Business.Notification.NotificationType.UPDATE,
                                           new DataDrivenEntityInfoDescriptor(firmInfo)));
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            DataDrivenForm df = sender as DataDrivenForm;
            df.FormClosed -= new FormClosedEventHandler(OnFormClosed);
            // Only an OK close saves; any other result discards the edits.
            if (df.DialogResult == DialogResult.OK)
            {
                CreateOrUpdateFirm(df.DataDrivenInfo);
            }
        }
	}
}
