using System;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Notification;
using CMS.Business.Exceptions;
using CMS.Data.Relations;
using CMS.Business.DataDriven;

namespace CMS.Business.Relations
{
    /// <summary>
    /// Session class for managing the relations between
    /// users and clients
    /// </summary>
    public class UserClientMgmtSession : AMgmtSession, IUserClientMgmtSession
    {

        /// <summary>
        /// Both stay null until the startup phases run; the public methods check only the data
        /// session, not the notifier.
        /// </summary>
        private UserClientDataSession userClientDataSession = null;
        private NotificationMgmtSession notificationConnection = null;

        #region AMgmtSession Members
        public override string Name
        {
            get
            {
                return "UserClientMgmtSession";
            }
        }

        /// <summary>
        /// Starts the Session
        /// </summary>
        /// <returns>succeeded</returns>
        public override bool ComponentStartupPhase1()
        {
            userClientDataSession = UserClientDataSession.Instance;
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            // Until phase 2 has run, Fire in Create and Delete throws after the store has changed,
            // and the catch turns that into false.
            notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
            return true;
        }
        #endregion	

        #region public Methods

        /// <summary>
        /// Determines if the information is contained in the data store.
        /// If no identifier has been set on the relation the correct 
        /// answer would be always false
        /// </summary>
        /// <param name="relation">information to check for existence.
        /// Invalid value = false</param>
        /// <returns>true if the passed information is contained in 
        /// the data store, false if not</returns>
        public bool Contains(UserClientRelationInfo relation)
        {
            // Null input, an unstarted session and a store exception all give false, so false does
            // not prove the relation is absent.
            if (relation == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::Contains - Passed Object is null.");
                return false;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::Contains - Data Session is null.");
                return false;
            }

            try
            {
                return this.userClientDataSession.Contains(relation);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }


        /// <summary>
        /// Creates the object in the underlying data source. Implicitly 
        /// updates if the object is already persisted
        /// </summary>
        /// <param name="relation">information</param>
        /// <param name="userInfo">current session user</param>
        /// <returns>succeeded</returns>
        public bool Create(ref UserClientRelationInfo relation, IUserInfo userInfo)
        {
            if (relation == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::Create - Passed Object is null.");
                return false;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::Create - Data Session is null.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            } 

            try
            {
                // Upsert by delete-then-create; the inner Delete fires Deleted even when Created
                // is later suppressed, and its result is ignored.
                if (userClientDataSession.Contains(relation))
                {
                    this.Delete(relation, userInfo);
                }

                // Passed by ref so the data session may replace the caller's relation object; the
                // UserID check and the notification use whatever instance comes back.
                this.userClientDataSession.Create(ref relation);
                // Created is fired only when the acting user links someone other than themselves;
                // a self-assignment is stored without notification.
                if (userInfo.ID != relation.UserID)
                    notificationConnection.Fire(new ObjectEventArgs(NotificationClass.MYCLIENT, NotificationType.CREATE, relation, userInfo.ID));
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Deletes the object from the underlying data source.
        /// If the object is not persisted true is returned
        /// </summary>
        /// <param name="relation">information</param>
        /// <param name="userInfo">current session user</param>
        /// <returns>succeeded</returns>
        public bool Delete(UserClientRelationInfo relation, IUserInfo userInfo)
        {
            // These guards log as errors and check the user before the session, unlike the
            // Warn-level guards elsewhere; the result is the same false.
            if (relation == null)
            {
                CMSLogger.Logger.Error("Passed Object is null.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Error("Data Session is null.");
                return false;
            } 

            try
            {
                if (!userClientDataSession.Contains(relation))
                {
                    return true;
                }

                userClientDataSession.Delete(relation);
                // Unlike Create, Deleted fires even when the acting user removes their own
                // relation.
                notificationConnection.Fire(new ObjectEventArgs(NotificationClass.MYCLIENT, NotificationType.DELETE, relation, userInfo.ID));
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }      
        }


        /// <summary>
        /// Deletes all relations between the passed user and all clients
        /// </summary>
        /// <param name="user">passed user</param>
        /// <returns>succeeded</returns>
        public bool DeleteAllForUser(IUserInfo user)
        {
            if (user == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::DeleteAllForUser - Passed Object is null.");
                return false;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::DeleteAllForUser - Data Session is null.");
                return false;
            } 

            try
            {
                // Bulk removal fires no notifications, unlike Delete.
                userClientDataSession.DeleteByUserID(user.ID);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }             
        }

        /// <summary>
        /// Deletes all relations between the passed client and all users
        /// </summary>
        /// <param name="clientId">passed client ID</param>
        /// <returns>succeeded</returns>
        public bool DeleteAllForClient(int clientId)
        {
            // Only -1 is rejected; any other ID, including 0, goes to the store.
            if (clientId == -1)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::DeleteAllForClient - Passed Object is null.");
                return false;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::DeleteAllForClient - Data Session is null.");
                return false;
            }

            try
            {
                userClientDataSession.DeleteByClientID(clientId);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }      
        }

        /// <summary>
        /// Get all relations between a user and clients
        /// </summary>
        /// <param name="user">passed user info</param>
        /// <returns>Iterator for the UserClientRelations or null if error occurs</returns>
        public UserClientRelationIterator GetAllForUser(IUserInfo user)
        {
            if (user == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::GetAllForUser - Passed User is null.");
                return null;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::GetAllForUser - Data Session is null.");
                return null;
            }

            try
            {
                // The READ right on Clients is checked for the logged-on user, not for the user
                // whose relations are read, and before the query runs.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext.UserId);
                return new UserClientRelationIterator(userClientDataSession.FindByUserID(user.ID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }      
        }

        /// <summary>
        /// Get all relations between a specified client and users
        /// </summary>
        /// <param name="clientId">client ID</param>
        /// <returns>Iterator for UserClientRelationInfo or null if error occurs</returns>
        public UserClientRelationIterator GetAllForClient(int clientId)
        {
            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::GetAllForClient - Data Session is null.");
                return null;
            }

            try
            {
                // Same rights check as GetAllForUser; clientId itself is not validated, so -1
                // reaches the store.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext.UserId);
                return new UserClientRelationIterator(userClientDataSession.FindByClientID(clientId));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }               
        }

		/// <summary>
		/// Get all clients for a given user ID
		/// </summary>
		/// <param name="userId">user ID</param>
		/// <returns>List of client info descriptors</returns>
		public List<IClientInfoDescriptor> GetClientsForUser(int userId)
		{
            // Only this method rejects InfoBase.INVALID_ID, and it does so before the rights
            // check; GetClientDescriptorsForUser runs the same query without that guard.
            if (userId == InfoBase.INVALID_ID)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::GetClientsForUser - Passed User is invalid.");
                return null;
            }

            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::GetClientsForUser - Data Session is null.");
                return null;
            }

            try
            {
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext.UserId);
                return userClientDataSession.FindClientDescriptorsForUserID(userId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}		
		}

		/// <summary>
		/// Get all clients for a given user ID
		/// </summary>
		/// <param name="userId">user ID</param>
		/// <returns>List of client info descriptors</returns>
		public List<IClientInfoDescriptor> GetClientDescriptorsForUser(int userId)
		{
            if (userClientDataSession == null)
            {
                CMSLogger.Logger.Warn("UserClientMgmtSession::GetClientsForUser - Data Session is null.");
                return null;
            }

            try
            {
                // Same rights check and query as GetClientsForUser, but an INVALID_ID userId is
                // passed through to the store.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext.UserId);

                return userClientDataSession.FindClientDescriptorsForUserID(userId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }	
		}
		#endregion
    }
}
