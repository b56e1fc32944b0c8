using System;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Notification;
using CMS.Data.Relations;
using CMS.Business.DataDriven;
using DataDrivenCase = CMS.Business.DataDriven.Case.IDataDrivenCaseInfo;

namespace CMS.Business.Relations
{
    /// <summary>
    /// Session class for managing the relations between
    /// users and cases
    /// </summary>
    public class UserCaseMgmtSession : AMgmtSession
    {

        /// <summary>
        /// Both stay null until the startup phases run; the public methods check only the data
        /// session, not the notifier.
        /// </summary>
        private UserCaseDataSession userCaseDataSession = null;
        private NotificationMgmtSession notificationConnection = null;

        public UserCaseMgmtSession()
            : base()
        {
            // nothing to do
        }

		#region AMgmtSession Members
        public override string Name
        {
            get
            {
                return "UserCaseMgmtSession";
            }
        }

        /// <summary>
        /// Starts the Session
        /// </summary>
        /// <returns>succeeded</returns>
        public override bool ComponentStartupPhase1()
        {
            // Phase 1 binds only the data-session singleton, so queries work before the
            // notification session is resolved.
            userCaseDataSession = UserCaseDataSession.Instance;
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
        public bool Contains(UserCaseRelationInfo relation)
        {
            // Null input, an unstarted session and a store exception all give false, so false does
            // not prove the relation is absent.
            if (relation == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::Contains - Passed Object is null.");
                return false;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::Contains - Data Session is null.");
                return false;
            }

            try
            {
                return this.userCaseDataSession.Contains(relation);
            }
            catch (System.Exception e)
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
        public bool Create(UserCaseRelationInfo relation, IUserInfo userInfo)
        {
            if (relation == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::Create - Passed Object is null.");
                return false;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::Create - Data Session is null.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }


            try
            {
                // Create works as an upsert: an existing relation is deleted first, which fires a
                // Deleted notification before the Created one. The result of that Delete is
                // ignored.
                if (userCaseDataSession.Contains(relation))
                {
                    this.Delete(relation, userInfo);
                }

                userCaseDataSession.Create(relation);
                // Created fires only after the store accepted the relation, and carries the acting
                // user's ID rather than the relation's user.
                notificationConnection.Fire(new ObjectEventArgs(NotificationClass.MYCASE, NotificationType.CREATE, relation, userInfo.ID));
                return true;
            }
            catch (System.Exception e)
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
        public bool Delete(UserCaseRelationInfo relation, IUserInfo userInfo)
        {
            if (relation == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::Delete - Passed Object is null.");
                return false;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::Delete - Data Session is null.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }

            try
            {
                // Deleting an absent relation counts as success and fires nothing.
                if (!userCaseDataSession.Contains(relation))
                {
                    return true;
                }  
            
                userCaseDataSession.Delete(relation);
                CMSLogger.Logger.Debug("Deleting the relation");
                // Fires after the store delete; if Fire throws, the relation is already gone but
                // false is returned.
                notificationConnection.Fire(new ObjectEventArgs(NotificationClass.MYCASE, NotificationType.DELETE, relation, userInfo.ID));
                return true;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }        
        }


        /// <summary>
        /// Deletes all relations between the passed user and all cases
        /// </summary>
        /// <param name="user">passed user</param>
        /// <returns>succeeded</returns>
        public bool DeleteAllForUser(IUserInfo user)
        {
            if (user == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::DeleteAllForUser - Passed Object is null.");
                return false;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::DeleteAllForUser - Data Session is null.");
                return false;
            }

            try
            {
                // Bulk removal fires no notifications, unlike Delete, so listeners are not told
                // about these relations.
                userCaseDataSession.DeleteByUserID(user.ID);
                return true;   
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }             
        }

        /// <summary>
        /// Deletes all relations between the passed case and all users
        /// </summary>
        /// <param name="caseInfo">passed caseInfo</param>
        /// <returns>succeeded</returns>
        public bool DeleteAllForCase(CaseInfo caseInfo)
        {
            if (caseInfo == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::DeleteAllForCase - Passed Object is null.");
                return false;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::DeleteAllForCase - Data Session is null.");
                return false;
            }

            try
            {
                // As with DeleteAllForUser, no per-relation notifications are fired.
                userCaseDataSession.DeleteByCaseID(caseInfo.ID);
                return true;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }             
        }

        /// <summary>
        /// Get all relations between a user and cases
        /// </summary>
        /// <param name="user">passed user info</param>
        /// <returns>Iterator for the UserCaseRelations or null if error occurs</returns>
        public UserCaseRelationIterator GetAllForUser(IUserInfo user)
        {
            // Returns null for a null user, an unstarted session or a store exception; callers
            // must check before iterating.
            if (user == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::GetAllForUser - Passed User is null.");
                return null;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::GetAllForUser - Data Session is null.");
                return null;
            }   

            try
            {
                return new UserCaseRelationIterator(userCaseDataSession.FindByUserID(user.ID));
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }             
        }


        /// <summary>
        /// Get all relations between a passed case and users
        /// </summary>
        /// <param name="caseInfo">passed case info</param>
        /// <returns>Iterator for the CaseUserRelations or null if error occurs</returns>
        public UserCaseRelationIterator GetAllForCase(CaseInfo caseInfo)
        {
            if (caseInfo == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::GetAllForCase - Passed Case is null.");
                return null;
            }

            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::GetAllForCase - Data Session is null.");
                return null;
            }

            try
            {
                return new UserCaseRelationIterator(userCaseDataSession.FindByCaseID(caseInfo.ID));
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }             
        }

		/// <summary>
		/// Get all cases for a given user ID
		/// </summary>
		/// <param name="userId">user ID</param>
		/// <returns>List of cas info descriptors</returns>
		public List<ICaseInfoDescriptor> GetCasesForUser(int userId)
		{
            // An unstarted session gives null, but a failing query gives an empty list, the same
            // as a user with no cases. userId is not checked.
            if (userCaseDataSession == null)
            {
                CMSLogger.Logger.Warn("UserCaseMgmtSession::GetCasesForUser - Data Session is null.");
                return null;
            }

			try
			{
				return userCaseDataSession.FindCasesForUserID(userId);
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error(e);
				return new List<ICaseInfoDescriptor>();
			}
		}
		#endregion
    }
}
