/*
 * Starts a workflow for a data-driven record. It picks the owner, matches each role the workflow
 * document defines to a user held on the record, and asks the workflow session to create the
 * instance, logging whether that worked. The private helpers read the record's attributes. The
 * owner comes from an attribute flagged as instance owner. Role users come from attributes tagged
 * with the role, or else from the attribute the record returns for the role name.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;

namespace CMS.Workflow.Server
{
	#region WorkflowStartHelper

	public static class WorkflowStartHelper
	{
		/// <summary>
		/// Falls back to userInfo as owner when no attribute flags one. A null instance from
		/// InstantiateWorkflow is only logged as a warning; nothing is thrown or returned to the
		/// caller.
		/// </summary>
		public static void StartWorkflow(IDocumentInfo workflowDocInfo, IDataDrivenInfo ddInfo, IDDInfoDescriptor infoDes, IUserInfo userInfo)
		{
			// get the user who created the instance - if present use it
			IUserInfo owner = GetInstanceOwner(ddInfo);
			if (owner == null) owner = userInfo;

			// capture the Roles specified by the user
			List<WorkflowInstanceUser> userRoles = WorkflowUtil.Instance.Session.GetInstanceRoles(workflowDocInfo);
			// Each role whose user the record holds is passed as a start user; a role with no user
			// on the record stays unassigned. The string list is passed empty.
			List<WorkflowInstanceUser> startUsers = new List<WorkflowInstanceUser>();
			foreach (WorkflowInstanceUser role in userRoles)
			{
				IUserInfo user = GetUserAttribute(role.UserRole, ddInfo);
				if (user != null) startUsers.Add(new WorkflowInstanceUser(user, role.UserRole, role.UserId));
			}
			WorkflowInstanceInfo instanceInfo = WorkflowUtil.Instance.Session.InstantiateWorkflow(infoDes, owner, startUsers, workflowDocInfo, new List<string>());
			if (instanceInfo == null)
			{
				CMSLogger.Logger.WarnFormat("It was not possible to start the workflow '{0}' at this time for '{1}' ({2}).", workflowDocInfo.Name, ddInfo.Name, ddInfo.ID);
			}
			else
			{
				CMSLogger.Logger.InfoFormat("Started workflow '{0}' for '{1}' ({2}).", workflowDocInfo.Name, ddInfo.Name, ddInfo.ID);
			}
		}

		#region Private Methods/Properties

		private static readonly string INSTANCE_OWNER = "instanceowner";
		private static readonly string ROLE = "role";

		/// <summary>
		/// First auto-start user whose role and role id both match, ignoring case; null when none
		/// does.
		/// </summary>
		private static IAutoStartUser GetAutoStartUser(IAutoStartInfo autoStartInfo, string userRole, string userRoleId)
		{
			foreach (IAutoStartUser asu in autoStartInfo.Users)
			{
				if (string.Compare(asu.UserRole, userRole, true) == 0 && string.Compare(asu.UserRoleId, userRoleId, true) == 0)
				{
					return asu;
				}
			}
			return null;
		}
			
		/// <summary>
		/// Value of the first attribute whose model sets instanceowner to true and whose value is a
		/// user. The flag is compared ignoring case, so "true" and "TRUE" both count. Returns null
		/// when no attribute qualifies.
		/// </summary>
		private static IUserInfo GetInstanceOwner(IDataDrivenInfo info)
		{
			foreach (IDataDrivenAttribute ddAttr in info.Attributes)
			{
				if (ddAttr.Model.Attributes.ContainsKey(INSTANCE_OWNER) && string.Compare(bool.TrueString, ddAttr.Model.Attributes[INSTANCE_OWNER].ToString(), true) == 0 && ddAttr.Value is IUserInfo)
				{
					return ddAttr.Value as IUserInfo;
				}
			}

			return null;
		}

		/// <summary>
		/// First looks for a user-valued attribute whose model role equals the role by Equals, then
		/// falls back to the record's indexer with the role name. An empty role or no user-valued
		/// match gives null.
		/// </summary>
		private static IUserInfo GetUserAttribute(string role, IDataDrivenInfo info)
		{
			if (string.IsNullOrEmpty(role))
			{
				return null;
			}

			foreach (IDataDrivenAttribute ddAttr in info.Attributes)
			{
				if (ddAttr.Model.Attributes.ContainsKey(ROLE) && ddAttr.Model.Attributes[ROLE].Equals(role) && ddAttr.Value != null && ddAttr.Value is IUserInfo)
				{
					return ddAttr.Value as IUserInfo;
				}
			}

			IDataDrivenAttribute attr = info[role];
			if( attr != null && attr.Value != null && attr.Value is IUserInfo )
			{
				return attr.Value as IUserInfo;
			}

			return null;
		}

		#endregion
	}

	#endregion
}
