namespace CMS.Ui.Forms.Document
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Security.Shared;
    using CMS.Ui.DataDriven.Forms;
    using CMS.Ui.Notification;
    using CMS.Ui.Util;
    using CMS.Ui.Doc;
    using CMS.Config;

    /// <summary>
    /// A datadriven properties class for documents.
    /// </summary>
    public class DocumentDataDrivenProperties : IDocumentProperties
    {
        /// <summary>
        /// Shows the properties dialog with information from the specified dynamic data info.
        /// </summary>
        /// <param name="documentInfo">The dynamic data to use within the form.</param>
        /// <param name="windowOwner">The window owner.</param>
        /// <param name="excludeSet">A list containing the data drive attribute names to exclude. May be <c>null</c>.</param>
        /// <param name="title">The form title.</param>
        /// <returns>the instance of the info edited on OK or the one passed in if Cancel</returns>
        public IDataDrivenInfo ShowDialog(IDataDrivenInfo documentInfo, Control windowOwner, List<string> excludeSet, string title)
        {
            // A null info yields null rather than the input, so callers cannot tell this apart
            // from a cancelled edit on a real info.
            if (documentInfo == null)
                return null;

            // Create the form and set its properties.
            DataDrivenForm form = new DataDrivenForm();
            form.TitleText = title;
            form.AttributeExcludeSubset = excludeSet;
            // The form edits a deep copy so that a cancelled dialog leaves the caller's instance
            // untouched; the method returns that original on anything but OK.
            form.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(documentInfo);
            form.StartPosition = FormStartPosition.CenterParent;
            // Saving happens inside this handler, not after ShowDialog returns, so a failed update
            // can close the form with Cancel and the caller gets back the unedited info.
            form.AcceptClicked += new EventHandler(OnAcceptClicked);
            // Without UPDATE permission on the document's model for the logged-on user, the form
            // opens read-only.
            form.DisplayOnly = !RoleController.Instance.HasPermission(documentInfo.Model.ModelName,
                new string[] { "UPDATE" },
                Authentication.Instance.LoggedOnUser.ID);

            // Show the form as a model dialog box with the specified owner.
            DialogResult result = (windowOwner == null) ? form.ShowDialog() : form.ShowDialog(windowOwner);

            // Return only if the user has accepted all changes.
            return (result == DialogResult.OK) ? form.DataDrivenInfo : documentInfo;
        }

        /// <summary>
        /// Called when the OK button is pressed on the form.
        /// </summary>
        /// <param name="sender">The sender object (should be the form).</param>
        /// <param name="e">An empty event args instance.</param>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // Check that the sender object is a DataDrivenForm instance.
            DataDrivenForm form = sender as DataDrivenForm;
            // The handler is only meaningful for a DataDrivenForm; any other sender is ignored and
            // the form stays open.
            if (form == null)
                return;

            // Check that it's not part of a sub-set to update.
            if (form.AttributeExcludeSubset != null && form.AttributeExcludeSubset.Count > 0)
            {
                // Set the form result to OK, and close the form.
                form.DialogResult = DialogResult.OK;
                // When attributes are excluded, the dialog edits only a subset, so nothing is
                // saved, logged or notified here; the caller receives the edited copy and decides
                // what to persist.
                form.Close();
                return;
            }

            // Get the document info from the form.
            IDocumentInfo documentInfo = form.DataDrivenInfo as IDocumentInfo;
           
            // Check if the document has been changed successfully.
            if (!DocumentMgmtSessionSingleton.MasterSession.Update(ref documentInfo))
            {
                // Document has not been changed, so cancel and close form.
                form.DialogResult = DialogResult.Cancel;
                // A failed update returns Cancel, which makes ShowDialog hand back the caller's
                // original info instead of the edited copy.
                form.Close();
                return;
            }

            // Log activity.
            DocumentMgmtSessionSingleton.MasterSession.Log(documentInfo, "Properties Changed", String.Empty, null);

            // Raise a notification of this changed event.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(documentInfo.Model.ID,
                CMS.Business.Notification.NotificationType.UPDATE, documentInfo));

            #region Legacy Functionality - Mimic Document Name
            // Off by default; when enabled, each shortcut to this document is reloaded and updated
            // only if CopyProperties reports a change, and each updated shortcut raises its own
            // change notification.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.doc.shortcut.docname.retain", false))
            {
                // Get document shortcuts to this document.
                foreach (IDocumentShortcutInfo shortcutInfo in DocumentMgmtSessionSingleton.MasterSession.FindShortcuts(documentInfo.ID))
                {
                    // Find the linked info to the shortcut item.
                    IDataDrivenInfo ddInfo = EntityUtil.Instance.FindByPrimaryKey(shortcutInfo.ModelId, shortcutInfo.ID);

                    // Check if the shortcut info get's up-dated as well.
                    if (DocumentShortcutHelper.CopyProperties(ddInfo, documentInfo))
                    {
                        // The session may replace ddInfo through the ref argument, so the
                        // notification below carries the instance returned by the update.
                        EntityUtil.Instance.Session.Update(ref ddInfo);

                        // Raise a notification of this changed event.
                        EventSinkResponse.Instance.Respond(
                            new LocalObjectEventArgs("oe.docshortcut", CMS.Business.Notification.NotificationType.UPDATE, ddInfo));
                    }
                }
            }
            #endregion

            // Set the form result to OK, and close the form.
            form.DialogResult = DialogResult.OK;
            // OK is set only after the save, log and notifications, so the caller sees OK only for
            // a persisted edit.
            form.Close();
        }


    }
}
