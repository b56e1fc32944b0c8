/*
 * Opens an existing call log in the call log wizard for editing, as a modal dialog centred on its
 * parent. The command holds either a single call log or a list control, and the CallLog property
 * decides which one the click handler uses.
 */
using System;
using System.Windows.Forms;
using CMS.Business.CallLog;
using CMS.Business.Util;
using CMS.Ui.CallLog.Forms;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;



namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Used to open a call log for editing
	/// </summary>
	public class ModifyCallLogMenuCommand : CMSMenuCommand
	{
      #region Constants
      private static string TITLE
         = "Open Call Log...";
      #endregion Constants      

      #region Public Methods
      public CallLogInfo CallLog
      {
         get
         {
            // A call log passed to the constructor takes precedence over the control's selection.
            // The selection is read at click time rather than when the menu is built, and with
            // neither available the property returns null.
            return (this.callLogInfo != null ? this.callLogInfo : this.callLogControl != null ? callLogControl.SelectedCallLog : null);
         }
      }
      #endregion Public Methods      

      #region Private Fields
      private CallLogListViewControl callLogControl = null;       // We pass the control as when the contol calls the menu we required more than what is satandard
      private CallLogInfo callLogInfo = null;
      #endregion Private Fields

      #region Constructors
      public ModifyCallLogMenuCommand(CallLogInfo callLogInfo)
      {
         this.callLogInfo  = callLogInfo;
         this.Text         = TITLE;
         base.ImageIndex	= CMSImageList.Instance.ModifyCallLog;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public ModifyCallLogMenuCommand(CallLogListViewControl callLogControl)
		{
         this.callLogControl  = callLogControl;
         this.Text				= TITLE;
         base.ImageIndex					= CMSImageList.Instance.ModifyCallLog;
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

         CallLogInfo selectedCallLog =  this.CallLog;
         // With no call log to edit, the click does nothing and no wizard appears.
         if ( selectedCallLog == null )
            return;

         // The wizard is built from the chosen call log itself rather than starting blank.
         CallLogWizard wizard = new CallLogWizard( selectedCallLog );
         wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         wizard.Title				= this.Text;
         wizard.ShowDialog();
		}
		#endregion Event Handlers
   }
}
