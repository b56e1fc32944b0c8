/*
 * Menu command that emails the call logs selected in a list view control, plus the static
 * EmailCallLogs that both email commands share. OnClick refuses an empty selection with an
 * information box. Otherwise it copies the selection into a CallLogInfo array and passes it, with
 * the view's current user name, to EmailCallLogs. That method writes a plain-text report, a header
 * followed by one block per log, and hands it to the Outlook COM manager to send.
 */
using System;
using System.Text;
using System.Windows.Forms;

using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Util;

using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
  public class EmailSelectedCallLogsMenuCommand : Ui.MenuCommands.CMSMenuCommand
  {

    private CallLogListViewControl callLogControl = null;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="callLogControl">Call log list view control</param>
    public EmailSelectedCallLogsMenuCommand( CallLogListViewControl callLogControl )
    {
      this.Text = "Selected Call Log(s)";
      this.ImageIndex = Images.CMSImageList.Instance.Email;
      this.callLogControl = callLogControl;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      if (callLogControl.SelectedCallLogs.Count == 0)
      {
        System.Windows.Forms.MessageBox.Show("There are currently no Selected Call Logs in the view to be email.",
                                              DomainManager.Instance.Domain,
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Information);
        return;
      }

      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

      try
      {
        // ToArray(typeof(CallLogInfo)) throws if any selected item is not a CallLogInfo; the catch
        // below logs that, and no email is sent.
        CallLogInfo[] callLogs = (CallLogInfo[])this.callLogControl.SelectedCallLogs.ToArray(typeof(CallLogInfo));
        EmailCallLogs(callLogs, callLogControl.CurrentUser.FriendlyName);
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error("Failed to email call logs.", ex);
      }

      // Runs after success or after a logged failure alike.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// Builds the report in array order; an empty array still yields the header lines only.
    /// StringBuilder.AppendLine on a null string writes just the line break, so a null field leaves
    /// its label with nothing after it.
    /// </summary>
    public static void EmailCallLogs(CallLogInfo[] callLogs, string currentUser)
    {
      StringBuilder message = new StringBuilder();
      message.AppendLine();
      message.AppendLine("Call Log report");
      message.AppendLine("---------------");
      message.Append("Report generation date: ");
      // DateTime.Now is read once for the date part and again for the time part, each with its own
      // custom format.
      message.AppendLine(DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.FullDate)) + " : " +
                                               DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern)));
      message.Append("User: ");
      message.AppendLine(currentUser);

      foreach (CallLogInfo callLog in callLogs)
      {
        // Follow-up text stays empty when the log's follow-up is None, so only real follow-ups
        // print a name.
        string followUpType = string.Empty;
        IFollowUpInfo followUpInfo = callLog;
        if (followUpInfo != null)
        {
          if (followUpInfo.FollowUp != FollowUpType.None)
          {
            followUpType = followUpInfo.FollowUp.ToString();
          }
        }

        // Reference comes from a client descriptor first, then a case descriptor; any other
        // descriptor, or a null one, leaves it empty.
        string reference = string.Empty;
        if (callLog.InfoDescriptor is IClientInfoDescriptor)
        {
          reference = (callLog.InfoDescriptor as IClientInfoDescriptor).Reference;
        }
        else if (callLog.InfoDescriptor is ICaseInfoDescriptor)
        {
          reference = (callLog.InfoDescriptor as ICaseInfoDescriptor).Reference;
        }

        message.AppendLine();
        message.AppendLine("---------------------------");
        message.Append("Date: ");
        // When is converted to local time before formatting.
        message.AppendLine(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(callLog.When), true));
        message.Append("Subject: ");
        message.AppendLine(callLog.Subject);
        message.Append("Reference: ");
        message.AppendLine(reference);
        message.Append("Attachment: ");
        message.AppendLine(callLog.Attachment);
        message.Append("Category: ");
        message.AppendLine(callLog.Category);
        message.Append("From: ");
        message.AppendLine(callLog.From.FriendlyName);
        message.Append("Status: ");
        message.AppendLine(callLog.Status.ToString());
        message.Append("Followup: ");
        message.AppendLine(followUpType);
        message.Append("Comments: ");
        message.AppendLine(callLog.MessageBody);
      }

      // The report body is passed with the title "Call Log Report"; the other arguments are null
      // or Guid.Empty.
      OutlookCOMManager.Instance.SendMail(null,
                                        null,
                                        null,
                                        null,
                                        "Call Log Report",
                                        message.ToString(),
                                        Guid.Empty);
    }
  }
}
