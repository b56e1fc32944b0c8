/*
 * Offers a command that links an open case to users picked in a dialog, shown only while that case
 * is absent from MyProjectsCache. IsSupported checks the object's type, its closed flag, cache
 * membership and a configuration switch. Invoke shows a ClientComboDialog and creates one
 * user–case relation per selected user. It raises a local MYCASE update notification only for the
 * logged-on user's own relation, and the status bar text changes per user until it is reset to
 * "Ready." at the end.
 */
using System;
using CMS.Business.User;
using CMS.Business;
using CMS.Ui.SnapIn;
using CMS.Business.DataDriven;
using CMS.Business.Relations;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Status;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Config;

namespace CMS.Ui
{
	public class AddToMyProjectsSnapIn : ISnapIn
	{
        public string Product
        {
            get
            {
                return string.Empty;
            }
        }

		public string Title
		{
			get { return Local.Instance.GetText( 200137, new string[]{DomainManager.Instance.CasePlural} ); }
		}

		public int Group
		{
			get { return 1; }
		}

		public int Importance
		{
			get { return 1; }
		}


        public string IconName
        {
            get
            {
                return string.Empty;
            }
        }

		public bool IsSupported( object obj, IUserInfo userInfo )
		{
			try
			{
                ICaseInfoDescriptor cid = obj as ICaseInfoDescriptor;
                if (cid == null || cid.Closed)
                {
                    return false;
                }

                // True when the case ID is absent from the cache, so the command is offered only
                // for cases not yet there.
                bool inCollection = !MyProjectsCache.Instance.Contains(cid.ID);

                // The configuration key defaults to true when it is not set.
                return CMSConfigurationSettings.GetConfigBoolean("cms.addtomymatters.menu.enabled", true) && 
                        (obj is ICaseInfoDescriptor && inCollection);
			}
            catch (Exception ex)
			{
                // Any exception hides the command instead of propagating to the menu.
                CMSLogger.Logger.Error(ex);
                return false;
			}
		}

		public bool Invoke( ref object obj, IUserInfo userInfo, out string msg )
		{
			try
			{
				msg = string.Empty;
                ICaseInfoDescriptor ids = obj as ICaseInfoDescriptor;
                if (ids == null)
                {
                    // Objects that are not cases count as success, with nothing done and an empty
                    // message.
                    return true;
                }

                CMS.Ui.Util.ClientComboDialog dlg = new CMS.Ui.Util.ClientComboDialog();
                dlg.AcceptText = "&Finish";
                dlg.Title = Local.Instance.GetText(200141, new string[] { DomainManager.Instance.CasePlural });
                // Cancelling is also reported as success with an empty message.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return true;
                }

                foreach (IUserInfo user in dlg.SelectedUsers)
                {
                    CMSStatus.Instance.Text = Local.Instance.GetText(200142, new string[] { DomainManager.Instance.CasePlural, ids.Name, user.FriendlyName });
                    UserCaseRelationInfo userCaseRelations = new UserCaseRelationInfo(user.ID, ids);
                    // Relations are created one user at a time. If one fails, those already
                    // created stay, and the catch returns false with the exception message.
                    BusinessAdapter.Instance.UserCase.Create(userCaseRelations, Authentication.Instance.LoggedOnUser);

                    if (user.ID == Authentication.Instance.LoggedOnUser.ID)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCASE
                            , NotificationType.UPDATE, userCaseRelations));
                    }
                }

				return true;
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				msg = ex.Message;
			}
			finally
			{
				// Runs on success, cancel and failure alike, so the status text never stays on the
				// last user.
				CMSStatus.Instance.Text = "Ready.";
			}
			// Errors are logged and reported to the caller as a failure with the error message.
			return false;	
		}
    }
}
