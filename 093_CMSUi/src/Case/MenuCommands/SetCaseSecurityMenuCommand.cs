/*
 * Adds a security-properties entry to a case menu, enabled only for users holding the
 * Administrator role. Execute opens the case security form centred on the screen. When the user
 * confirms with OK, the blacklist and whitelist chosen there are packed into a permissions object
 * and saved for the case through the business adapter.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Ui.Forms.Security;
using CMS.Security;
using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class SetCaseSecurityMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public SetCaseSecurityMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = Local.Instance.GetText(LocalTextValue.SetSecurityProperties);
            CaseDescriptor = caseDes;
            // The role check runs once, at construction, so the enabled state reflects the user at
            // the time the menu is built.
            Enabled = Authentication.Instance.LoggedOnUser.HasRole("Administrator");
            ImageIndex = CMSImageList.Instance.ModifyCase;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                CaseSecurityForm editForm = new CaseSecurityForm();
                editForm.InfoDes = caseDescriptor;
                editForm.StartPosition = FormStartPosition.CenterScreen;

                // Any result other than OK, such as Cancel, leaves the case's permissions
                // unchanged.
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    CasePermissions perms = new CasePermissions();
                    perms.Blacklisted = editForm.Blacklisted;
                    perms.Whitelisted = editForm.Whitelisted;

                    BusinessAdapter.Instance.Security.SetPermissions(caseDescriptor, perms, Authentication.Instance.LoggedOnUser.ID);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Failures here are also shown to the user, with the menu text as the message box
                // caption.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is reset on every exit path, including after an error.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
