/*
 * Checks a user's CRUD rights on named features by combining permissions across the user's roles,
 * using security and user-management sessions resolved once in a lazily created singleton. When
 * Cache is set, Check builds a per-user, per-feature table for every CRUD type and stores it in
 * Cache, so later checks for that user and feature only read the table. Without Cache it falls
 * back to _Check, which queries each role for each operation. HasPermission wraps Check and maps
 * any exception to false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Exceptions;
using CMS.Business.Feature.Shared;
using CMS.Business.User;

namespace CMS.Business.Security.Shared
{
	public class RoleController
	{
		#region Singleton
		private static RoleController instance;
		public static RoleController Instance
		{
			get
			{
				// Created on first access, and the constructor resolves both sessions at that
				// point.
				if (instance == null)
				{
					instance = new RoleController();
				}
				return instance;
			}
		}
		#endregion


		private ISecurityMgmtSession securitySession = null;
		IUserMgmtSession userMgmtSession = null;

		private RoleController()
		{
			securitySession = SessionResolver.Resolve<ISecurityMgmtSession>(SecurityMgmtSessionName.NAME);
			userMgmtSession = SessionResolver.Resolve<IUserMgmtSession>(UserMgmtSessionName.NAME);
		}

		/// <summary>
		/// Replaces the user session resolved in the constructor; only later user lookups see the
		/// new one.
		/// </summary>
		public IUserMgmtSession UserMgmtSession
		{
			set { userMgmtSession = value; }
		}

		public IRoleToFeatureCache Cache { private get; set; }

		#region -- Role To Feature --

		/// <summary>
		///  Role features are by id, not name
		/// </summary>
		/// <param name="roleToFeature"></param>
		/// <returns></returns>
		public IRoleToFeature UpdateRoleToFeature(IRoleToFeature roleToFeature)
		{
			return securitySession.UpdateRoleToFeature(roleToFeature);
		}

		public List<IRoleToFeature> GetRolesToFeatures(int roleId)
		{
			// Cache is read here without a null check, so it must be set first; an empty cached
			// list counts as a miss and falls through to the session.
			List<IRoleToFeature> hasId = Cache.Get(roleId);

			return (hasId != null && 0 < hasId.Count) ? hasId : securitySession.GetRolesToFeatures(roleId);
		}

		#endregion


		public bool IsSecurityModel(IDataDrivenModel model)
		{
			// A null model throws rather than returning false; otherwise any case model, any
			// aggregate model, or an ID matching one of the listed entities (compared without
			// regard to case) counts.
			if (model == null) throw new NotAuthorizedException("Checking for a null model");
			return (model is IDataDrivenCaseModel ||
					0 == string.Compare(model.ID, KnownDataDrivenEntities.ENTITY, true) ||
					EntityUtil.IsAggregateModel(model.ID, true) ||
					0 == string.Compare(model.ID, KnownDataDrivenEntities.DOCUMENT, true) ||
					0 == string.Compare(model.ID, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true) ||
					0 == string.Compare(model.ID, KnownDataDrivenEntities.FOLDER, true));
		}

		public void Check(string featureName, IList<string> operations, int userId)
		{
			if (Cache == null)
			{
				_Check(featureName, operations, userId);
			}
			else
			{
				IFeature feature = FeatureCache.Instance.GetFeature(featureName);
				// An unknown feature is not access-controlled, so the check passes.
				if (feature == null) { return; }

				foreach (string operation in operations)
				{
					string key = featureName + operation;
					// The table is built once per user and feature and covers every CRUD type, not
					// just the requested operations.
					if (!Cache.HasUserPermissionCache(userId, featureName))
					{
						Dictionary<string, bool> userPermissionCache = new Dictionary<string, bool>(System.StringComparer.OrdinalIgnoreCase);
						IUserInfo userInfo = userMgmtSession.GetUserByID(userId);

						foreach (IUserRoleInfo userRoleInfo in userInfo.UserRoles)
						{
							if (userRoleInfo == null) { continue; }

							IRoleToFeature roleToFeature = null;
							if (Cache != null)
							{
								roleToFeature = Cache.Get(userRoleInfo.ID, feature.Id);
							}

							if (roleToFeature == null)
							{
								roleToFeature = securitySession.GetRoleToFeature(feature.Id, userRoleInfo.ID);
							}

							foreach (string crud in CrudTypes.Types)
							{
								bool hasPermission = roleToFeature.HasPermission(new[] { crud });
								string crudKey = featureName + crud;
								// Roles are combined with OR: the first role sets each entry, and
								// later roles can only raise it to true. For example, role A
								// denying update and then role B allowing it leaves the entry
								// true.
								if (!userPermissionCache.ContainsKey(crudKey))
								{
									userPermissionCache[crudKey] = hasPermission;
								}
								else if (hasPermission)
								{
									userPermissionCache[crudKey] = hasPermission;
								}
							}
						}
						Cache.SetUserPermissionCache(userId, featureName, userPermissionCache);
					}

					Dictionary<string, bool> permissions = Cache.GetUserPermissionCache(userId, featureName);
					// Keys are featureName plus the operation, looked up without regard to case; a
					// missing key counts as denied.
					if (!(permissions.ContainsKey(key) && permissions[key]))
					{
						string desc = string.Format("User does not have access to {0} - {1}", featureName, operation);
						CMSLogger.Logger.Error(string.Format("User {0} does not have access to {1}", userId, featureName));
						throw new NotAuthorizedException(desc);
					}
				}
			}
		}

		private void _Check(string featureName, IList<string> operations, int userId)
		{
			IUserInfo userInfo = userMgmtSession.GetUserByID(userId);

			IFeature feature = FeatureCache.Instance.GetFeature(featureName);
			if (feature == null) { return; }
			bool accessControlled = false;
			StringBuilder sb = new StringBuilder();

			foreach (string operation in operations)
			{
				// Collects the operations checked so far, separated by spaces, for the exception
				// message.
				if (sb.Length != 0) { sb.Append(" "); }
				sb.Append(operation);

				bool hasPermission = false;
				foreach (IUserRoleInfo userRoleInfo in userInfo.UserRoles)
				{
					if (userRoleInfo == null) { continue; }

					IRoleToFeature roleToFeature = null;
					if (Cache != null)
					{
						roleToFeature = Cache.Get(userRoleInfo.ID, feature.Id);
					}

					if (roleToFeature == null)
					{
						roleToFeature = securitySession.GetRoleToFeature(feature.Id, userRoleInfo.ID);
					}

					// Each role overwrites the result, so the loop stops at the first role that
					// grants the operation.
					hasPermission = roleToFeature.HasPermission(new[] { operation });
					if (hasPermission) { break; }
				}
				accessControlled = hasPermission;

				// fail on the first one found
				if (!accessControlled)
				{
					break;
				}
			}
			if (!accessControlled)
			{
				CMSLogger.Logger.Error(string.Format("User {0} does not have access to {1}", userId, featureName));
				throw new NotAuthorizedException(sb.ToString());
			}
		}

		public bool HasPermission(string featureName, IList<string> operations, int userId)
		{
			try
			{
				Check(featureName, operations, userId);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
