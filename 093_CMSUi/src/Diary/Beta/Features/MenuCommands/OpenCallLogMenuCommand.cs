/*
 * Shows call logs in the call log form, one modal dialog after another. The command is created
 * with either a single call log or a list control. The CallLogs property turns either source into
 * a list, and the click handler opens a form for each entry in that list's order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.CallLog;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.CallLog.Forms;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;


namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Used to view one or more call logs
	/// </summary>
   public class OpenCallLogMenuCommand : CMSMenuCommand
   {
      #region Constants
      private static string TITLE
         = "View Call Log(s)...";
      #endregion Constants

      #region Public Methods
      public CallLogInfo CallLog
      {
         get
         {
            // The stored call log takes precedence over the control's selection; when neither is
            // set the property returns null.
            return (this.callLogInfo != null ? this.callLogInfo : this.callLogControl != null ? callLogControl.SelectedCallLog : null);
         }
      }
      #endregion Public Methods      

      public ArrayList CallLogs
      {
         get
         {
            // A single stored call log is wrapped in a new one-item list. Otherwise the control's
            // current selection is returned, so an empty selection opens no forms.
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
      #region Private Fields
      private CallLogListViewControl callLogControl = null;       // We pass the control as when the contol calls the menu we required more than what is satandard
      private CallLogInfo callLogInfo = null;
      #endregion Private Fields

      #region Constructors
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="callLogInfo"></param>
      public OpenCallLogMenuCommand(CallLogInfo callLogInfo)
      {
         this.callLogInfo  = callLogInfo;
         this.Text         = TITLE;
         base.ImageIndex	  = CMSImageList.Instance.CallLog;
      }

      public OpenCallLogMenuCommand(CallLogListViewControl callLogControl)
      {
         this.callLogControl  = callLogControl;
         this.Text            = TITLE;
         base.ImageIndex	  = CMSImageList.Instance.CallLog;
      }
      #endregion Constructors     

      #region Event Handlers

      /// <summary>
      /// OnClick
      /// </summary>
      /// <param name="e"></param>
      protected override void OnClick(System.EventArgs e)
      {
         base.OnClick(e);

         // As this could be a CallLog or DataList we need to check
         foreach(CallLogInfo callLog in this.CallLogs)
         {
            CallLogForm form        = new CallLogForm();
            form.CallLog            = callLog;
            form.StartPosition      = FormStartPosition.CenterParent;
            form.Text               = DomainManager.Instance.Domain + " - " + callLog.Name + " - Call Log Form";
            // ShowDialog blocks, so the next form opens only after the user closes the current
            // one. The window title joins the domain, the call log name and a fixed suffix, e.g.
            // 'Domain - Name - Call Log Form'.
            form.ShowDialog();
         }
      }
      #endregion Event Handlers
   }
}
