/*
 * Menu command that emails every call log held by the given list view control as one plain-text
 * report. An empty view gets an information box and the command stops. Otherwise
 * EmailSelectedCallLogsMenuCommand.EmailCallLogs builds and sends the report, naming the view's
 * current user in it, while the wait cursor shows.
 */
using System;
using System.Windows.Forms;

using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Util;

using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
  public class EmailAllCallLogsMenuCommand : Ui.MenuCommands.CMSMenuCommand
  {

    private CallLogListViewControl callLogControl = null;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="callLogControl">Call log list view control</param>
    public EmailAllCallLogsMenuCommand( CallLogListViewControl callLogControl )
    {
      this.Text = "All Call Logs";
      this.ImageIndex = Images.CMSImageList.Instance.Email;
      this.callLogControl = callLogControl;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      // Checks the whole CallLogs array, not the selection.
      if (callLogControl.CallLogs.Length == 0)
      {
        MessageBox.Show("There are currently no Call Logs in the view to be printed.",
                         DomainManager.Instance.Domain,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Information);
        return;
      }

      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

      try
      {
        EmailSelectedCallLogsMenuCommand.EmailCallLogs(callLogControl.CallLogs, callLogControl.CurrentUser.FriendlyName);
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error("Failed to email call logs.", ex);
      }

      // The catch swallows the exception, so this reset runs after success and after a logged
      // failure alike.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
  }
}
