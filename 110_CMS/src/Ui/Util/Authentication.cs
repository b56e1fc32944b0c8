using System;
using System.Security.Cryptography;
 
using CMS.Util;
using CMS.Business;
using CMS.Business.User;
using CMS.Business.Userlist;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using System.Runtime.Remoting;
using CMS.Business.Util;

namespace CMS.Ui.Util
{
/// <summary>
/// Wrapper class to handle user authentication model.
/// </summary>
    [Serializable]
	public class Authentication : MarshalByRefObject, CMS.Business.Notification.INotificationSink
	{
        /// <summary>
        /// Stores an instance of the object. Use this class via its instance only.
        /// </summary>
        private static Authentication instance = new Authentication();


        /// <summary> Our UserId property </summary>
        private IUserInfo userInfo = null;

        /// <summary>
        /// Gets/sets the instance of the authentication object.
        /// </summary>
        public static Authentication Instance
        {
            get { return instance; }
            // The setter allows replacing the shared instance, so references cached by callers may
            // go stale.
            set { instance = value; }
        }

        /// <summary> Is our user completely non-valid </summary>
        public bool Invalid
        {
            get { return (userInfo == null); }
        }

        /// <summary> Returns our logon name for the application </summary>
        public string LoggedOnUserName
        {
            // Throws when no user is signed in; check Invalid first.
            get { return LoggedOnUser.FriendlyName; }
        }

        public IUserInfo LoggedOnUser
        {
            get { return userInfo; }
            set 
            { 
                userInfo = value;
                // The static user ID is kept in step with userInfo, and clearing the user stores
                // the INVALID_USER_ID marker.
                AuthenticatedUserId.LoggedOnUserId = value == null ? UserInfo.INVALID_USER_ID : value.ID;
            }
        }

        ///<summary>
        ///The class constructor.
        ///</summary>
        ///<remarks>
        ///Kept private to preserve singleton status.
        ///</remarks>
        private Authentication() { }

		~Authentication()
		{                
			try
			{
				// -1 means Initialise never registered, or registration failed, so there is
				// nothing to unregister.
				if(_eventCookie == -1)
					return;

				CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Unregister(_eventCookie);
			}
			catch(Exception)
			{
			}
		}

		
		private int _eventCookie = -1;
		
        /// <summary>
        /// Registers for notifications about user updates.
        /// </summary>
		public void Initialise()
		{
			try
			{
				// Failures are swallowed, so _eventCookie stays -1 and no user updates will
				// arrive.
				_eventCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
					this, 
					EnumUtil.GetDescription(NotificationClass.USER), 
					NotificationType.UPDATE);
			}
			catch(Exception)
			{				
			}

		}

        public override ObjRef CreateObjRef(Type requestedType)
        {
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.remoting.customobjref", true))
                return new CustomRemotingObjRef(this, requestedType);
            return base.CreateObjRef(requestedType);
        }

        /// <summary>
        /// Watch out for events that update user.
        /// </summary>
        /// <param name="newEvent"></param>
		public void OnEvent(CMS.Business.Notification.ObjectEventArgs newEvent)
		{
			try
			{
				IUserInfo u = newEvent.EventObject as IUserInfo;
				// Events are ignored until a user is signed in.
				if(u == null || userInfo == null)
					return;

				if(u.ID == userInfo.ID)  
				{
					switch(newEvent.EventType)
					{
						case NotificationType.UPDATE:
							userInfo = u;
							break;
						case NotificationType.DELETE:							
							// A delete of the signed-in user makes Invalid true. This assigns the
							// field directly, not the property, so AuthenticatedUserId is not
							// updated.
							userInfo = null;
							break;
					}
				}
			}
			catch(Exception ex)
			{
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}

		}
	}

}
