/*
 * Routes a user's create, retrieve, update or delete request on a data-driven item to the security
 * context plugins registered for that item's model. A singleton created once by a static
 * initializer gathers every plugin implementing ISecurityContext, groups them by ModelId and
 * orders each group by SecurityPriority. IsSupported consults a model's contexts in that order and
 * denies on the first Deny. Models without contexts fall back to feature permissions checked
 * through RoleController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Plugin;
using CMS.Security;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.Security.Shared
{
	public class SecurityContextManager
	{
		[Serializable]
		public enum SecurityAction
		{
			CREATE,
			UPDATE,
			RETRIEVE,
			DELETE
		}

		/// <summary>
		/// Orders ascending, so contexts with a lower SecurityPriority are consulted first.
		/// </summary>
		private class SecurityContextComparer : IComparer<ISecurityContext>
		{
			public int Compare(ISecurityContext x, ISecurityContext y)
			{
				return x.SecurityPriority.CompareTo(y.SecurityPriority);
			}
		}

		/// <summary>
		/// Maps each action to the lowercase name that context plugins and the switch in
		/// DefaultIsSupported expect.
		/// </summary>
		public static string GetSecurityActionString(SecurityAction action)
		{
			if (action == SecurityAction.CREATE)
				return "create";
			else if (action == SecurityAction.UPDATE)
				return "update";
			else if (action == SecurityAction.RETRIEVE)
				return "retrieve";
			else if (action == SecurityAction.DELETE)
				return "delete";
			else
				throw new NotSupportedException(Enum.GetName(typeof(Action), action) + " is not supported. Please add to SecurityContextManager.GetSecurityActionString(...).");
		}

		#region Singleton

		private static SecurityContextManager instance = new SecurityContextManager();
		public static SecurityContextManager Instance { get { return instance; } }

		#endregion

		/// <summary>
		/// Keyed by model ID with exact, case-sensitive matching, since the default dictionary
		/// comparer is used.
		/// </summary>
		private Dictionary<string, List<ISecurityContext>> modelContexts = new Dictionary<string, List<ISecurityContext>>();

		private SecurityContextManager()
		{

			PluginManager pluginManager = new PluginManager();
			pluginManager.InterfacePlugin = true;
			pluginManager.PluginType = typeof(ISecurityContext);

			ArrayList list = pluginManager.GetPlugins();
			foreach (ISecurityContext securityContext in list)
			{
				List<ISecurityContext> contexts = null;
				// Several plugins may share a ModelId, and each one is appended to that model's
				// list.
				if (modelContexts.ContainsKey(securityContext.ModelId))
				{
					contexts = modelContexts[securityContext.ModelId];
				}
				else
				{
					contexts = new List<ISecurityContext>();
					modelContexts[securityContext.ModelId] = contexts;
				}
				contexts.Add(securityContext);
			}

			// set the SecurityContextComparer to sort the contexts for each model by SecurityPriority
			foreach (List<ISecurityContext> contextList in modelContexts.Values)
			{
				contextList.Sort(new SecurityContextComparer());
			}
		}

		public SecurityContext IsSupported(IDDInfoDescriptor infoDes, IDDUri uri, IUserInfo userInfo, SecurityAction action, string feautureName)
		{
			try
			{

				string sAction = GetSecurityActionString(action);
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(String.Format("Checking for security access '{0}' on '{1}' By '{2}'",
							sAction, uri.Uri, userInfo.FriendlyName));
				}
				sAction = sAction.ToLower();

				if (!modelContexts.ContainsKey(infoDes.ModelId))
				{
					return DefaultIsSupported(infoDes, uri, userInfo, sAction, feautureName);
				}

				List<ISecurityContext> contexts = modelContexts[infoDes.ModelId];
				if (contexts == null || contexts.Count == 0)
				{
					return DefaultIsSupported(infoDes, uri, userInfo, sAction, feautureName);
				}

				// implemented SecurityPriority property
				// first context to return SecurityContext.Deny results, returns that result
				foreach (ISecurityContext context in contexts)
				{
					// Only a Deny stops the loop; Abstain and Allow from a context both pass the
					// decision to the next one, and if no context denies, the result is Allow.
					if (context.IsSupported(infoDes, uri, userInfo, sAction)
							== SecurityContext.Deny)
					{
						return SecurityContext.Deny;
					}
				}
				return SecurityContext.Allow;
			}
			catch (Exception exception)
			{
				// Any exception from the lookups or from a plugin is logged and returned as
				// Abstain.
				CMSLogger.Logger.Error(exception);
				return SecurityContext.Abstain;
			}
		}

		private SecurityContext DefaultIsSupported(IDDInfoDescriptor infoDes, IDDUri uri, IUserInfo userInfo, string requestedAction, string featureName)
		{
			// Create, update and delete need the matching CRUD permission on featureName through
			// RoleController, where an unknown feature passes; retrieve and any other action are
			// always allowed.
			switch (requestedAction.ToLower())
			{
				case "create":
					{
						return RoleController.Instance.HasPermission(featureName
								, new string[] { CrudTypes.CREATE }, userInfo.ID) ? SecurityContext.Allow : SecurityContext.Deny;
					}
				case "retrieve":
					{
						return SecurityContext.Allow;
					}
				case "update":
					{
						return RoleController.Instance.HasPermission(featureName, new string[] { CrudTypes.UPDATE }, userInfo.ID) ? SecurityContext.Allow : SecurityContext.Deny;
					}
				case "delete":
					{
						return RoleController.Instance.HasPermission(featureName, new string[] { CrudTypes.DELETE }, userInfo.ID) ? SecurityContext.Allow : SecurityContext.Deny;
					}
				default:
					{
						return SecurityContext.Allow;
					}
			}
		}
	}
}
