/*
 * Starts a forward or reply to an existing call log by opening the call log wizard, prefilled with
 * a new call log copied from the chosen one. The chosen call log is either passed in directly or
 * read from a list control's selection. The click handler quotes the original message under a
 * header line and copies the remaining fields into the new call log. It then picks the sender and
 * shows the wizard modally in forward mode. Any exception is logged with a fixed message.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CMS.Business.CallLog;
using CMS.Business.Util;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Doc;



namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Used to forward or reply to a call log
	/// </summary>
	public class ReplyToCallLogMenuCommand : CMSMenuCommand
	{
      #region Constants
      private static string TITLE
         = "Forward/Reply To Call Log";
      #endregion Constants

      #region Public Methods
      public CallLogInfo CallLog
      {
         get
         {
            // A call log given to the constructor takes precedence over the control's selection.
            // With neither, the result is null and the click does nothing.
            return (this.callLogInfo != null ? this.callLogInfo : this.callLogControl != null ? callLogControl.SelectedCallLog : null);
         }
      }
      #endregion Public Methods      

      #region Private Fields
      private CallLogListViewControl callLogControl = null;       // We pass the control as when the contol calls the menu we required more than what is satandard
      private CallLogInfo callLogInfo = null;
      #endregion Private Fields

      #region Constructors
      
      /// <summary>
      /// Constructor
      /// </summary>
      public ReplyToCallLogMenuCommand(CallLogInfo callLogInfo)
      {
         this.callLogInfo  = callLogInfo;
         this.Text         = TITLE;
         base.ImageIndex	= CMSImageList.Instance.CreateCallLog;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public ReplyToCallLogMenuCommand(CallLogListViewControl callLogControl)
		{
         this.callLogControl  = callLogControl;
         this.Text				= TITLE;
         base.ImageIndex					= CMSImageList.Instance.CreateCallLog;

         // This check runs once, when the command is built, so the item is disabled only if more
         // than one call log was selected at that moment.
         if ( this.callLogControl.SelectedCallLogs.Count > 1 )
         {
            this.Enabled = false;
         }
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

         #region validation
         CallLogInfo selectedCallLog =  this.CallLog;
         if ( selectedCallLog == null )
            return;
         #endregion

         try
         {
            string strBody = string.Empty;
            // Message
            if ( selectedCallLog.MessageBody != string.Empty )
            {
               StringBuilder bodyText = new StringBuilder();
               bodyText.AppendLine();
               bodyText.Append("-----Original Message-----");
               bodyText.AppendLine();
               bodyText.Append("[");
               bodyText.Append( selectedCallLog.From.FriendlyName );
               bodyText.Append(" - ");
               bodyText.Append( DateTimeUtil.ToLocalDt(selectedCallLog.When).ToString());
               bodyText.Append("]");
               bodyText.AppendLine();
               bodyText.Append( selectedCallLog.MessageBody );
               strBody = bodyText.ToString();
            }
            
            // Create the new call log
            CallLogInfo newCallLog 
               = new CallLogInfo
               ( 
                  CallLogInfo.INVALID_CALLLOG_ID, 
                  selectedCallLog.Subject, 
                  selectedCallLog.When, 
                  strBody, 
                  selectedCallLog.To, 
                  selectedCallLog.From, 
                  selectedCallLog.InfoDescriptor, 
                  selectedCallLog.Status, 
                  selectedCallLog.Type, 
                  selectedCallLog.Category, 
                  0
               );

            // The new call log built above gets INVALID_CALLLOG_ID in place of the original's id.
            // It copies subject, time, recipients, sender, attachment, status, type and category
            // unchanged, so only the body differs.
            CallLogWizard wizard = new CallLogWizard();
            wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            wizard.CallLog					= newCallLog;

            if (this.callLogControl == null)
            {
               wizard.From					= Authentication.Instance.LoggedOnUser;
            }
            else
            {
               wizard.From					= this.callLogControl.CurrentUser;
            }

            // The sender is chosen in order: the logged-on user when there is no control,
            // otherwise the control's current user. A null user, or one with ID -1, falls back to
            // the logged-on user.
            if (wizard.From == null || wizard.From.ID == -1)
            {
               wizard.From					= Authentication.Instance.LoggedOnUser;
            }

            wizard.Title					= this.Text;
            wizard.Forward                = true;
            wizard.ShowDialog();
         }
         catch(Exception e1)
         {
            CMSLogger.Logger.Error("Failed to Forward or Reply to Call Log", e1);
         }
		}
		#endregion Event Handlers
   }
}
