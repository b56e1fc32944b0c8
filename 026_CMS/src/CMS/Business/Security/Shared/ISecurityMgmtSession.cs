/*
 * Declares the security management session contract for features and role-to-feature grants. It
 * also holds the feature name constants, the grant shape, and the cache contract that keeps grants
 * and per-user permission maps. RoleController and FeatureCache obtain the session through
 * SessionResolver under SecurityMgmtSessionName.NAME, and RoleController queries grants through it
 * when the cache has none.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.Process;
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Security.Shared
{
	public interface ISecurityMgmtSession : ICoreComponent
	{
		#region -- Features --
		List<IFeature> GetFeatures();
		IFeature CreateFeature(IDataDrivenModel model);
		#endregion

		#region -- Role To Feature --
		List<IRoleToFeature> GetRolesToFeatures();
		List<IRoleToFeature> GetRolesToFeatures(Guid featureId);
		/// <summary>
		/// Argument order is feature id then role id, the reverse of IRoleToFeatureCache.Get.
		/// </summary>
		IRoleToFeature GetRoleToFeature(Guid featureId, int roleId);
		List<IRoleToFeature> GetRolesToFeatures(int roleId);
		IRoleToFeature CreateRoleToFeature(IRoleToFeature roleToFeature);
		/// <summary>
		///  Role features are by id, not name
		/// </summary>
		/// <param name="roleToFeature"></param>
		/// <returns></returns>
		IRoleToFeature UpdateRoleToFeature(IRoleToFeature roleToFeature);
		void DeleteRoleToFeature(IRoleToFeature roleToFeature);
		#endregion

		void CheckUserIsAuthorizedForFeature(string featureName, IList<string> operations, int userId);
	}

	/// <summary>
	/// FeatureCache matches these values against stored feature names, ignoring case. The string
	/// value, not the constant name, is what has to match.
	/// </summary>
	public static class FeatureNames
	{
		public const string Library = "Library";
		public const string Timesheets = "Timesheets";
		public const string CallLogs = "CallLogs";
		public const string Tasks = "Tasks";
		public const string Appointments = "Appointments";
		public const string Scans = "Scans";
		public const string Cases = "Cases";
		public const string ArchiveCase = "Cases- Archive";
		public const string ReactivateCase = "Cases- Reactivate";
		public const string MoveCase = "Cases- Move";
		public const string ConvertCase = "Cases- Convert";
		public const string Clients = "Clients";
		public const string InternalMail = "Internal Mail";
		public const string Dictation = "Dictation";
		public const string Reports = "Reports";
		public const string Workflow = "Workflow";
		public const string FollowUp = "Follow Up";
		public const string Entity = "Entity";
		public const string CaseEditArchived = "Cases- Edit Archived";
		public const string RedactIdentifyingInfo = "Redact Indentifying Info";
		public const string FormsDesigner = "Forms Designer";
		public const string ComboEditor = "Drop Down Editor";
		public const string AdvancedPropertiesEditor = "Edit Advanced Form Properties";
		public const string BriefTemplates = "Brief Templates";
		public const string DiscardCheckout = "Discard Check Out";
		public const string WebPortal = "Web Portal";
	}

	public interface IRoleToFeature
	{
		int RoleId { get; }
		Guid FeatureId { get; }
		/// <summary>
		/// In RoleToFeature this is true only when every listed CRUD type is granted, and an empty
		/// list gives true.
		/// </summary>
		bool HasPermission(IList<string> crudTypes);
		bool HasAllPermissions { get; }
		System.Collections.ObjectModel.ReadOnlyCollection<string> Permissions { get; }

	}

	/// <summary>
	/// Holds grants by role and feature, plus per-user permission maps keyed by user and feature.
	/// RoleController fills a map once and reads it on later checks.
	/// </summary>
	public interface IRoleToFeatureCache
	{
		/// <summary>
		/// In RoleToFeatureCache, setting the sink registers it at once.
		/// </summary>
		IRoleToFeatureCacheEventSink EventSink { set; }

		IRoleToFeature Get(int roleId, Guid featureId);
		List<IRoleToFeature> Get(int roleId);
		void Remove(IRoleToFeature roleToFeature);
		void UpdateOrAdd(IRoleToFeature roleToFeature);

		/// <summary>
		/// Callers test this before GetUserPermissionCache, which in RoleToFeatureCache throws for
		/// a missing entry.
		/// </summary>
		bool HasUserPermissionCache(int user, string feature);

		Dictionary<string, bool> GetUserPermissionCache(int user, string feature);

		/// <summary>
		/// The map's keys are the feature name followed by a CRUD type; each value says whether any
		/// of the user's roles grants that type.
		/// </summary>
		void SetUserPermissionCache(int user, string feature, Dictionary<string, bool> userPermissions);

		void ClearUserPermissionCache();
		}

	public interface IRoleToFeatureCacheEventSink
	{
		void Register();
		void Unregister();
	}
}
