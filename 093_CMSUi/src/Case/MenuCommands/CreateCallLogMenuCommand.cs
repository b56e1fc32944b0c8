/*
 * Adds an Add Call Log entry to a case menu. Execute opens the call log wizard modally for the
 * stored case, defaulting the call time to now and the recipients to the helper's default users.
 * Errors are logged and the status text returns to Ready.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Status;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Business.DataDriven;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>    
    public class CreateCallLogMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public CreateCallLogMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = "Add Call Log...";
            ImageIndex = CMSImageList.Instance.CallLog;
            CaseDescriptor = caseDes;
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
                CMSStatus.Instance.Text = "Adding Call Log.";

                ArrayList al = new ArrayList();

                // The wizard is built around the case so the call log is tied to it; the time and
                // recipients are only defaults set before the wizard opens.
                CallLogWizard callLogWiz = new CallLogWizard(CaseDescriptor);
                callLogWiz.When = DateTime.Now;
                callLogWiz.To = CallLogCreateHelper.GetDefaultUsers();
                callLogWiz.StartPosition = FormStartPosition.CenterParent;
                callLogWiz.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure anywhere, including inside the wizard while it is open, is logged but
                // not shown to the user.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Ready.";
            }
        }
    }
}
