using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Relations;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Notification;
using CMS.Ui.Status;
using CMS.Ui.Util;
using CMS.Business.Localisation;

namespace CMS.Ui.DataDriven.Hooks
{
    /// <summary>
	/// Client hooks that are implemented on GUI Actions
	/// </summary>
	[Serializable]
	public class ClientDDGuiHooks : IDDGuiCrudHook
	{
		#region Pre

		/// <summary>
		/// PreCreateHook 
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		#endregion

		#region Post

		/// <summary>
		/// Hook to prompt user about the association
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
		    ClientComboDialog dlg = new ClientComboDialog();
            dlg.AcceptText = "&Finish"; 
		    List<int> visited = new List<int>();
		    // visited starts empty for each create so every nested record is walked once per
		    // prompt.
		    dlg.SelectedUsers = new System.Collections.ArrayList(GetUserAttributeValues(ddInfo, ref visited));
            dlg.Title = Local.Instance.GetText(Local.INSTRUCTION_085_LOC);
            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                // Cancelling still returns true so the create itself is not undone.
                return true;
            }

            // For each user
            foreach (IUserInfo userInfoClient in dlg.SelectedUsers)
            {
                // Shown in the status bar before each insert so the user sees which user is being
                // processed.
                CMSStatus.Instance.Text = string.Format("Adding {0} to {1}'s {2}...", ddInfo.Name, userInfoClient.FriendlyName, Local.Instance.GetText(Local.CLIENT_189_LOC));

                // Create user client relation
                UserClientRelationInfo userClientRelation = new UserClientRelationInfo(userInfoClient.ID, ddInfo.ID);

                // Avoid relations already in DB - shouldn't happen but just to be safe
                if (BusinessAdapter.Instance.UserClient.Contains(userClientRelation))
                {
                    // A relation already stored is skipped silently, with no error and no
                    // notification.
                    continue;
                }

                // trigger DB insert
                if (!BusinessAdapter.Instance.UserClient.Create(ref userClientRelation, 
                    Authentication.Instance.LoggedOnUser))
                {
                    // Notify user
                    MessageBox.Show(string.Format("Failed to add {0} to {1}'s {2}", ddInfo.Name, userInfoClient.FriendlyName, Local.Instance.GetText(Local.CLIENT_189_LOC)), string.Format("{0} - Add to {1} - Error", DomainManager.Instance.Domain, Local.Instance.GetText(Local.CLIENT_189_LOC)), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // notify every other app that this has happened
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCLIENT, NotificationType.CREATE, userClientRelation));   
                }
            }
            // Always true: relation failures are reported to the user but never fail the create.
            return true;
		}

		#endregion

		#region Pre

		/// <summary>
		/// PreUpdateHook
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		#endregion

		#region Post

		/// <summary>
		/// PostUpdateHook
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		#endregion

		#region Pre

		/// <summary>
		/// PreDeleteHook
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		#endregion
		#region Post

		/// <summary>
		/// PostDeleteHook
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		#endregion
        #region Pre

        /// <summary>
        /// PreArchiveHook
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        #endregion
        #region Post

        /// <summary>
        /// PostArchiveHook
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        #endregion
        #region Pre

        /// <summary>
        /// PreReactivateHook
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        #endregion
        #region Post

        /// <summary>
        /// PostReactivateHook
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        #endregion
        /// <summary>
        /// Collects distinct users from this record's user attributes and, recursively, from
        /// records in its one-to-many collections. visited holds IDs already walked, so a record
        /// reached twice, or a cycle, adds nothing more.
        /// </summary>
        private List<IUserInfo> GetUserAttributeValues(IDataDrivenInfo info, ref List<int> visited)
        {
            // base case
            if (visited.Contains(info.ID))
            {
                // A record seen before adds nothing, which ends the recursion on cycles.
                return new List<IUserInfo>();
            }

            // remember
            visited.Add(info.ID);

            // create return value
            var values = new List<IUserInfo>();

            // add the logged on user
            if (CMSConfigurationSettings.GetConfigBoolean("cms.myclients.default.current.user", true))
            {
                values.Add(Authentication.Instance.LoggedOnUser);
            }

            // attribute examination
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                // base case
                if (attribute.Value is IUserInfo && (attribute.Value as IUserInfo).ID != CMS.Business.Util.InfoBase.INVALID_ID && !values.Contains(attribute.Value as IUserInfo))
                {
                    values.Add(attribute.Value as IUserInfo);
                }

                // recursive step
                if (attribute.Value is OneToManyCollection)
                {
                    foreach (IDataDrivenInfo nested in (attribute.Value as OneToManyCollection))
                    {
                        List<IUserInfo> users = GetUserAttributeValues(nested, ref visited);
                        foreach (IUserInfo user in users)
                        {
                            // Duplicates are dropped by Contains, which uses the user type's own
                            // equality.
                            if (!values.Contains(user))
                            {
                                values.Add(user);
                            }
                        }
                    }
                }
            }

            return values;
        }
	}
}
