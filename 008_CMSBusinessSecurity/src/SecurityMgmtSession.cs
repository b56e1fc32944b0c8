/*
 * Manages features and the permissions each role has on them. At startup, ComponentStartupPhase2
 * adds a feature row for every feature plugin and data-driven security model not yet stored. It
 * then seeds role-to-feature rows for just those new features from a DefaultPermissions.xml file
 * and the roles in the database. RegisterProcessStarted builds the RoleToFeatureCache, gives it an
 * event sink and hands it to RoleController; UpdateRoleToFeature uses that cache, so that call
 * must have run first. Create, update and delete write through RoleToFeatureDataSession, then fire
 * a ROLE_TO_FEATURE notification through a notification session resolved on first need.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using CMS.Business.Notification;
using CMS.Business.Process;
using CMS.Business.Security.Data;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Plugin;
using CMS.Business.DataDriven;
using CMS.Business.Feature.Data;
using CMS.Business.Feature.Shared;
using CMS.Business.Exceptions;
using CMS.Config;

namespace CMS.Business.Security
{
	/// <summary>
	/// Summary description for SecurityMgmtSession.
	/// </summary>
	public class SecurityMgmtSession : AMgmtSession, Security.Shared.ISecurityMgmtSession, ICoreComponent
	{
		/// <summary>
		/// Set only in RegisterProcessStarted and null until then.
		/// </summary>
		private IRoleToFeatureCache RoleToFeatureCache { get; set; }

		#region ICoreComponent Members

		public override String Name
		{
			get { return "SecurityMgmtSession"; }
		}

        public override bool ComponentStartupPhase1()
        {
            return true;
        }

		public override bool ComponentStartupPhase2()
		{
            PluginManager pm = new PluginManager();
            pm.InterfacePlugin = true;
            pm.PluginType = typeof(IFeaturePlugin);
            // Plugins are found by interface: each one implementing IFeaturePlugin is returned.
            System.Collections.ArrayList plugins = pm.GetPlugins();

            List<IFeature> currentFeatures = _featureDataSession.GetFeatures();

            // The dictionary already ignores case and the keys are also upper-cased, so 'Cases'
            // and 'CASES' count as duplicates and stop startup with a CMSException.
            Dictionary<String, IFeature> currentFeaturesDict = new Dictionary<string, IFeature>(StringComparer.InvariantCultureIgnoreCase);

            foreach (IFeature feature in currentFeatures)
            {
                if (currentFeaturesDict.ContainsKey(feature.Name.ToUpper()))
                    throw new CMSException("Duplicate feature name detected: " + feature.Name);

                currentFeaturesDict.Add(feature.Name.ToUpper(), feature);
            }

            // Features created in this run. The keys ignore case, so a plugin and a model whose
            // names differ only in case yield one feature.
            Dictionary<String, IFeature> featuresToAdd = new Dictionary<string, IFeature>(StringComparer.InvariantCultureIgnoreCase);

            // A case-sensitive dictionary, read back later with feature.Name, the same string used
            // to store it.
            Dictionary<String, bool> featureAllowByDefault = new Dictionary<string, bool>();
			
            // Add features from the plugins
            foreach (IFeaturePlugin plugin in plugins)
            {
                // A plugin whose feature is already stored or already queued is skipped. A new
                // feature row is written at once, not at the end of startup.
                if (!featuresToAdd.ContainsKey(plugin.Name)
                    && !currentFeaturesDict.ContainsKey(plugin.Name.ToUpper()))
                {
                    IFeature newFeature = _featureDataSession.CreateFeature(plugin.Name, plugin.Version);

                    featuresToAdd.Add(newFeature.Name, newFeature);

                    // Plugins implementing IFeaturePluginDisallowByDefault get false. Unless the
                    // permissions file names the feature, every role except Administrator then
                    // gets an empty row for it instead of the role's Default permissions.
                    featureAllowByDefault.Add(newFeature.Name, !(plugin is IFeaturePluginDisallowByDefault));
                }
            }

            // Hack removing the "Cases- Modify Archived" feature
            IFeature archivedForDeletion = (from x in currentFeatures
                                                where x.Name == "Cases- Modify Archived"
                                                select x).FirstOrDefault();
            // The name match is exact and case-sensitive, and it checks the list read before this
            // run's inserts.
            if (archivedForDeletion != null)
                _featureDataSession.DeleteFeature(archivedForDeletion.Name);

            // Add features from the data dricven models
            foreach (IDataDrivenModel ddModel in DDMdlCache.Instance.GetModels(true).Values)
            {
                // Only models that RoleController treats as security models become features; they
                // get version '1.0' and are always allowed by default.
                if (RoleController.Instance.IsSecurityModel(ddModel)
                    && !featuresToAdd.ContainsKey(ddModel.ModelName)
                    && !currentFeaturesDict.ContainsKey(ddModel.ModelName.ToUpper()))
                {
                    IFeature newFeature = _featureDataSession.CreateFeature(ddModel.ModelName, "1.0");

                    featuresToAdd.Add(newFeature.Name, newFeature);

                    featureAllowByDefault.Add(newFeature.Name, true);
                }
            }

            // Only features created in this run are seeded, so permissions stored for older
            // features stay as they are.
            CreateDefaultRolesToFeatures(featuresToAdd.Values.ToList<IFeature>(), featureAllowByDefault);

            FeatureCache cache = FeatureCache.Instance;

			 // Stored here so Notify does not need to resolve it later.
			 notificationSession = SessionResolver.Resolve<INotificationPullSource>("NotificationMgmtSession");

            return true;
        }

		public override void RegisterProcessStarted()
        {
			base.RegisterProcessStarted();

			// The cache gets this session, and the sink gets the shared pull notification proxy.
			// The same cache instance goes to RoleController and to RoleToFeatureCache.
			IRoleToFeatureCache cache = new RoleToFeatureCache(this);

			cache.EventSink = new RoleToFeatureServerCacheEvenkSink(cache, PullNotificationSessionProxy.Instance);

			RoleController.Instance.Cache = cache;

			RoleToFeatureCache = cache;
		}

		#endregion

		#region ISecurityMgmtSession Members

        public List<IFeature> GetFeatures()
		{
			try
			{
				return _featureDataSession.GetFeatures();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				// A failure is logged and rethrown as a CMSException that wraps the original.
				throw new CMSException("Failed to execute GetFeatures", ex);
			}
        }

        public IFeature CreateFeature(IDataDrivenModel model)
        {
            // A model that is not a security model gets no feature, and null is returned.
            if(!RoleController.Instance.IsSecurityModel(model))
                return null;
            

            List<IFeature> features = _featureDataSession.GetFeatures();
            foreach (IFeature f in features)
            {
                // The name match ignores case, so an existing feature is returned and no second
                // one is made.
                if (String.Compare(f.Name, model.ModelName, true) == 0)
                {
                    return f;
                }
            }

            IFeature newFeature = _featureDataSession.CreateFeature(model.ModelName, "1.0");
            
            List<IFeature> featuresToAdd = new List<IFeature>();
            featuresToAdd.Add(newFeature);

            // An empty allow map makes every role treat the new feature as allowed by default.
            CreateDefaultRolesToFeatures(featuresToAdd, new Dictionary<String, bool>());

            return newFeature;
        }

        public List<IRoleToFeature> GetRolesToFeatures()
        {
			try
			{
				return _roleToFeatureDataSession.GetRolesToFeatures();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to execute GetRolesToFeatures", ex);
			}
        }

		public List<IRoleToFeature> GetRolesToFeatures(Guid featureId)
		{
			try
			{
				return
					_roleToFeatureDataSession.GetRolesToFeatures(featureId);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to execute GetRolesToFeatures", ex);
			}
		}

		public IRoleToFeature GetRoleToFeature(Guid featureId, int roleId)
		{
			try
			{
				IRoleToFeature roleToFeature = _roleToFeatureDataSession.GetRoleToFeature(featureId, roleId);
				// A missing pair is created on demand with no CRUD types; this also persists it
				// and fires a notification. A failure there is wrapped a second time by the catch
				// below.
				if (roleToFeature == null)
					return CreateRoleToFeature(new RoleToFeature(roleId, featureId, new List<String>(0)));

				return roleToFeature;
			}
			catch (Exception ex)
			{
				string errMsg = String.Format("Failed to execute GetRoleToFeature for feature id {0} and role id {1}", featureId, roleId);
				CMSLogger.Logger.Error(errMsg, ex);
				throw new CMSException(errMsg, ex);
			}
		}

		public List<IRoleToFeature> GetRolesToFeatures(Int32 roleId)
		{
            try
            {
                List<IRoleToFeature> roleFeatures = _roleToFeatureDataSession.GetRolesToFeatures(roleId);

                // Back-fill happens only when the role has no rows at all: one empty row is then
                // created for each feature in FeatureCache. A role with at least one row gets
                // nothing for the features it lacks.
                if (roleFeatures.Count == 0)
                {
                    foreach (IFeature feature in FeatureCache.Instance.Features)
                    {
                        IRoleToFeature roleToFeature = new RoleToFeature(roleId, feature.Id, new List<String>(0));
                        roleFeatures.Add(CreateRoleToFeature(roleToFeature));
                    }
                }

                return roleFeatures;
            }
            catch (Exception ex)
            {
                string errMsg = String.Format("Failed to execute GetRoleToFeature for role id {0}", roleId);
                CMSLogger.Logger.Error(errMsg, ex);
                throw new CMSException(errMsg, ex);
            }
		}

		public IRoleToFeature CreateRoleToFeature(IRoleToFeature roleToFeature)
        {
            if (roleToFeature == null)
                throw new ArgumentNullException("roleToFeature");
			try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
				
                // A missing logon context stops the method before any write, since the
                // notification needs its UserId.
                if (context == null)
                    throw new CMSException("Could not get UserLogonContextHelper.LogonContext");

				IRoleToFeature newRTF = _roleToFeatureDataSession.CreateRoleToFeature(roleToFeature);

                // Fired as UPDATE, not CREATE; the sink handles both by calling UpdateOrAdd.
                // Unlike UpdateRoleToFeature, this method does not touch RoleToFeatureCache
                // directly.
                Notify(new ObjectEventArgs(NotificationClass.ROLE_TO_FEATURE,
							NotificationType.UPDATE, newRTF, context.UserId));
				
				return newRTF;
			}
            catch (Exception ex)
            {
                string errMsg = "Failed to execute CreateRoleToFeature";
                CMSLogger.Logger.Error(errMsg, ex);
                throw new CMSException(errMsg, ex);
            }
		}

		public IRoleToFeature UpdateRoleToFeature(IRoleToFeature roleToFeature)
        {
            if (roleToFeature == null)
                throw new ArgumentNullException("roleToFeature");
			try
			{
                UserLogonContext context = UserLogonContextHelper.LogonContext;

				IRoleToFeature updatedRTF = _roleToFeatureDataSession.UpdateRoleToFeature(roleToFeature);

				// A null result means nothing was updated, so no cache change or notification
				// follows.
				if (updatedRTF == null)
					return null;

				// The per-user permission data is dropped and the entry replaced here, so this
				// process's cache shows the change without waiting for the notification.
				RoleToFeatureCache.ClearUserPermissionCache();

				RoleToFeatureCache.UpdateOrAdd(updatedRTF);

                Notify(new ObjectEventArgs(NotificationClass.ROLE_TO_FEATURE, NotificationType.UPDATE, updatedRTF, context.UserId));

				return updatedRTF;
			}
			catch (Exception ex)
			{
                string errMsg = "Failed to execute UpdateRoleToFeature";
                CMSLogger.Logger.Error(errMsg, ex);
                throw new CMSException(errMsg, ex);
            }
		}

		public void DeleteRoleToFeature(IRoleToFeature roleToFeature)
		{
			try
			{
                UserLogonContext context = UserLogonContextHelper.LogonContext;

				// The delete is keyed on feature id and role id only. The DELETE notification
				// carries the object passed in, and the sink removes that object from its cache.
				_roleToFeatureDataSession.DeleteRoleToFeature(roleToFeature.FeatureId,
					roleToFeature.RoleId);

                Notify(new ObjectEventArgs(NotificationClass.ROLE_TO_FEATURE, NotificationType.DELETE, roleToFeature, context.UserId));
			}
			catch (Exception ex)
			{
				string errMsg = String.Format("Failed to execute DeleteRoleToFeature");
				CMSLogger.Logger.Error(ex);
				throw new CMSException(errMsg, ex);
			}
		}

        private void Notify(ObjectEventArgs eventArgs)
        {
            // Resolved here when startup has not already set it.
            if (notificationSession == null)
            {
                notificationSession = SessionResolver.Resolve<INotificationPullSource>("NotificationMgmtSession");
            }
            notificationSession.Fire(eventArgs);
        }

		#endregion

        private INotificationPullSource notificationSession = null;

        private FeatureDataSession _featureDataSession = new FeatureDataSession();

        /// <summary>
        /// One role's CRUD types for one feature. A FeatureName of 'Default' stands for every
        /// feature that has no entry of its own.
        /// </summary>
        class DefaultFeaturePermissions
        {
            public String FeatureName { get; set; }

            public String RoleName { get; set; }

            public IList<String> CrudTypes { get; set; }
        }

        private Dictionary<String, List<DefaultFeaturePermissions>> GetDefaultRoleToFeatureMappings()
        {
            Dictionary<String, List<DefaultFeaturePermissions>> roleToFeatureToDefaultPermissions
                = new Dictionary<string, List<DefaultFeaturePermissions>>(StringComparer.InvariantCultureIgnoreCase);

            // The schema root comes from configuration and is empty when unset. The search covers
            // all subdirectories, and when several DefaultPermissions.xml files exist, only the
            // first path returned is read.
            string rootDirectory=CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", String.Empty);
            string[] filePaths = Directory.GetFiles(rootDirectory, "DefaultPermissions.xml", SearchOption.AllDirectories);
            if (filePaths.Length == 0)
            {
                CMSLogger.Logger.Warn("Could not find the default user permissions file at " + rootDirectory);
                return roleToFeatureToDefaultPermissions;
            }
            XmlDocument doc = new XmlDocument();

            doc.Load(filePaths[0]);

            string xmlString = "//role";
            // Role elements are taken from anywhere in the document, not just from under the root.
            XmlNodeList roles = doc.SelectNodes(xmlString);

            foreach (XmlNode xmlRole in roles)
            {
                XmlAttribute roleName = xmlRole.Attributes["name"];

                // Every element child of a role is read as a feature and must carry a name attribute.
                foreach (XmlNode xmlFeature in xmlRole.ChildNodes)
                {
                    if (xmlFeature.NodeType != XmlNodeType.Element)
                        continue;

                    DefaultFeaturePermissions dfp = new DefaultFeaturePermissions();
                    dfp.RoleName = roleName.Value;

                    XmlAttribute featureName = xmlFeature.Attributes["name"];
                    dfp.FeatureName = featureName.Value;

                    dfp.CrudTypes = new List<String>();

                    foreach( XmlNode xmlCrud in xmlFeature.ChildNodes)
                    {
                        if(xmlCrud.Name != "crud")
                            continue;

                        XmlAttribute attrType = xmlCrud.Attributes["type"];
                        XmlAttribute attrValue = xmlCrud.Attributes["value"];

                        // The crud type is matched against CrudTypes.Types ignoring case and
                        // stored in that list's spelling; an unknown type is skipped without
                        // parsing its value. Boolean.Parse accepts only 'true' or 'false', in any
                        // case, and throws on anything else; only true adds the type.
                        foreach(string type in CrudTypes.Types)
                            if(String.Compare(type, attrType.Value,true) == 0)
                            {
                                if(Boolean.Parse(attrValue.Value)) 
                                    dfp.CrudTypes.Add(type);
                                break;
                            }
                    }

                    // Role names ignore case here, so entries for 'editor' and 'Editor' join one
                    // list.
                    if (!roleToFeatureToDefaultPermissions.ContainsKey(dfp.RoleName))
                    {
                        roleToFeatureToDefaultPermissions.Add(dfp.RoleName, new List<DefaultFeaturePermissions>() { dfp });
                    }
                    else
                    {
                        roleToFeatureToDefaultPermissions[dfp.RoleName].Add(dfp);
                    }
                }
            }

            return roleToFeatureToDefaultPermissions;
        }

        /// <summary>
        /// Returns null instead of throwing when the model cache cannot supply the id.
        /// </summary>
        private IDataDrivenModel TryGetModel(String modelId)
        {
            try
            {
                return DDMdlCache.Instance.GetModel(modelId);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private RoleToFeatureDataSession _roleToFeatureDataSession = new RoleToFeatureDataSession();


        private void CreateDefaultRolesToFeatures(List<IFeature> features,
            Dictionary<String, bool> featuresAllowByDefault)
        {
            Dictionary<String, List<DefaultFeaturePermissions>> roleToFeatureToDefaultPermissions 
                = GetDefaultRoleToFeatureMappings();

            Dictionary<String, int> rolesWithIds = _roleToFeatureDataSession.GetUserRoles();

            // Copied into a case-insensitive dictionary so that role lookups, including
            // 'Administrator', ignore case.
            rolesWithIds = new Dictionary<string, int>(rolesWithIds, StringComparer.InvariantCultureIgnoreCase);
            IList<string> defaultPermission = new List<string>() { "CREATE", "READ", "UPDATE", "DELETE" };

            // Administrator gets full CRUD on every feature only when the file has no
            // Administrator entry at all. An Administrator entry without a Default feature adds no
            // fallback.
            if(!roleToFeatureToDefaultPermissions.ContainsKey("Administrator"))
            {
                DefaultFeaturePermissions dfp = new DefaultFeaturePermissions();
                dfp.FeatureName = "Default";
                dfp.RoleName = "Administrator";
                dfp.CrudTypes = new List<String>()  { "CREATE", "READ", "UPDATE", "DELETE" };
                roleToFeatureToDefaultPermissions.Add("Administrator", new List<DefaultFeaturePermissions>() { dfp });
            }


            foreach (KeyValuePair<String, int> roleWithId in rolesWithIds)
            {
                // An empty Default, used when the role is absent from the file and as the result
                // for features not allowed by default.
                DefaultFeaturePermissions defaultPermissions = new DefaultFeaturePermissions();
                defaultPermissions.RoleName = roleWithId.Key;
                defaultPermissions.FeatureName = "Default";
                defaultPermissions.CrudTypes = new List<string>();

                List<DefaultFeaturePermissions> defaultFeaturePermissions = null;

                if (roleToFeatureToDefaultPermissions.ContainsKey(roleWithId.Key))
                {
                    defaultFeaturePermissions = roleToFeatureToDefaultPermissions[roleWithId.Key];
                }
                else
                {
                    defaultFeaturePermissions = new List<DefaultFeaturePermissions>() { defaultPermissions };
                }

                // The keys compare with case, and two entries for the same feature under one role
                // make ToDictionary throw.
                Dictionary<String, DefaultFeaturePermissions> featureToDefaultFeaturePermissions =
                    defaultFeaturePermissions.ToDictionary(x => x.FeatureName, x => x);

                // Used if there is not a default permission for a feature
                DefaultFeaturePermissions defaultPermissionsForWholeRole = null;

                if (featureToDefaultFeaturePermissions.ContainsKey("Default"))
                {
                    defaultPermissionsForWholeRole = featureToDefaultFeaturePermissions["Default"];
                }

                foreach (IFeature feature in features)
                {
                    // Names missing from the map are allowed by default.
                    Boolean allowed = true;
                    if (!featuresAllowByDefault.TryGetValue(feature.Name, out allowed))
                        allowed = true;

                    DefaultFeaturePermissions saveThisOne = null;

                    // Example: if role Editor has a file entry Default={READ}, a feature with its
                    // own entry uses that entry. Otherwise an allowed feature gets READ and a
                    // disallowed one gets an empty row; Administrator would still get READ. A role
                    // without a Default entry gets no row for features lacking their own entry.
                    if (featureToDefaultFeaturePermissions.ContainsKey(feature.Name))
                    {
                        saveThisOne = featureToDefaultFeaturePermissions[feature.Name];
                    }
                    else if (defaultPermissionsForWholeRole != null)
                    {
                        // The comparison with "Administrator" ignores case.
                        if (allowed || String.Compare(roleWithId.Key, "Administrator", true) == 0)
                            saveThisOne = defaultPermissionsForWholeRole;
                        else
                            saveThisOne = defaultPermissions;
                    }

                    if (saveThisOne != null)
                    {
                        IRoleToFeature roleToFeature = new RoleToFeature(roleWithId.Value, 
                            feature.Id, saveThisOne.CrudTypes);

                        // Each pair is written directly, with no notification fired.
                        _roleToFeatureDataSession.CreateRoleToFeature(roleToFeature);
                    }
                }
            }
        }

		public void CheckUserIsAuthorizedForFeature(string featureName, IList<string> operations, int userId)
		{
		    // Delegates entirely to RoleController, which decides what a failed check does.
		    RoleController.Instance.Check(featureName, operations, userId);
		}
	}
}
