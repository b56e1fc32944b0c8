using System;
using System.Windows.Forms;
using System.Collections;
using CMS.Business.CallLog;
using CMS.Business.Util;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Notification;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Used to mark the selected call logs as returned
	/// </summary>
   public class HandleCallLogMenuCommand : CMSMenuCommand
   {
      #region Private Fields
      private CallLogListViewControl callLogControl = null;       // We pass the control as when the contol calls the menu we required more than what is satandard
      #endregion Private Fields

      #region Constructors
      public HandleCallLogMenuCommand(CallLogListViewControl callLogControl)
      {
         this.callLogControl  = callLogControl;
         this.Text            = "Call(s) Returned";
         base.ImageIndex      = CMSImageList.Instance.HandleCallLog;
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

         // This needs a control, since there is no constructor that takes a single call log, and
         // nothing here checks for an empty selection.
         ArrayList callLogs = callLogControl.SelectedCallLogs;

         string message = callLogs.Count == 1 ? "Are you sure this call log has been returned?" : "Are you sure these call logs have been returned?";
         if (MessageBox.Show(message, DomainManager.Instance.Domain,
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
         {
            return;
         }

         // Mark each call log as returned
         foreach(CallLogInfo callLogInfo in callLogs)
         {
            // Each change is saved first and only then broadcast, so listeners see the saved
            // state. An exception in the loop stops it, leaving the earlier call logs already
            // updated.
            callLogInfo.Status   = CallLogStatus.Returned;
            
            // 1. Update BE
            BusinessAdapter.Instance.CallLog.UpdateCallLog(callLogInfo, Authentication.Instance.LoggedOnUser);

            // 2. Broadcast event
            EventSinkResponse.Instance.Respond ( new LocalObjectEventArgs ( NotificationClass.CALLLOG,
                                                                            NotificationType.UPDATE,
                                                                            callLogInfo ) );
         }
      }
      #endregion Event Handlers
   }
}
