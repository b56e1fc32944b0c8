/*
 * Deletes one call log, or every call log selected in a list control, after asking the user to
 * confirm. The command is built around either a single call log or the list control, and the
 * CallLogs property turns either source into a list that the click handler walks. For each entry
 * that has other recipients, the user chooses whether to delete it for all of them, not for all of
 * them, or to stop. Each deletion goes to the business layer with the logged-on user and is then
 * announced as a local delete notification.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using CMS.Business.CallLog;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Notification;


namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Used to delete one or more call logs
	/// </summary>
   public class DeleteCallLogMenuCommand : CMSMenuCommand
   {
      #region Constants
      private static string TITLE
         = "Delete Call Log(s)";
      #endregion Constants

      #region Public Methods
      public CallLogInfo CallLog
      {
         get
         {
            // A call log given to the constructor takes precedence over the control's current
            // selection; when neither is set the result is null.
            return (this.callLogInfo != null ? this.callLogInfo : this.callLogControl != null ? callLogControl.SelectedCallLog : null);
         }
      }

      public ArrayList CallLogs
      {
         get
         {
            // A single stored call log is wrapped in a one-item list so the handler treats both
            // constructor forms the same way.
            if (this.callLogInfo != null)
            {
               ArrayList array = new ArrayList();
               array.Add(callLogInfo);
               return array;
            }
            else
            {
               return callLogControl.SelectedCallLogs;
            } 
         }
      }
      #endregion Public Methods      

      #region Private Fields
      private CallLogListViewControl callLogControl = null;       // We pass the control as when the contol calls the menu we required more than what is satandard
      private CallLogInfo callLogInfo = null;
      #endregion Private Fields

      #region Constructors
      public DeleteCallLogMenuCommand(CallLogInfo callLogInfo)
      {
         this.callLogInfo  = callLogInfo;
         this.Text         = TITLE;
         base.ImageIndex	= CMSImageList.Instance.DeleteCallLog;
      }

      public DeleteCallLogMenuCommand(CallLogListViewControl callLogControl)
      {
         this.callLogControl  = callLogControl;
         this.Text            = TITLE;
         base.ImageIndex      = CMSImageList.Instance.DeleteCallLog;
      }
      #endregion Constructors     

      #region Event Handlers

      /// <summary>
      /// OnClick
      /// </summary>
      /// <param name="e"></param>
      protected override void OnClick(EventArgs e)
      {
         base.OnClick(e);

         try
         {
            // As this could be a CallLog or DataList we need to check
            ArrayList array = CallLogs;

            // The wording depends only on the count: exactly one entry gets the singular text, and
            // zero or several get the plural.
            string message = array.Count == 1 ? "Are you sure you want to delete the this Call Log?" : "Are you sure you want to delete the these Call Logs?";
            if (MessageBox.Show(message, DomainManager.Instance.Domain,
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
               return;
            }

            foreach(CallLogInfo callLog in array)
            {
               bool hasOtherRecipients = BusinessAdapter.Instance.CallLog.HasOtherUsers ( callLog );

               if ( hasOtherRecipients )
               {
                  // Asked for each call log in turn. Yes passes true as the all-recipients flag,
                  // No passes false, and Cancel ends the whole loop. Entries deleted earlier in
                  // the loop stay deleted.
                  DialogResult result = MessageBox.Show("Would you like to delete this Call Log '" + callLog.Name + "' for all recipients?", DomainManager.Instance.Domain,
                     MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                  if ( result == DialogResult.Cancel )
                  {
                     return;
                  }
                  else
                  {
                     hasOtherRecipients = (result == DialogResult.Yes);
                  }
               }

               Cursor.Current = Cursors.WaitCursor;
               // The second argument is true only when the call log has other recipients and the
               // user answered Yes; call logs without other recipients are always passed false.
               BusinessAdapter.Instance.CallLog.DeleteCallLog(callLog, hasOtherRecipients, Authentication.Instance.LoggedOnUser);

               // 2. Broadcast event
               EventSinkResponse.Instance.Respond ( new LocalObjectEventArgs(NotificationClass.CALLLOG,
                                                                             NotificationType.DELETE,
                                                                             callLog ));
            }
         }
         catch(Exception e1)
         {
            CMSLogger.Logger.Error(e1);
            MessageBox.Show("An error occurred deleting the Call Log", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
         }
         finally
         {
            // Runs on every exit, including the early returns and the error path, so the wait
            // cursor set inside the loop is always cleared.
            Cursor.Current = Cursors.Default;
         }
      }
      #endregion Event Handlers
   }
}
