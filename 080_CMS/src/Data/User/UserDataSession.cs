/*
 * Keeps an in-memory, ID-keyed cache of users in front of a SQL-backed user session, and attaches
 * each user's roles from the user-role link table and the role session. The single shared instance
 * is built once, at class initialization: it validates the database, logs the outcome, then loads
 * every user, with roles, into the cache. Writes go to the SQL session first, then rewrite the
 * role links, then update the cache. Lookups try the cache, fall back to SQL, and return
 * UserInfo.EmptyUser when nothing matches.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using CMS.Business.IO;
using CMS.Business.User;
using CMS.Business.Search;
using CMS.Business.Security;
using CMS.Business.Security.Data;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Data.User
{
	public class UserDataSession : IUserDataSession
	{
		private IUserDataSession innerSession = null;
		public static UserDataSession Instance { get
            {
				return instance;
            } 
        }
        /// <summary>
        /// Created during static initialization, so the constructor's database validation and full
        /// cache load both finish before any caller can read Instance.
        /// </summary>
        private static UserDataSession instance = new UserDataSession();
        private ConcurrentDictionary<int, IUserInfo> userCache = null;

		protected UserDataSession()
		{			
            innerSession = new UserSqlDataSession();			
            userCache = new ConcurrentDictionary<int, IUserInfo>();
			// A failed validation is only logged as a warning; construction continues and the
			// cache is still primed.
			bool isValidDb = ValidateDatabase();

			if(isValidDb)
			{
				CMSLogger.Logger.Info("UserMgtSession - Database validation Successful");
			}
			else
			{
				CMSLogger.Logger.Warn("UserMgtSession - Database Validation Failure");
			}

            PrimeCache();
		}

		protected void PrimeCache()
		{
			ArrayList users = innerSession.FindAll( );
			MakeUsers(ref users);
			foreach(IUserInfo user in users)
			{
				userCache[user.ID]=user;
			}
		}

		public bool Create(ref IUserInfo userInfo)
		{
			// A failed insert returns false before any role link is written or the cache is
			// touched.
			if(!innerSession.Create(ref userInfo))
			{
				return false;
			}

			foreach(UserRoleInfo userRoleInfo in userInfo.UserRoles)
			{
				UserUserRoleSqlDataSession.Instance.Create((int)(userInfo.ID), userRoleInfo.ID);
			}

			// The object is cached as passed, with whatever UserRoles it carried, rather than
			// reloaded from the link table.
			userCache[userInfo.ID]=userInfo;
			return true;
		}

		public void Delete(int userID)
		{
			innerSession.Delete(userID);
			UserUserRoleSqlDataSession.Instance.DeleteByUserID(userID);
			IUserInfo removedItem = null;
			userCache.TryRemove(userID, out removedItem);
		}

		public void Update(IUserInfo userInfo)
		{
			innerSession.Update(userInfo);
			// Role links are replaced wholesale: every existing link for the user is removed, then
			// one is recreated per entry in UserRoles, so an empty list leaves the user with no
			// roles.
			UserUserRoleSqlDataSession.Instance.DeleteByUserID((int)(userInfo.ID));

			foreach(UserRoleInfo userRoleInfo in userInfo.UserRoles)
			{
				UserUserRoleSqlDataSession.Instance.Create((int)(userInfo.ID), userRoleInfo.ID);
			}

			userCache[userInfo.ID]=userInfo;
		}

		public IUserInfo FindByPrimaryKey(int id)
		{
			if(userCache.ContainsKey(id))
			{
				return userCache[id];
			}
			else
			{
				IUserInfo user = innerSession.FindByPrimaryKey(id);
				if ( user !=null)
				{
					AddUserToCache(user);
					return userCache[user.ID];
				}
				else
					return UserInfo.EmptyUser;
			}
		}

		public IUserInfo FindByEmailID(string emailID)
		{			
			foreach(IUserInfo user in userCache.Values)
			{
				// The match ignores case, and the first cached hit is returned without asking the
				// database.
				if(string.Compare(user.EmailID, emailID, true) == 0)
				{
					return user;
				}
			}

			IUserInfo users = innerSession.FindByEmailID(emailID);
			if ( users != null )
			{
				AddUserToCache(users);
				return userCache[users.ID];
			}			
			else
				return UserInfo.EmptyUser;
		}

		public IUserInfo FindByName(string name)
		{
			foreach(IUserInfo user in userCache.Values)
			{
				if(string.Compare(user.Name, name, true) == 0)
				{
					return user;
				}
			}

			IUserInfo users = innerSession.FindByName(name);
			if ( users != null )
			{
				AddUserToCache(users);
				return userCache[users.ID];
			}			
			else
				return UserInfo.EmptyUser;
		}

		public IUserInfo FindByFriendlyName(string name)
		{
			foreach(IUserInfo user in userCache.Values)
			{
				if(string.Compare(user.FriendlyName, name, true) == 0)
				{
					return user;
				}
			}

			// Unlike the other finders, a cache miss here does not query the database.
			return UserInfo.EmptyUser;
		}

		public ArrayList FindAll()
		{
			// Builds a new list from the cache's current values, so callers can change the list
			// without changing the cache.
			ArrayList users = new ArrayList();
			foreach(IUserInfo user in userCache.Values)
			{
				users.Add(user);
			}

			return users;
		}

		private void AddUserToCache(IUserInfo user)
		{
			// Wraps the single user in a list so MakeUsers can fill in its roles before it is
			// stored.
			ArrayList listUsers = new ArrayList();
			listUsers.Add(user);
			MakeUsers(ref listUsers);
			IUserInfo newUser = listUsers[0] as IUserInfo;
			userCache[newUser.ID] = newUser;
		}

		private void MakeUsers(ref ArrayList users)
		{
			foreach(IUserInfo user in users)
			{			
				ArrayList userRoleIDs = UserUserRoleSqlDataSession.Instance.FindByUserID(user.ID);
				ArrayList userRoles = new ArrayList(userRoleIDs.Count);
				foreach(int userRoleID in userRoleIDs)
				{					
					IUserRoleInfo userRole = UserRoleDataSession.Instance.FindByPrimaryKey(userRoleID);
					// A role ID whose lookup returns null is skipped, so UserRoles can hold fewer
					// entries than the link table has for that user.
					if(userRole != null)
					{
						userRoles.Add(userRole);
					}
				}
				user.UserRoles = userRoles;
			}			
		}
		#region IUserDataSession Members


		public bool ValidateDatabase()
		{
			// Locking on this instance lets only one validation run at a time.
			lock(this)
			{
				return innerSession.ValidateDatabase();
			}
		}

		#endregion
	}
}
