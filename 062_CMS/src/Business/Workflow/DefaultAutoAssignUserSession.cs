/*
 * Hands out users for a role name in round-robin order. Per role, it keeps the active users sorted
 * by ID and the ID of the user handed out last. Get returns null when the workflow instance is
 * unknown, prefers a user already recorded for the instance, and otherwise rotates through the
 * role. The cache is loaded lazily on the first rotation, which also registers this object for
 * user notifications. OnEvent then adds, removes or refreshes users, and both paths lock on this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Business.Notification;
using CMS.Util;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// DefaultAutoAssignUserSession
    /// </summary>
    [Serializable]
    public class DefaultAutoAssignUserSession : IAutoAssignUserSession, INotificationSink
    {
        /// <summary>
        /// Resolved on the first call to Next. Being non-null also means the cache is loaded and
        /// the notification sink is registered.
        /// </summary>
        private IUserMgmtSession userSession = null;

        /// <summary>
        /// Role name mapped to the ID of the user handed out last for that role.
        /// </summary>
        private Dictionary<string, int> lastUsers = null;
        /// <summary>
        /// Role name mapped to the active users holding that role, kept in ascending ID order.
        /// </summary>
        private Dictionary<string, List<IUserInfo>> users = null;

        /// <summary>
        /// Orders users by ascending ID, which is the order the rotation walks.
        /// </summary>
        private class UserIdComparer : IComparer<IUserInfo>
        {
            public int Compare(IUserInfo x, IUserInfo y)
            {
                return x.ID.CompareTo(y.ID);
            }
        }

        /// <summary>
        /// Requires parameterless constructor
        /// </summary>
        public DefaultAutoAssignUserSession()
        {
            lastUsers = new Dictionary<string, int>();
            users = new Dictionary<string, List<IUserInfo>>();
        }

        /// <summary>
        /// Overrides to provide the auto assign implementation
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public IUserInfo Get(Guid instance, string user, string userId)
        {
            lock (this)
            {
                // With no workflow instance data, nothing is assigned, and null is returned before
                // any cache work.
                WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(instance);
                if (wid == null)
                {
                    return null;
                }

                // A user already recorded for this instance takes precedence over rotation and
                // leaves the rotation position unchanged.
                IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(instance, user, userId);
                if (userInfo != null)
                {
                    return userInfo;
                }

                return Next(user);
            }
        }

        /// <summary>
        /// Provides next auto assign user implementation
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private IUserInfo Next(string user)
        {
            if (userSession == null)
            {
                userSession = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;

                // Loads every active user once. Later changes arrive only through OnEvent.
                ArrayList allUsers = IteratorUtil.GetAllAndRelease(userSession.GetAllActiveUsers());
                foreach (IUserInfo userInfo in allUsers)
                {
                    Encache(userInfo);
                }

                // Registers for all user notifications so the cache follows creates, updates and
                // deletes from here on.
                NotificationMgmtSessionSingleton.Session.Register(this, EnumUtil.GetDescription(NotificationClass.USER), NotificationType.ALL);
            }

            // An unknown role, or one emptied by deletes, yields null.
            if (!users.ContainsKey(user) || users[user].Count == 0)
            {
                return null;
            }

            // The first request for a role starts at the lowest ID.
            if (!lastUsers.ContainsKey(user))
            {
                lastUsers[user] = users[user][0].ID;
                return users[user][0];
            }

            int val = -1;
            // Finds the last user's position and moves one step on, wrapping past the end. With
            // IDs [3, 7, 9] and last 9, i is 2 and Count is 3, so val is 0 and user 3 comes next.
            // With last 3, user 7 comes next.
            for (int i = 0; i < users[user].Count; i++)
            {
                int userId = users[user][i].ID;
                if (lastUsers[user] == userId)
                {
                    val = users[user].Count == (i + 1) ? 0 : (i + 1);
                    break;
                }
            }

            // The last user is no longer in this role's list, so the rotation restarts at the
            // first user.
            if (val == -1)
            {
                val = 0;
            }

            lastUsers[user] = users[user][val].ID;
            return users[user][val];
        }

        /// <summary>
        /// On Event when the user information changes
        /// </summary>
        /// <param name="newEvent"></param>
        public void OnEvent(ObjectEventArgs newEvent)
        {
            // Events carrying anything other than a user are ignored.
            if (!(newEvent.EventObject is IUserInfo))
            {
                return;
            }

            IUserInfo userInfo = newEvent.EventObject as IUserInfo;
            // Uses the same lock as Get, so cache changes never interleave with a rotation. Other
            // event types change nothing.
            lock (this)
            {
                switch (newEvent.EventType)
                {
                    case NotificationType.CREATE:
                        {
                            Encache(userInfo);
                            break;
                        }
                    case NotificationType.DELETE:
                        {
                            Decache(userInfo);
                            break;
                        }
                    case NotificationType.UPDATE:
                        {
                            Recache(userInfo);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Encache the user information
        /// </summary>
        /// <param name="userInfo"></param>
        private void Encache(IUserInfo userInfo)
        {
            bool dirty = false;
            // Adds the user once for each role they hold. There is no check for an existing entry,
            // so encaching the same user twice lists them twice. A user with no roles changes
            // nothing.
            foreach (UserRoleInfo user in userInfo.UserRoles)
            {
                List<IUserInfo> list = null;
                if (!users.ContainsKey(user.Name))
                {
                    list = new List<IUserInfo>();
                    users[user.Name] = list;
                }
                else
                {
                    list = users[user.Name];
                }
                list.Add(userInfo);
                dirty = true;
            }

            // Re-sorts after additions so each list stays in ascending ID order.
            if (dirty)
            {
                foreach (List<IUserInfo> user in users.Values)
                {
                    // This is not really required, but future implementations
                    // might benefit from this
                    user.Sort(new UserIdComparer());
                }
            }
        }

        /// <summary>
        /// Decache the user information
        /// </summary>
        /// <param name="userInfo"></param>
        private void Decache(IUserInfo userInfo)
        {
            bool dirty = false;
            // Removes the user from every role list, using the list's equality check on IUserInfo.
            foreach (string role in users.Keys)
            {
                List<IUserInfo> list = users[role];
                if (users[role].Contains(userInfo))
                {
                    users[role].Remove(userInfo);
                }
                dirty = true;
            }

            if (dirty)
            {
                foreach (List<IUserInfo> user in users.Values)
                {
                    // This is not really required, but future implementations
                    // might benefit from this
                    user.Sort(new UserIdComparer());
                }
            }

            // Roles whose last user was this one lose their marker, so their next rotation
            // restarts at the first user. Keys are collected first because the dictionary cannot
            // be changed while it is being enumerated.
            List<string> keys = new List<string>();
            foreach (string key in lastUsers.Keys)
            {
                if (lastUsers[key] == userInfo.ID)
                {
                    keys.Add(key);
                }
            }
            foreach (string key in keys)
            {
                lastUsers.Remove(key);
            }
        }

        /// <summary>
        /// Recache the user information
        /// </summary>
        /// <param name="userInfo"></param>
        private void Recache(IUserInfo userInfo)
        {
            bool dirty = false;
            // Removes the user from every role, then re-adds them under their current roles, so a
            // change of roles moves the user. Unlike Decache, this keeps the lastUsers markers.
            foreach (string role in users.Keys)
            {
                List<IUserInfo> list = users[role];
                if (users[role].Contains(userInfo))
                {
                    users[role].Remove(userInfo);
                }
                dirty = true;
            }

            if (dirty)
            {
                foreach (List<IUserInfo> user in users.Values)
                {
                    // This is not really required, but future implementations
                    // might benefit from this
                    user.Sort(new UserIdComparer());
                }
            }

            Encache(userInfo);
        }
    }
}
