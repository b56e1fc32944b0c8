/*
 * Adds a menu item that opens the call log wizard as a modal dialog centred on its parent,
 * prefilled so a new call log can be written. Both constructors set the same caption and icon. The
 * second also stores a given user, date and list control, while the first takes the user from the
 * current logon and the date from the clock. The click handler fills in the wizard's sender, time,
 * attachment, title and default recipients, and logs any exception instead of letting it reach the
 * menu.
 */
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
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Doc;



namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Used to create a new call log
	/// </summary>
	public class CreateCallLogMenuCommand : CMSMenuCommand
	{
      #region Constants
      private static string TITLE
         = "New Call Log...";
      #endregion Constants      

      #region Private Fields
      private CallLogListViewControl callLogControl = null;
      private IUserInfo userInfo = null;
      private DateTime currentDate = DateTime.Now;
      /// <summary>
      /// Descriptor given to the wizard as the item the new call log is attached to; it is passed
      /// through exactly as received.
      /// </summary>
      private IDDInfoDescriptor attachment = null;
      #endregion Private Fields

      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public CreateCallLogMenuCommand(IDDInfoDescriptor attachment)
      {
         this.Text				= TITLE;
         this.userInfo        = Ui.Util.Authentication.Instance.LoggedOnUser;;
         this.currentDate     = DateTime.Now;
         this.attachment      = attachment;
         base.ImageIndex	= CMSImageList.Instance.CreateCallLog;
      }

		/// <summary>
		/// Constructor
		/// </summary>
		public CreateCallLogMenuCommand(IUserInfo userInfo, DateTime currentDate, IDDInfoDescriptor attachment, CallLogListViewControl callLogControl)
		{
         this.callLogControl  = callLogControl;
         
         this.Text				= TITLE;
         this.userInfo        = userInfo;
         this.currentDate     = currentDate;
         this.attachment      = attachment;
         base.ImageIndex	= CMSImageList.Instance.CreateCallLog;
		}
      #endregion Constructors     

      #region Event Handlers

      /// <summary>
		/// OnClick
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
         try
         {
            base.OnClick(e);
            
            ArrayList users = new ArrayList();
            users.Add(userInfo);

            CallLogWizard wizard = new CallLogWizard();
            wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            wizard.From					   = Authentication.Instance.LoggedOnUser;
            wizard.When					   = DateTime.Now;
            wizard.InfoDescriptor			= attachment;            
            wizard.Title				   = this.Text;
            // Recipients come from the helper's defaults, not from the user stored in this
            // command.
            wizard.To = CallLogCreateHelper.GetDefaultUsers();
            wizard.ShowDialog();
         }
         catch(Exception e1)
         {
            CMSLogger.Logger.Error(e1);
         }
		}
		#endregion Event Handlers
   }
}
