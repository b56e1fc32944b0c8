/*
 * Resolves, caches and persists attributes of data-driven models and their infos. Attribute
 * lookups by name, role, label or dotted path feed most other helpers: summary descriptors,
 * alerts, stripping, dependency walks and SQL command building. Nearly all derived answers live in
 * static concurrent or plain dictionaries keyed by model ID, attribute identifier or a composed
 * string. Those answers stay until ClearLookups or ClearAttributeLookup evicts them, so model
 * definition changes are only seen after one of those runs. Remote loads and saves go through the
 * session held by the Instance singleton, which is resolved when the class is first initialised.
 */
namespace CMS.Business.DataDriven {
	using System;
	using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Data;
	using System.Globalization;
	using System.IO;
    using System.Text;
	using System.Text.RegularExpressions;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading.Tasks;
	using CMS.Business.Util;
	using CMS.Business.Client;
	using CMS.Business.Case;
	using CMS.Business.Archive.Util;
	using CMS.Business.Configuration;
	using CMS.Business.DataDriven.Case;
	
	using log4net;
    using CMS.Cache;
    using CMS.Config;
    using System.Linq;
    using CMS.Business.User;
    using CMS.Domain;

	/// <summary>
	/// Mixes static helpers with a small instance surface (Session, Alert, FindInfo,
	/// FindByPrimaryKey, FindEntityInvolvement, FindAllInfo) reached through Instance. Because the
	/// caches are static and process-wide, every caller shares the same answers, including answers
	/// computed from the first info or argument seen for a model.
	/// </summary>
	public class EntityUtil {
        /// <summary>
        /// Quote characters accepted around a variable name in a formula. GetVariables,
        /// GetAttributesByProperty and GetAttributeModelsByProperty join them into a regex
        /// character class, so 'Status', "Status" and the typographic forms are all replaced by the
        /// same variable value.
        /// </summary>
        public static readonly char[] QUOTATIONS = new char[] { '\"', '\'', '`', '´', '‘', '’', '“', '”' };
        /// <summary>
        /// Orders models by ModelName using string.CompareTo, which is culture-sensitive.
        /// AggregateModels sorts its cached lists with it. A null ModelName on the left-hand model
        /// throws.
        /// </summary>
        public class DataDrivenModelComparer : IComparer<IDataDrivenModel> {
            public int Compare(IDataDrivenModel x, IDataDrivenModel y) {
                return x.ModelName.CompareTo(y.ModelName);
            }
        }

		/// <summary>
		/// Adapts a plain value to IDataDrivenAttribute with no model. The dotted-path GetAttribute
		/// returns one of these when a path segment reaches a user info, so callers of that
		/// overload must allow Model to be null.
		/// </summary>
		private class NonDataDrivenAttribute : IDataDrivenAttribute {
			public IDataDrivenAttributeModel Model { get { return null; } }
			public object Value { get { return value; } set { this.value = value; } }
            /// <summary>
            /// Writes to IsDirty are ignored, so SetDirty and DirtyAll leave a wrapper reporting
            /// clean and it never takes part in update building.
            /// </summary>
            public bool IsDirty { get { return false; } set { /* nop */ } }

            private object value = null;

			public NonDataDrivenAttribute(object value) {
				this.value = value;
			}
		}
		
		/// <summary>
		/// Caption for the undertaking summary line. AddBackwardCompatibleCaseAttributes fills it
		/// lazily from remote configuration and tries again on the next call while it is still null
		/// or empty.
		/// </summary>
		public static string UNDERTAKING_TEXT = null;

		public static EntityUtil Instance { get { return instance; } }
		/// <summary>
		/// Created during static initialisation of the class; its constructor resolves the session
		/// and reads KnownDataDrivenEntities.ALL as it stands at that moment.
		/// </summary>
		private static EntityUtil instance = new EntityUtil();

		/// <summary>
		/// Key looked up in an attribute model's Attributes. IsAlwaysAvailable treats the attribute
		/// as always available only when the stored value equals "True", ignoring case.
		/// </summary>
		private static string ALWAYS_AVAILABLE_PROPERTY = "always.available";
		
		/// <summary>
		/// Evicts one model's entries from the name, label and role lookups, which are keyed by
		/// model ID. The date/time classification lists hold attribute identifiers with no model
		/// key, so they are emptied completely. The IsAttribute, strip and summary caches are left
		/// as they are; ClearLookups resets those.
		/// </summary>
		public static void ClearAttributeLookup(IDataDrivenModel model) {
            ATTRIBUTEMODEL_LOOKUP.Remove(model.ID);
            ATTRIBUTEMODEL_LABEL_LOOKUP.Remove(model.ID);
            ATTRIBUTE_ROLE_LOOKUP.Remove(model.ID);

            // Both lists are emptied because an identifier cannot be traced back to its model
            // here.
            ATTRIBUTE_DATEANDTIME_LOOKUP.Clear();
            ATTRIBUTE_NOTDATEANDTIME_LOOKUP.Clear();
        }

        /// <summary>
        /// Resets the derived lookups so they are rebuilt from current model definitions, then
        /// repopulates the known entity list from the model cache. ModelAttributeToIdAttributes,
        /// ModelToEntityAttributeMap, AttributeDependencies, SingleMatterTypeCategory and domain
        /// are not touched here and keep their values.
        /// </summary>
        public static void ClearLookups() {
            CalculatedAttributeValidatorCache.Reset();

            ATTRIBUTEMODEL_LOOKUP.Clear();
            ATTRIBUTEMODEL_LABEL_LOOKUP.Clear();
            ATTRIBUTE_ROLE_LOOKUP.Clear();

            ATTRIBUTE_DATEANDTIME_LOOKUP.Clear();
            ATTRIBUTE_NOTDATEANDTIME_LOOKUP.Clear();

            UnstrippableAttributeDependencies.Clear();
			StrippedModelsCache.Clear();
            StrippedModelAttributesCache.Clear();

            AllModelCache.Clear();
            One2OneJoinsCache.Clear();

            DEFAULT_VALUE_CACHE.Clear();

            ATTRIBUTE_ISSUMMARY_LOOKUP.Clear();
            ATTRIBUTEMODEL_ISSUMMARY_LOOKUP.Clear();
            ATTRIBUTE_ISATTRIBUTE_LOOKUP.Clear();
            ATTRIBUTE_ISATTRIBUTEWITHLABEL_LOOKUP.Clear();
            CachedGroupAttributes.Clear();
            ContextAttributesCache.Clear();
            // Set to null rather than cleared so that RequiresPadding rebuilds the whole used-by
            // map on its next call.
            MODEL_USED_BY = null;
            MODEL_REQUIRES_PADDING.Clear();

            // ALL must be empty first because PopulateKnownModels returns at once whenever ALL
            // already holds entries.
            KnownDataDrivenEntities.ALL.Clear();
            PopulateKnownModels(new List<Business.DataDriven.IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values));

            ALERT_MODELS.Clear();
            AGGREGATE_MODELS.Clear();
            IS_AGGREGATE_MODEL.Clear();
		}

		/// <summary>
		/// Resolved once by the private constructor. Every instance lookup and the static Create,
		/// Update, GetSummaryAttributes and Alert paths go through Instance.Session, so replacing
		/// it through the setter redirects all of them.
		/// </summary>
		private IDataDrivenEntityMgmtSession session = null;
		public IDataDrivenEntityMgmtSession Session { get { return session; } set { session = value; } }

        /// <summary>
        /// Columns that UpdateCommands writes even when the matching attribute is not dirty. The ID
        /// attribute itself is handled separately, so in practice this forces the timestamp column
        /// into each update.
        /// </summary>
        public static readonly string[] MANDATORY_COLUMNS = new string[] { "id", KnownEntityAttributeRoles.TIMESTAMP, };

        /// <summary>
        /// Names that the Strip overloads add back when allowForMandatory is set, and that CanStrip
        /// refuses to strip. Matching goes through IsAttribute, so an entry matches an attribute's
        /// name or any of its role or id aliases. Duplicate entries are harmless because
        /// IsAttribute only checks membership.
        /// </summary>
        public static readonly List<string> MANDATORY_ATTRIBUTES = new List<string>() { 
            "id",
            "name",
            "acl",
            "reference",
            "casedate",

            "fkid",
            "pkid",
            "timestamp",

            // Dependent VMs!
            "MatterNumberPrefix",
            KnownEntityAttributeRoles.TIMESTAMP,
            "court",
            "closed",
            "matterName",
            "division",
            "FeeEarner",
            "ActingPerson",
            "assistingPerson",
            "comment",
            "accounts.status",
            "accounts.estimatedfees",
            "accounts.estimateddisbursements",
            "BillingContact",
            KnownEntityAttributeRoles.CREATED_BY,
            KnownEntityAttributeRoles.MODIFIED_BY,

            KnownEntityAttributeRoles.CREATED_DATE,
            KnownEntityAttributeRoles.MODIFIED_DATE,
            KnownDocumentAttributeRoles.FSID,
            KnownDocumentAttributeRoles.INFOID,
            KnownDocumentAttributeRoles.FOLDERID,
            KnownDocumentAttributeRoles.VERSION,
            KnownDocumentAttributeRoles.OWNER,
            KnownDocumentAttributeRoles.OWNERMACHINE,
            KnownDocumentAttributeRoles.CREATED,
            KnownDocumentAttributeRoles.MODIFIED,
            KnownDocumentAttributeRoles.DELETED,
            KnownDocumentAttributeRoles.ACL,
        };

        public static readonly List<string> MANDATORY_DEEPS = new List<string> { 
            KnownContactAttributeRoles.BUSINESSTYPE
        };

        /// <summary>
        /// Attribute identifier to the aliases IsAttribute accepts besides the name: the values of
        /// the role and "id" keys, split on ';'. Filled lazily, and the fill is idempotent when two
        /// threads race.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> ModelAttributeToIdAttributes = new ConcurrentDictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Attribute identifier to that attribute's name plus every attribute its formulas reach
        /// transitively, as computed by AddUnstripableAttributes.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> UnstrippableAttributeDependencies = new ConcurrentDictionary<string,List<string>>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Key is the model ID followed by ';' and each requested attribute name in sorted order;
		/// the value is the stripped deep copy handed out for that request.
		/// </summary>
		private static ConcurrentDictionary<string, IDataDrivenModel> StrippedModelsCache = new ConcurrentDictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Same key as StrippedModelsCache; holds the final attribute list after mandatory and
        /// unstrippable names were added, which Strip hands back through its ref parameter.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> StrippedModelAttributesCache = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keyed by ModelName with the default case-sensitive comparer: the model followed by
        /// models reached through fast one-to-one joins. One2OneJoinsCache holds the matching SQL
        /// join fragments under the same key.
        /// </summary>
        private static ConcurrentDictionary<string, List<IDataDrivenModel>> AllModelCache = new ConcurrentDictionary<string, List<IDataDrivenModel>>();
        private static ConcurrentDictionary<string, List<string>> One2OneJoinsCache = new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// Key is the SQL class name, ':' and the raw DefaultValue text. The CurrentCulture
        /// comparer is case-sensitive, so default values differing only in case are cached
        /// separately.
        /// </summary>
        private static ConcurrentDictionary<string, object> DEFAULT_VALUE_CACHE = new ConcurrentDictionary<string, object>(StringComparer.CurrentCulture);

		/// <summary>
		/// Runs once for the singleton; the session it resolves becomes the default for every
		/// instance call.
		/// </summary>
		private EntityUtil() {
			session = Util.SessionResolver.Resolve(typeof(IDataDrivenEntityMgmtSession), DataDrivenEntityConstants.SESSIONNAME) as IDataDrivenEntityMgmtSession;

            // Seeds every already-known entity as needing padding, so RequiresPadding skips the
            // used-by computation for them.
            foreach (var model in KnownDataDrivenEntities.ALL)
                MODEL_REQUIRES_PADDING[model] = true;
		}

		/// <summary>
		/// True as soon as one attribute model is user-defined or overlayed; a model with no
		/// attribute models gives false.
		/// </summary>
		public static bool Overlayed(IDataDrivenModel model) {
			foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
				if (attributeModel.UserDefined || attributeModel.Overlayed)
					return true;
			return false;
		}

        /// <summary>
        /// Model ID to attribute name to summary flag. IsSummaryDisplay stores only constant
        /// answers; formula results are evaluated per info and never stored.
        /// </summary>
        private static ConcurrentDictionary<string, ConcurrentDictionary<string, bool>> ATTRIBUTE_ISSUMMARY_LOOKUP = new ConcurrentDictionary<string, ConcurrentDictionary<string, bool>>();
        /// <summary>
        /// Attribute identifier to the model-level summary flag, where any non-false value counts
        /// as true without evaluation.
        /// </summary>
        private static ConcurrentDictionary<string, bool> ATTRIBUTEMODEL_ISSUMMARY_LOOKUP = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// Outer key is the sorted requested names joined with ':'; inner key is the attribute
        /// identifier; value is the IsAttribute answer without label matching.
        /// </summary>
        private static ConcurrentDictionary<string, ConcurrentDictionary<string, bool>> ATTRIBUTE_ISATTRIBUTE_LOOKUP = new ConcurrentDictionary<string, ConcurrentDictionary<string, bool>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Same keys as ATTRIBUTE_ISATTRIBUTE_LOOKUP, but holds answers reached through label.title
        /// matching.
        /// </summary>
        private static ConcurrentDictionary<string, ConcurrentDictionary<string, bool>> ATTRIBUTE_ISATTRIBUTEWITHLABEL_LOOKUP = new ConcurrentDictionary<string, ConcurrentDictionary<string, bool>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// GetGroupAttributes results keyed "modelId:groupName:includeNonGrouped"; copies go in and
        /// out so callers cannot change the cached list.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> CachedGroupAttributes = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// ContextAttributes results per model ID; the list object itself is returned to callers.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> ContextAttributesCache = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Referenced model ID to the IDs of models whose attribute SqlClass names it under
        /// "model". Null until RequiresPadding first needs it.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> MODEL_USED_BY = null;
        /// <summary>
        /// Memoised RequiresPadding answers per model ID, false answers included.
        /// </summary>
        private static ConcurrentDictionary<string, bool> MODEL_REQUIRES_PADDING = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Model ID to the names of attributes whose "alert" property evaluates true on a blank
        /// instance.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> ALERT_MODELS = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// AggregateModels results keyed "modelId.True" or "modelId.False" by the includeObsolete
        /// flag.
        /// </summary>
        private static ConcurrentDictionary<string, List<IDataDrivenModel>> AGGREGATE_MODELS = new ConcurrentDictionary<string, List<IDataDrivenModel>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// IsAggregateModel answers per model ID; the includeObsolete flag is not part of the key,
        /// so the first caller's flag decides for later calls.
        /// </summary>
        private static ConcurrentDictionary<string, bool> IS_AGGREGATE_MODEL = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        // NOTE: zero time to avoid milliseconds vs. tick mismatch
        public static DateTime MIN_VALUE = new DateTime(1900, 1, 1, 0, 0, 0, 0).Date;

        /// <summary>
        /// Model ID to a blank instance from MakeInstance(false), used only as an indexer to find
        /// attribute models by name. This is a plain Dictionary, unlike most caches here.
        /// </summary>
        private static Dictionary<string, IDataDrivenInfo> ATTRIBUTEMODEL_LOOKUP = new Dictionary<string, IDataDrivenInfo>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Model ID to label.title text to attribute name, filled by GetAttribute when it matches
        /// by label.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> ATTRIBUTEMODEL_LABEL_LOOKUP = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Model ID to role to attribute name, filled by GetAttributeByRole on each successful
        /// scan.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> ATTRIBUTE_ROLE_LOOKUP = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Attribute identifiers already classified by IsDateAndTimeDateAttribute. Plain lists, so
        /// membership checks are linear in the number of classified attributes.
        /// </summary>
        private static List<string> ATTRIBUTE_DATEANDTIME_LOOKUP = new List<string>();
        private static List<string> ATTRIBUTE_NOTDATEANDTIME_LOOKUP = new List<string>();
        /// <summary>
        /// Model ID to the name of its first one-to-one attribute whose UI model is the entity
        /// model; shared by both GetAggregatedEntityAttribute overloads.
        /// </summary>
        private static ConcurrentDictionary<string, string> ModelToEntityAttributeMap = new ConcurrentDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Null means not yet computed, empty means case models span several categories or there
        /// are none, and any other value is the single category found.
        /// </summary>
        private static string SingleMatterTypeCategory = null;
		/// <summary>
		/// Domain configuration fetched on first use by AddBackwardCompatibleCaseAttributes; it
		/// supplies the singular case wording for the case date label.
		/// </summary>
		private static IDomain domain = null;
        /// <summary>
        /// GetDependents results per attribute identifier: names of the attributes that reference
        /// it.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> AttributeDependencies = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static string ASYNC_ON_THREAD_CONFIG = "async.on.thread";
        public static bool ASYNC_ON_THREAD_CONFIG_DEFAULT = true;
        public static string ASYNC_ON_THREAD_QUEUE_SLEEP = "async.on.thread.sleep";
        public static int ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT = 15000;
        public static int ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT = 5000;
        public static string ASYNC_ON_THREAD_QUEUE_CHOKE = "async.on.thread.choke";
        public static int ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT = 0;
        public static string ASYNC_ON_THREAD_QUEUE_MAX_ITERATION = "async.on.thread.max.iteration";
        public static int ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT = 10;

        /// <summary>
        /// Decides whether text replacement pads a model's values. The answer is true outright when
        /// "cms.textreplacement.pad.everything" is configured false, or when the ID ends with
        /// "Context". Otherwise padding is needed when the model is used by another model that is
        /// itself used by someone. Example: A has SqlClass model=B and B has SqlClass model=C. Then
        /// B is used by A and C is used by B. For C, its user B is a key in the map, so the answer
        /// is true; for B, its user A is not a key, so the answer is false.
        /// </summary>
        public static bool RequiresPadding(string modelId) {
            // The setting defaults to true, so the early return happens only when it is explicitly
            // turned off.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.textreplacement.pad.everything", true))
                return true;

            // PAD ALL CONTEXT MODELS BY DEFAULT
            if (modelId.EndsWith("Context"))
                return true;

            // BUILD lOOKUP OF MODELS USED BY
            // WHERE A MODEL IS USED BY A MODEL
            // WITH A SQL MODEL 
            if (MODEL_USED_BY == null) {
                // Builds the used-by map once across all models, adding each referencing model ID
                // at most once per referenced model.
                MODEL_USED_BY = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                lock (MODEL_USED_BY) {
                    foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values) {
                        foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
                            if (attributeModel.SqlClass != null && attributeModel.SqlClass.Attributes.ContainsKey("model")) {
                                string usedModelId = attributeModel.SqlClass.Attributes["model"] as string;
                                if (!MODEL_USED_BY.ContainsKey(usedModelId))
                                    MODEL_USED_BY[usedModelId] = new List<string>();

                                // Case-insensitive so that IDs differing only in case are recorded
                                // once.
                                if (!MODEL_USED_BY[usedModelId].Contains(model.ID, StringComparer.CurrentCultureIgnoreCase))
                                    MODEL_USED_BY[usedModelId].Add(model.ID);
                            }
                        }
                    }
                }
            }

            // DOES THIS MODEL NEED TO BE PADDED?
            // EASIER TO LOOKUP THAN TO COMPUTE
            if (!MODEL_REQUIRES_PADDING.ContainsKey(modelId)) {
                // Defaults to false: a model nobody references, or referenced only by models
                // nobody references, needs no padding.
                bool requires = false;

                // WE NEED TO PAD IF WE ARE USED BY A MODEL THAT
                // IS USED BY A MODEL WITH A SQL MODEL
                if (MODEL_USED_BY.ContainsKey(modelId)) {
                    // One referencing model that is itself referenced is enough, so the scan stops
                    // at the first hit.
                    foreach (string usedBy in MODEL_USED_BY[modelId]) {
                        if (MODEL_USED_BY.ContainsKey(usedBy)) {
                            requires = true;
                            break;
                        }
                    }
                }

                // The answer is stored even when false, so the scan happens once per model ID
                // until ClearLookups runs.
                MODEL_REQUIRES_PADDING[modelId] = requires;
            }
            return MODEL_REQUIRES_PADDING[modelId];
        }

        /// <summary>
        /// Builds the audit table name as "Audit_" plus the name of the audit type reported by the
        /// attribute's SQL type factory. For example, a factory whose ToAuditType returns a type
        /// named DateTime gives Audit_DateTime.
        /// </summary>
        public static string AuditTable(IDataDrivenModel model, IDataDrivenAttributeModel attribute) {
            ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[attribute] as ISqlTypeFactoryEx;
            // Factories that do not implement the extended interface fall back to the string audit
            // table.
            string auditType = factory == null ? "String" : factory.ToAuditType(string.Empty).Name;
            return string.Format("Audit_{0}", auditType);
        }

        /// <summary>
        /// Finds the model that contains the specified attribute
        /// If no such case exists return the specified model
        /// 
        /// NOTE: This is a patch for Site Information (fields on Deal as opposed to Site)
        /// NOTE: and is not really DD as it falls outside of the model structure (DD limitation)
        /// </summary>
        /// <param name="attributeName">the attribute to look for</param>
        /// <param name="model">the model</param>
        /// <param name="concrete">true - the model will only be replaced with another with its name (table) set, has no effect when looking at the passed in model (this is the first time the model is checked)</param>
        /// <returns>model with the specified attribute</returns>
        public static IDataDrivenModel GetVirtualModel(string attributeName, IDataDrivenModel model, bool concrete = false) {
            // Starts from the given model and replaces it only when a fragment table lists the
            // attribute.
            IDataDrivenModel virtualModel = model;
            // ModelAttributeTable maps each fragment table key to the attribute names it stores;
            // the first key whose list contains the name decides.
            foreach (string sqlName in model.ModelAttributeTable.Keys) {
                // ANY CHANGE MAY ALTER THE CONCRETE INDEX HANDLING
                // SO PLEASE KEEP THIS COMMENT AS A REMINDER
                if (model.ModelAttributeTable[sqlName].Contains(attributeName)) {
                    // The fragment key is itself resolved as a model. When that fails, or when
                    // concrete is set and it has no SqlName, the input model is kept.
                    IDataDrivenModel concreteModel = DDMdlCache.Instance.GetModel(sqlName);
                    if (concreteModel != null && (!concrete || !string.IsNullOrWhiteSpace(concreteModel.SqlName)))
                        virtualModel = concreteModel;
                    // Stops at the first matching table even when its model was rejected, so later
                    // tables are never tried.
                    break;
                }
            }
            return virtualModel;
        }

		/// <summary>
		/// Finds the model that contains the specified attribute
		/// If no such case exists return the specified model
		/// </summary>
		/// <param name="attributeName">the attribute to look for</param>
		/// <param name="model">the model</param>
		/// <returns>model with the specified attribute</returns>
		public static IDataDrivenModel GetVirtualModel(IDataDrivenAttribute attribute, IDataDrivenModel model, bool concrete = false) { return attribute == null ? null : GetVirtualModel(attribute.Model.Name, model, concrete); }
		/// <summary>
		/// Unlike the info overload this reads the name directly; both return null, not the input
		/// model, when the attribute is null.
		/// </summary>
		public static IDataDrivenModel GetVirtualModel(IDataDrivenAttributeModel attribute, IDataDrivenModel model, bool concrete = false) { return attribute == null ? null : GetVirtualModel(attribute.Name, model, concrete); }

		/// <summary>
		/// Splits the "role" value on ';' without trimming, so "a; b" yields "a" and " b". A model
		/// without a role key gives an empty array.
		/// </summary>
		public static string[] GetRoles(IDataDrivenAttributeModel attributeModel) {
			if (!attributeModel.Attributes.ContainsKey("role"))
				return new string[] { };
			return attributeModel.Attributes["role"].ToString().Split(';');
		}

		/// <summary>
		/// Resolves an attribute model by name through a cached blank instance of the model, so the
		/// instance indexer's own name matching applies. With includeLabel, a name that fails is
		/// retried as a label.title caption, first through the cached label map and then by
		/// scanning. A null model gives null.
		/// </summary>
		public static IDataDrivenAttributeModel GetAttribute(string name, IDataDrivenModel model, bool includeLabel = false) {
			if (model == null)
				return null;

			// The blank instance is built once per model ID and reused until ClearAttributeLookup
			// or ClearLookups evicts it.
			if (!ATTRIBUTEMODEL_LOOKUP.ContainsKey(model.ID))
				ATTRIBUTEMODEL_LOOKUP[model.ID] = model.MakeInstance(false);

			// Null when the instance could not be built or the name is unknown; otherwise the
			// model behind the matching attribute.
			IDataDrivenAttributeModel attributeModel = ATTRIBUTEMODEL_LOOKUP[model.ID] != null ? ATTRIBUTEMODEL_LOOKUP[model.ID][name] == null ? null : ATTRIBUTEMODEL_LOOKUP[model.ID][name].Model : null;
			if (includeLabel && attributeModel == null) {
                // A previously learned label is mapped back to its attribute name before any scan.
                if (ATTRIBUTEMODEL_LABEL_LOOKUP.ContainsKey(model.ID) && ATTRIBUTEMODEL_LABEL_LOOKUP[model.ID].ContainsKey(name)) {
                    // The recursive call passes no label flag, so it resolves by name only and
                    // cannot recurse again.
                    attributeModel = GetAttribute(ATTRIBUTEMODEL_LABEL_LOOKUP[model.ID][name], model);
                }

                if (attributeModel == null) {
                    if (!ATTRIBUTEMODEL_LABEL_LOOKUP.ContainsKey(model.ID))
                        ATTRIBUTEMODEL_LABEL_LOOKUP[model.ID] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                    // Scans the live attribute model list of the model passed in, not the cached
                    // instance.
                    List<IDataDrivenAttributeModel> models = model.AttributeModels;

                    // Runs in parallel; the first thread to match records and stops the loop. When
                    // several attributes share a caption, which one is returned does not follow
                    // list order.
                    Parallel.For(0, models.Count, (i, loopState) => {
                        if (attributeModel != null)
                            return;

                        // Caption comparison ignores case, so "Client name" finds an attribute
                        // titled "Client Name".
                        if (models[i].UiControl != null && models[i].UiControl.Attributes.ContainsKey("label.title") && string.Compare(Convert.ToString(models[i].UiControl.Attributes["label.title"]), name, true) == 0) {
                            attributeModel = models[i];

                            // Remembers the caption so the next lookup skips the scan.
                            ATTRIBUTEMODEL_LABEL_LOOKUP[model.ID][name] = attributeModel.Name;

                            loopState.Stop();
                        }
                    });
                }
			}
			return attributeModel;
		}

		/// <summary>
		/// Finds the attribute on an info whose "role" property lists the role, or whose name
		/// equals it, ignoring case. The first match is cached as role to attribute name per model.
		/// Example: attribute Opened with role "CaseDate;start" is returned for "casedate", and
		/// "casedate" then maps to Opened. A cached name that no longer resolves falls through to a
		/// fresh scan.
		/// </summary>
		public static IDataDrivenAttribute GetAttributeByRole(string role, IDataDrivenInfo info) {
            // Fast path: a cached role name is turned back into the attribute on this info.
            if (ATTRIBUTE_ROLE_LOOKUP.ContainsKey(info.ModelId) && ATTRIBUTE_ROLE_LOOKUP[info.ModelId].ContainsKey(role)) {
                IDataDrivenAttribute rv = GetAttribute(ATTRIBUTE_ROLE_LOOKUP[info.ModelId][role], info);
                if (rv != null) {
                    return rv;
                }
            }

            // The per-model map must exist before the scan writes into it.
            if (!ATTRIBUTE_ROLE_LOOKUP.ContainsKey(info.ModelId))
                ATTRIBUTE_ROLE_LOOKUP[info.ModelId] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			// Attributes are scanned in info order, so the first attribute carrying the role wins.
			foreach (IDataDrivenAttribute attribute in info.Attributes) {
				foreach (string key in attribute.Model.Attributes.Keys) {
                    if (0 != string.Compare(key, "role", true))
						continue;
					// Roles are split on ';' and compared ignoring case but without trimming, so a
					// space after ';' stops a match.
					string[] roles = attribute.Model.Attributes[key].ToString().Split(';');
					foreach (string r in roles) {
                        if (0 == string.Compare(r, role, true)) {
							ATTRIBUTE_ROLE_LOOKUP[info.ModelId][role] = attribute.Model.Name;
							return attribute;
                        }
					}
				}
				// An attribute whose name equals the role counts as a match when none of its roles
				// did.
				if (0 == string.Compare(attribute.Model.Name, role, true)) {
					ATTRIBUTE_ROLE_LOOKUP[info.ModelId][role] = attribute.Model.Name;
					return attribute;
                }
			}
			return null;
		}

		/// <summary>
		/// Same matching as GetAttributeByRole but over a model's attribute models, with no
		/// caching.
		/// </summary>
		public IDataDrivenAttributeModel GetAttributeModelByRole(string role, IDataDrivenModel model) {
			foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
				foreach (string key in attributeModel.Attributes.Keys) {
                    if (0 != string.Compare(key, "role", true))
						continue;
					string[] roles = attributeModel.Attributes[key].ToString().Split(';');
					foreach (string r in roles) {
                        if (0 == string.Compare(r, role, true)) {
							return attributeModel;
                        }
					}
				}
                if (0 == string.Compare(attributeModel.Name, role, true)) {
					return attributeModel;
                }
			}
			return null;
		}

		/// <summary>
		/// A model is known when either its ID or its ModelName is in the known entity list.
		/// </summary>
		public static bool IsKnownEntity(IDataDrivenModel model) {
			return IsKnownEntity(model.ID) || IsKnownEntity(model.ModelName);
		}

		public static bool IsKnownEntity(IDataDrivenInfo info) {
			return IsKnownEntity(info.ModelId) || IsKnownEntity(info.Model.ModelName);
		}

		/// <summary>
		/// Case-insensitive linear scan of KnownDataDrivenEntities.ALL.
		/// </summary>
		public static bool IsKnownEntity(string modelId) {
			foreach (string knownEntity in KnownDataDrivenEntities.ALL) {
                if (0 == string.Compare(modelId, knownEntity, true)) {
					return true;
                }
			}
			return false;
		}

		/// <summary>
		/// Collects the entity infos referenced from info's attributes, either directly or through
		/// one-to-many rows, mapping each value through EntityValue. With recursive set the same is
		/// done for each entity found. Each info ID is returned at most once.
		/// </summary>
		public static List<IDataDrivenInfo> Entities(IDataDrivenInfo info, bool recursive) {
			List<IDataDrivenInfo> entities = new List<IDataDrivenInfo>();
			Entities(info, ref entities, new List<Int32>(), recursive);
			return entities;
		}

		/// <summary>
		/// Maps a value to an entity info: the value itself when its model is the entity model, or
		/// else the entity info held in its "entity" attribute. Any other value gives null.
		/// </summary>
		private static IDataDrivenInfo EntityValue(IDataDrivenInfo info) {
			if (info == null)
				return null;
			if (0 == string.Compare(info.ModelId, KnownDataDrivenEntities.ENTITY, true))
				return info;

			IDataDrivenAttribute entityAttribute = GetAttribute(KnownDataDrivenEntities.ENTITY, info);
            // The entity attribute only counts when its value is an info of the entity model.
            if (entityAttribute != null && entityAttribute.Value is IDataDrivenInfo && 0 == string.Compare((entityAttribute.Value as IDataDrivenInfo).ModelId, KnownDataDrivenEntities.ENTITY, true))
				return entityAttribute.Value as IDataDrivenInfo;

			return null;
		}

		/// <summary>
		/// encountered holds info IDs already returned and guards against cycles; the starting info
		/// is checked but not added.
		/// </summary>
		private static void Entities(IDataDrivenInfo info, ref List<IDataDrivenInfo> entities, List<int> encountered, bool recursive) {
			if (encountered.Contains(info.ID))
				return;
			List<IDataDrivenInfo> innerEntities = new List<IDataDrivenInfo>();
			
			// Walks the model's attribute list and fetches each value by name, so attributes
			// missing from a stripped info are skipped.
			foreach (IDataDrivenAttributeModel attributeModel in info.Model.AttributeModels) {
				IDataDrivenAttribute attribute = GetAttribute(attributeModel.Name, info);
				if (attribute == null)
					continue;

				IDataDrivenInfo entityValue = EntityValue(attribute.Value as IDataDrivenInfo);
                if (entityValue != null)
                    innerEntities.Add(entityValue);
                else if (attribute.Value is OneToManyCollection && (attribute.Value as OneToManyCollection).Count != 0) {
					foreach (IDataDrivenInfo refInfo in (attribute.Value as OneToManyCollection)) {
                        entityValue = EntityValue(refInfo);
                        if (entityValue != null)
                            innerEntities.Add(entityValue);
                    }
                }
            }

			// Duplicates are dropped here rather than during collection. Results come in level
			// order for the direct children, then depth first when recursing.
			foreach (IDataDrivenInfo innerInfo in innerEntities) {
				if (encountered.Contains(innerInfo.ID))
					continue;
		
				// The ID is recorded before recursing, so an entity that refers back to itself is
				// not revisited.
				encountered.Add(innerInfo.ID);
				entities.Add(innerInfo);

				if (recursive)
					Entities(innerInfo, ref entities, encountered, recursive);
			}
		}

		/// <summary>
		/// Classifies a date attribute as carrying a time component. A DateTypeRenderer control
		/// with "timeformat" gives true. One with "dateformat" gives true only when the format
		/// holds "hh" in any case, or "mm", "ss" or "tt" in lower case. A DateTypeRenderer with
		/// neither key gives false, and anything else gives true. Example: "dd/MM/yyyy" gives false
		/// because "MM" does not match the case-sensitive "mm", while "dd/MM/yyyy HH:mm" gives
		/// true.
		/// </summary>
		public static bool IsDateAndTimeDateAttribute(IDataDrivenAttributeModel model) {
			if (ATTRIBUTE_NOTDATEANDTIME_LOOKUP.Contains(model.Identifier))
				return false;

			if (ATTRIBUTE_DATEANDTIME_LOOKUP.Contains(model.Identifier))
				return true;

			// The class name test is a substring match, so any renderer whose class name contains
			// DateTypeRenderer qualifies.
			if (model.UiControl != null && model.UiControl.ClassName.IndexOf("DateTypeRenderer") != -1) {
				if (model.UiControl.Attributes.ContainsKey("timeformat")) {
					// INCLUDE THOSE WITH TIME SPECIFICATION
					ATTRIBUTE_DATEANDTIME_LOOKUP.Add(model.Identifier);
					return true;
				}
				else if (model.UiControl.Attributes.ContainsKey("dateformat")) {
					// INCLUDE THOSE WITH DATETIME SPECIFICATION
					// BUT NOT THOSE WITH ONLY DATE SPECIFICATION
					string dt = model.UiControl.Attributes["dateformat"].ToString();
					// Only the "hh" test ignores case; months written "MM" are deliberately not
					// read as minutes.
					if (dt.IndexOf("hh", StringComparison.CurrentCultureIgnoreCase) == -1 && dt.IndexOf("mm") == -1 && dt.IndexOf("ss") == -1 && dt.IndexOf("tt") == -1) {
						ATTRIBUTE_NOTDATEANDTIME_LOOKUP.Add(model.Identifier);
						return false;
					}
					else {
						ATTRIBUTE_DATEANDTIME_LOOKUP.Add(model.Identifier);
						return true;
					}
				}
				else {
					// A date renderer with no format keys is treated as date-only.
					ATTRIBUTE_NOTDATEANDTIME_LOOKUP.Add(model.Identifier);
					return false;
				}
			}
			else {
				// DEFAULT TO TRUE - FOR OTHER TYPES
				// E.G. WEB FORMS LET'S DEFAULT TO INCLUDING DATETIME
				ATTRIBUTE_DATEANDTIME_LOOKUP.Add(model.Identifier);
				// Attributes without a date renderer, or with no UI control at all, default to
				// including time.
				return true;
			}
		}

        /// <summary>
        /// Single-name convenience; it wraps the name in a list so the cache key is "name:".
        /// </summary>
        public static bool IsAttribute(string name, IDataDrivenAttribute attribute, bool includeLabel = false) { return IsAttribute(new List<string> { name }, attribute, includeLabel); }
        /// <summary>
        /// Null attributes, and attributes without a model, never match.
        /// </summary>
        public static bool IsAttribute(List<string> names, IDataDrivenAttribute attribute, bool includeLabel = false) { return attribute != null && attribute.Model != null && IsAttribute(names, attribute.Model, includeLabel); }
        /// <summary>
        /// Single-name convenience over an attribute model.
        /// </summary>
        public static bool IsAttribute(string name, IDataDrivenAttributeModel model, bool includeLabel = false) { return IsAttribute(new List<string> { name }, model, includeLabel); }
        /// <summary>
        /// True when any of the names equals the attribute's name or one of its role and id
        /// aliases, ignoring case; with includeLabel, a label.title caption is also checked. A null
        /// name list matches everything, and a null model matches nothing. Answers are cached per
        /// name set and attribute identifier.
        /// </summary>
        public static bool IsAttribute(List<string> names, IDataDrivenAttributeModel model, bool includeLabel = false) {
			if (model == null)
				return false;
			// Null names mean "no filter", which is how the Strip overloads and AllModels treat a
			// missing attribute list.
			if (names == null)
				return true;

            // SORTED THE ATTRIBUTES SO THE LOOKUP KEY IS ALWAYS THE SAME
            List<string> sortedAttributes = new List<string>(names);
            // Sorting gives ["b","a"] and ["a","b"] the same key "a:b:", so both orders share one
            // cache entry.
            if (names.Count > 1)
                sortedAttributes.Sort();

            StringBuilder id = new StringBuilder();
            foreach (string name in sortedAttributes)
                id.AppendFormat("{0}:", name);

            // NOTE: This is the main Lookup to save on Perf
            string attributeIdentifier = id.ToString();
            // GetOrAdd is handed a freshly built dictionary on every call; it is discarded when
            // the key already exists.
            ConcurrentDictionary<string, bool> attributeModelCache = ATTRIBUTE_ISATTRIBUTE_LOOKUP.GetOrAdd(attributeIdentifier, new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase));
            // A stored name-only answer is returned even when includeLabel was requested.
            if (attributeModelCache.ContainsKey(model.Identifier))
				return attributeModelCache[model.Identifier];

            ConcurrentDictionary<string, bool> attributeModelWithLabelCache = null;
			
			// Label answers are kept in a separate cache so that a label-only match never marks
			// the attribute as matching by name.
			if (includeLabel) {
				attributeModelWithLabelCache = ATTRIBUTE_ISATTRIBUTEWITHLABEL_LOOKUP.GetOrAdd(attributeIdentifier, new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase));
				if (attributeModelWithLabelCache.ContainsKey(model.Identifier))
					return attributeModelWithLabelCache[model.Identifier];
			}

			foreach (string name in names) {
				// Direct name match ignoring case.
				if (0 == string.Compare(name, model.Name, true))
					return attributeModelCache[model.Identifier] = true;

                // The alias list is built once per attribute identifier from the role and "id"
                // keys.
                if (!ModelAttributeToIdAttributes.ContainsKey(model.Identifier)) {
                    var localAttributes = new List<string>();

                    // NOTE: Idempotent code in case of race condition
                    foreach (string key in model.Attributes.Keys) {
                        // Only the role key and the "id" key contribute aliases; other properties
                        // are ignored.
                        if (0 != string.Compare(key, OneToManyConstants.ROLE, true) && 0 != string.Compare(key, "id", true))
                            continue;

                        // Values are split on ';' and kept once each, ignoring case.
                        string[] roles = model.Attributes[key].ToString().Split(';');
                        foreach (string role in roles) {
                            if (!localAttributes.Contains(role, StringComparer.OrdinalIgnoreCase))
                                localAttributes.Add(role);
                        }
                    }
                    ModelAttributeToIdAttributes[model.Identifier] = localAttributes;
                }

                // Alias match, for example a name "casedate" matching an attribute whose role is
                // "CaseDate".
                foreach (string attribute in ModelAttributeToIdAttributes[model.Identifier]) {
					if (0 == string.Compare(name, attribute, true))
						return attributeModelCache[model.Identifier] = true;
				}
				if (includeLabel) {
                    // Label match against the UI caption, ignoring case; the result is stored in
                    // the label cache only.
                    if (model.UiControl != null && model.UiControl.Attributes.ContainsKey("label.title") && string.Compare(Convert.ToString(model.UiControl.Attributes["label.title"]), name, true) == 0)
                        return attributeModelWithLabelCache[model.Identifier] = true;
					// In label mode the answer for the first name is final: a miss on that name
					// returns false here without trying later names.
					return attributeModelWithLabelCache[model.Identifier] = false;
				}
			}
			// Reached only without includeLabel and when no name matched; the miss is cached.
			return attributeModelCache[model.Identifier] = false;
		}
		
		/// <summary>
		/// Plain lookup without searching inside one-to-one rows.
		/// </summary>
		public static IDataDrivenAttribute GetAttribute(string name, IDataDrivenInfo info) { return GetAttribute(name, info, false); }
        /// <summary>
        /// An attribute is a mergeable one-to-one when all of these hold: ONE_TO_ONE is true
        /// (default false), MERGE_ATTRIBUTES is not false (default true), the UI control marks
        /// MANY_TO_MANY as "True", and its MODEL differs from the owning model's ID. The last
        /// condition excludes self-references. A null model or attribute gives false.
        /// </summary>
        public static bool IsOneToOneAttribute(IDataDrivenModel model, IDataDrivenAttributeModel attribute) {
            if (model == null || attribute == null)
                return false;

            return attribute.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) &&
                    attribute.Attributes.GetBoolean(OneToManyConstants.MERGE_ATTRIBUTES, true) &&
                    attribute.UiControl != null &&
                    attribute.UiControl.Attributes.ContainsKey(OneToManyConstants.MANY_TO_MANY) &&
                    0 == string.Compare(Convert.ToString(attribute.UiControl.Attributes[OneToManyConstants.MANY_TO_MANY]), bool.TrueString, true) &&
                    attribute.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) &&
                    0 != string.Compare(Convert.ToString(attribute.UiControl.Attributes[OneToManyConstants.MODEL]), model.ID, true);
        }
        /// <summary>
        /// Delegates with the models of the info and attribute, treating a missing one as null.
        /// </summary>
        public static bool IsOneToOneAttribute(IDataDrivenInfo info, IDataDrivenAttribute attribute) { return IsOneToOneAttribute(info == null ? null : info.Model, attribute == null ? null : attribute.Model); }

        /// <summary>
        /// Allows us to search for an attribute in (as is currently supported)
        /// a series of identically valued one-to-many rows
        /// Use this if you control what the underlying values will be, and
        /// need to guarantee identically values
        /// 
        /// N.B. should not be used in grids as it is not a common
        /// use case - for grids it is easier, if the data currently
        /// does not match, to let the dirty rows override and then
        /// update the database to reflect that change
        /// </summary>
        /// <param name="info"></param>
        /// <param name="name"></param>
        /// <param name="mergeOneToOnes"></param>
        /// <returns></returns>
        public static IDataDrivenAttribute GetAttribute(string name, IDataDrivenInfo info, bool mergeOneToOnes) {
            // Resolution order: the info's own indexer first, then, when asked, the first row of
            // each mergeable one-to-one, then a dotted path walk.
            if (info == null)
                return null;

            // A direct hit wins even when the name also exists inside a merged row.
            IDataDrivenAttribute attribute = info[name];
            if (attribute != null)
                return attribute;

            if (mergeOneToOnes) {
                // NOTE: We may want to stipulate that in a one-to-many circumstance
                // NOTE: the attribute must have the same value no matter which
                // NOTE: row it comes from
                foreach (IDataDrivenAttribute attr in info.Attributes) {
                    // Only mergeable one-to-ones are searched; other one-to-many attributes are
                    // ignored.
                    if (!IsOneToOneAttribute(info, attr))
                        continue;

                    OneToManyCollection otm = attr.Value as OneToManyCollection;
                    // Only row 0 is consulted, so the rows are expected to carry identical values.
                    attribute = otm == null || otm.Count == 0 ? null : GetAttribute(name, otm[0]);
                    if (attribute != null)
                        return attribute;
                }
            }

            // Without a dot there is no path to walk, so a name that failed both lookups gives
            // null.
            if (name.IndexOf('.') == -1)
				return null;

            IDataDrivenAttribute a = null;

            // Walks a path such as "Client.Address.Town": each segment is resolved on the current
            // info, and the walk descends into that segment's value. The attribute for the last
            // segment is returned.
            IInfo tInfo = info;
            foreach (string attrib in name.Split('.')) {
                if (tInfo == null)
                    return null;
                // Data-driven infos are walked by attribute; user infos accept only three fixed
                // properties.
                if (tInfo is IDataDrivenInfo) {
                    a = GetAttribute(attrib, tInfo as IDataDrivenInfo);
                    if (a == null)
                        return null;

                    // A one-to-one collection is followed only when it has exactly one row;
                    // otherwise the current info becomes null and the next segment returns null.
                    // When the value is neither a collection nor an info, the current info stays
                    // the same for the next segment.
                    if (a.Value is OneToManyCollection && a.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false))
                        tInfo = (a.Value as OneToManyCollection).Count == 1 ? (a.Value as OneToManyCollection)[0] : null;
                    else if (a.Value is IInfo)
                        tInfo = a.Value as IInfo;
                }
                else if (tInfo is IUserInfo) {
                    // For a user info only name, initials and directline are answered, each
                    // wrapped with no model; the walk ends there.
                    IUserInfo uInfo = tInfo as IUserInfo;
                    if (0 == string.Compare(attrib, "name", true))
                        return new NonDataDrivenAttribute(uInfo.Name);
                    if (0 == string.Compare(attrib, "initials", true))
                        return new NonDataDrivenAttribute(uInfo.Initials);
                    if (0 == string.Compare(attrib, "directline", true))
                        return new NonDataDrivenAttribute(uInfo.WorkPhoneNumber);
                }
            }

			// The attribute reached by the last segment that resolved on a data-driven info.
			return a;
        }
		
		/// <summary>
		/// Lists the attribute names that link an info to known entities. Case infos first get four
		/// fixed names, "entity" is always added, and the case-client attribute is skipped. An
		/// attribute is also included when its value is a known-entity info, or when it is a
		/// one-to-many whose UI model is a known entity. The list is cached per model ID from the
		/// first info seen, so that info's values decide for every later info of the same model.
		/// </summary>
		public static List<string> ContextAttributes(IDataDrivenInfo info) {
            if (ContextAttributesCache.ContainsKey(info.Model.ID))
                return ContextAttributesCache[info.Model.ID];

			List<string> contextAttributes = new List<string>();
			// These four names are added for case infos whether or not the model has such
			// attributes.
			if (info is IDataDrivenCaseInfo)
				contextAttributes.AddRange(new string[] { "We Act For", "weactfor", "parties", "representatives" });
			contextAttributes.Add("entity");
			foreach (IDataDrivenAttribute attribute in info.Attributes) {
				// The case-client link is excluded even when its value is a known entity.
				if (EntityUtil.IsAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, attribute, false)) {
					continue;
				}
				else if (attribute.Value is IDataDrivenInfo && IsKnownEntity(attribute.Value as IDataDrivenInfo))
					contextAttributes.Add(attribute.Model.Name);
				else if (attribute.Value is OneToManyCollection && attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey("model")) {
                    // For collections the target model named on the UI control decides, so empty
                    // collections still count.
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(attribute.Model.UiControl.Attributes["model"] as string);
					if (model != null && IsKnownEntity(model))
						contextAttributes.Add(attribute.Model.Name);
				}
			}
            // The cached list is the same object that is returned, so callers must not modify it.
            ContextAttributesCache[info.Model.ID] = contextAttributes;
			return contextAttributes;
		}

        /// <summary>
        /// True only when "always.available" is present and equals "True", ignoring case.
        /// </summary>
        public static bool IsAlwaysAvailable(IDataDrivenAttributeModel model) {
            return model.Attributes.ContainsKey(ALWAYS_AVAILABLE_PROPERTY) && 0 == string.Compare(model.Attributes[ALWAYS_AVAILABLE_PROPERTY], bool.TrueString, true);
        }

		/// <summary>
		/// Names of the attributes shown for a group: its own attributes plus the model's ID
		/// attribute. With includeNonGrouped it also adds attributes belonging to no other group,
		/// and every always-available attribute. Results are cached per model, group name and flag,
		/// and copies are returned so callers may change them.
		/// </summary>
		public static List<string> GetGroupAttributes(IDataDrivenModel model, IDataDrivenAttributeGroup group, bool includeNonGrouped = false) {

            // Example key: "Case:Details:False" for model Case, group Details, includeNonGrouped
            // false.
            var cacheKey = string.Format("{0}:{1}:{2}", model.ID, group.Name, includeNonGrouped);
            if (CachedGroupAttributes.ContainsKey(cacheKey)) {
                List<string> result = new List<string>(CachedGroupAttributes[cacheKey]);
                return result;
            }

            List<IDataDrivenAttributeModel> dd = new List<IDataDrivenAttributeModel>();

            // The ID attribute is appended so a group view can always identify the row.
            IDataDrivenAttributeModel idAttributeModel = GetAttribute(KnownDocumentAttributeRoles.ID, model);
            dd.AddRange(group.DDAttributes);
            if (idAttributeModel != null && !dd.Contains(idAttributeModel))
                dd.Add(idAttributeModel);
			// Non-grouped mode lets one group act as a catch-all for attributes that no other
			// group claims.
			if (includeNonGrouped) {
                Dictionary<string, string> globalLookup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
                    // Always-available attributes are added before the group checks, so one also
                    // left ungrouped can appear twice.
                    if (IsAlwaysAvailable(attributeModel))
                        dd.Add(attributeModel);

					// Attributes already listed from this group are skipped to avoid duplicates.
					if (group.DDAttributes.Contains(attributeModel))
						continue;

					// Group membership is compared by reference against each other group's
					// attribute list.
					bool groupedInOtherGroup = false;
					foreach (IDataDrivenAttributeGroup attributeGroup in model.Groups) {
						if (attributeGroup == group)
							continue;
						if (attributeGroup.DDAttributes.Contains(attributeModel)) {
							groupedInOtherGroup = true;
							break;
						}
					}
					if (groupedInOtherGroup)
						continue;

                    dd.Add(attributeModel);
				}
			}

            // Only names from the collected list end up in the result, in collection order.
            List<string> rv = new List<string>();
            List<IDataDrivenAttributeModel> visited = new List<IDataDrivenAttributeModel>();
            visited.AddRange(dd);
            foreach (IDataDrivenAttributeModel attributeModel in dd) {
                // visited starts with every collected attribute, so AttributeDependents only walks
                // into attributes outside that list.
                AttributeDependents(model, attributeModel, ref visited);
                rv.Add(attributeModel.Name);
            }

            // A copy is cached so later edits to the returned list do not leak into the cache.
            CachedGroupAttributes[cacheKey] = new List<string>(rv);
			return rv;
		}

		/// <summary>
		/// Collects, transitively, the attribute models that this attribute's formulas refer to.
		/// Sources are property keys containing "visibility" or "formula", a formatter "formula",
		/// and UI control keys containing those words. Quoted names are pulled out and reduced to
		/// the part before the first dot, so "'Client.Name'" yields Client. The dependencies list
		/// doubles as the visited set, which stops cycles.
		/// </summary>
		public static void AttributeDependents(IDataDrivenModel model, IDataDrivenAttributeModel attributeModel, ref List<IDataDrivenAttributeModel> dependencies) {
			if (attributeModel == null)
				return;

			List<string> attributes = new List<string>();
			// Key matching is a substring test, so "label.formula" and "visibility.rule" both
			// count.
			foreach (string key in attributeModel.Attributes.Keys) {
				if (key.IndexOf("visibility", StringComparison.CurrentCultureIgnoreCase) == -1 && key.IndexOf("formula", StringComparison.CurrentCultureIgnoreCase) == -1)
					continue;
                if (!string.IsNullOrWhiteSpace(attributeModel.Attributes[key]) && !attributes.Contains(attributeModel.Attributes[key]))
					attributes.Add(attributeModel.Attributes[key]);
			}
            // A formatter formula is added only when non-blank and not already collected.
            if (attributeModel.AttributeFormatter != null && attributeModel.AttributeFormatter.Attributes.ContainsKey("formula")) {
                string value = attributeModel.AttributeFormatter.Attributes["formula"] as string;
                if (!string.IsNullOrWhiteSpace(value) && !attributes.Contains(value))
                    attributes.Add(value);
            }
			if (attributeModel.UiControl != null) {
				foreach (string key in attributeModel.UiControl.Attributes.Keys) {
					if (key.IndexOf("visibility", StringComparison.CurrentCultureIgnoreCase) == -1 && key.IndexOf("formula", StringComparison.CurrentCultureIgnoreCase) == -1)
						continue;
                    if (!string.IsNullOrWhiteSpace(attributeModel.UiControl.Attributes[key] as string) && !attributes.Contains(attributeModel.UiControl.Attributes[key]))
						attributes.Add(attributeModel.UiControl.Attributes[key] as string);
				}
			}

			// Distinct first-segment names referenced across all collected formulas, compared
			// ignoring case.
			List<string> added = new List<string>();
			foreach (string attribute in attributes) {
				string transform = Util.CalculationEngine.Instance.PrepareFormula(attribute);
				// Matches a quoted run of letters, digits, spaces, dots and apostrophes. Example:
				// "'Start Date' > 'End Date'" yields Start Date and End Date, because ">" ends the
				// first run.
				foreach (Match match in Regex.Matches(attribute, @"'[a-z0-9' \.]+'", RegexOptions.IgnoreCase | RegexOptions.Singleline)) {
					string dependency = match.Value.Replace("'", string.Empty);
					// Only the first path segment names an attribute of this model.
					dependency = dependency.Split('.')[0];
					if (!added.Contains(dependency, StringComparer.CurrentCultureIgnoreCase))
						added.Add(dependency);
				}
			}

			foreach (string dependency in added) {
				// Names that do not resolve on this model, and attributes already collected, are
				// skipped before recursing.
				IDataDrivenAttributeModel dependendency = GetAttribute(dependency, model);
				if (dependendency == null || dependencies.Contains(dependendency))
					continue;
				dependencies.Add(dependendency);
				AttributeDependents(model, dependendency, ref dependencies);
			}
		}

        /// <summary>
        /// Builds the variable map used to evaluate formulas for an info. Each attribute's value is
        /// stored under its name and under each non-blank role, wrapped in double quotes. Dates go
        /// through ToCalculationString first. CurrentDate, Now and ModelId are added at the end. A
        /// null info gives an empty map.
        /// </summary>
        public static Dictionary<string, string> GetVariables(IDataDrivenInfo info, IInfo parentInfo) {
            ConcurrentDictionary<string, string> variables = new ConcurrentDictionary<string, string>();

            // Returns an empty map rather than null, so callers can always iterate the result.
            if (info == null)
                return variables.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

            StringBuilder quots = new StringBuilder();
            for (int i = 0; i < QUOTATIONS.Length; i++)
                quots.Append(QUOTATIONS[i]);

            string patternFormat = string.Format("[{0}]{{0}}[{0}]", quots.ToString());

            // Runs in parallel over attributes; when two attributes share a name or role, which
            // value ends up in the map is not fixed.
            Parallel.ForEach(info.Attributes, attribute => {
                // NOTE: The TO be Exact and Culturally Sensitive Detail
                string value = attribute.Value == null ? string.Empty : attribute.Value is DateTime ? ToCalculationString((DateTime)attribute.Value) : attribute.Value.ToString();
                        
                // NOTE: NEED TO GUARANTEE DOUBLE QUOTATION TO NO CONFUSE CALCULATION ENGINE
                value = string.Format("\"{0}\"", value);
                // NOTE: ALWAYS COVER THE ATTRIBUTE NAME
                variables[attribute.Model.Name] = value;

                // NOTE: ALWAYS COVER THE ROLE
                if (attribute.Model.Attributes.ContainsKey("role")) {
                    // Every role listed on the attribute becomes an alias carrying the same quoted
                    // value.
                    foreach (string role in attribute.Model.Attributes.GetString("role").Split(';')) {
                        if (!string.IsNullOrWhiteSpace(role))
                            variables[role] = value;
                    }
                }
            });

            // NOTE: ALWAYS ADD THE CURRENT DATE
            variables["CurrentDate"] = ToCalculationString(DateTime.Now);
            // Now and CurrentDate share the same formatting and are both present for formulas
            // written with either name.
            variables["Now"] = ToCalculationString(DateTime.Now);
            // ModelId is the parent's model when a parent is given, so formulas evaluated on a
            // child row see the owning model.
            variables["ModelId"] = string.Format("\"{0}\"", parentInfo == null ? info.Model.ID : parentInfo.ModelId);

            // Copied into a plain Dictionary so callers get a non-concurrent snapshot.
            return variables.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Returns the summary name/value pairs for a stored info. Descriptors come from the
        /// session first; when none are stored, the info is loaded, its descriptors are computed,
        /// and they are written back through the session for later calls. Only descriptors flagged
        /// SummaryDisplay are returned, and a later descriptor overwrites an earlier one with the
        /// same name.
        /// </summary>
        public static Dictionary<string, string> GetSummaryAttributes(string modelId, int id) {
            List<IDataDrivenEntityDescriptorAttribute> descriptors = Instance.Session.GetDescriptors(modelId, id);
            // Both a null result and an empty list trigger recomputation.
            if (descriptors == null || descriptors.Count == 0) {
                IDataDrivenInfo info = Instance.FindByPrimaryKey(modelId, id, null);
                if (info != null) {
                    descriptors = GetDescriptorAttributes(info);
                    Instance.Session.SetDescriptors(info, descriptors);
                }
            }

            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Tag-derived descriptors have SummaryDisplay false, so they are left out here.
            foreach (IDataDrivenEntityDescriptorAttribute attribute in descriptors) {
                 if (attribute.SummaryDisplay)
                        values[attribute.Name] = attribute.Value;
            }
            return values;
        }

        /// <summary>
        /// Returns the attributes of an info whose named property holds. Each value is trimmed:
        /// "True" (ignoring case) holds, while empty or "False" does not. Any other text is treated
        /// as a formula: quoted variable names are replaced from GetVariables and the result goes
        /// to CalculationEngine.CalculateBoolean. For "replacement", an attribute with at least one
        /// non-empty replacement key holds regardless of its text. The order of the result is not
        /// fixed.
        /// </summary>
        public static List<IDataDrivenAttribute> GetAttributesByProperty(string propertyName, IDataDrivenInfo info, string defaultValue = "") {
            StringBuilder quots = new StringBuilder();
            for (int i = 0; i < QUOTATIONS.Length; i++)
                quots.Append(QUOTATIONS[i]);

            string patternFormat = string.Format("[{0}]{{0}}[{0}]", quots.ToString());
            
            // Filled from parallel loops, hence the concurrent bag.
            ConcurrentBag<IDataDrivenAttribute> propertyAttributes = new ConcurrentBag<IDataDrivenAttribute>();
            List<IDataDrivenAttribute> allAttributes = info.Attributes;

            // The variable map is costly to build, so a first pass checks whether any value needs
            // it.
            bool needsVariables = false;
            Dictionary<string, string> variables = null;

            // This pass reads with an empty default, so a non-boolean defaultValue alone does not
            // trigger building variables.
            Parallel.For(0, allAttributes.Count, (i, loopState) => {
                IDataDrivenAttribute attribute = allAttributes[i];
                if (attribute == null || attribute.Model == null || attribute.Model.Attributes == null)
                    return;

                // NOTE: THIS IS NOT A VALID PROPERTY TYPE
                // NOTE: BUT COMMONLY SPECIFIED BY DEVELOPERS
                if (!string.IsNullOrEmpty(attribute.Model.Attributes.GetString(OneToManyConstants.IMPERSONATE_ATTRIBUTE, string.Empty)))
                    return;

                // Attributes that carry IMPERSONATE_ATTRIBUTE were already skipped above, in both
                // passes.
                string value = attribute.Model.Attributes.GetString(propertyName, string.Empty);
                // One formula-valued property is enough to need variables, so the loop stops at
                // the first.
                if (!string.IsNullOrEmpty(value) && 0 != string.Compare(value, bool.TrueString, true) && 0 != string.Compare(value, bool.FalseString, true)) {
                    needsVariables = true;
                    loopState.Stop();
                }
            });

            // Built once and shared read-only by the parallel evaluation below.
            if (needsVariables)
                variables = GetVariables(info, null);

            // Second pass evaluates each attribute independently.
            Parallel.For(0, allAttributes.Count, i => {
                    IDataDrivenAttribute attribute = allAttributes[i];
                    if (attribute == null || attribute.Model == null || attribute.Model.Attributes == null)
                        return;

                    // NOTE: THIS IS NOT A VALID PROPERTY TYPE
                    // NOTE: BUT COMMONLY SPECIFIED BY DEVELOPERS
                    if (!string.IsNullOrEmpty(attribute.Model.Attributes.GetString(OneToManyConstants.IMPERSONATE_ATTRIBUTE, string.Empty)))
                        return;

                    // defaultValue applies to attributes that do not set the property at all; Trim
                    // removes padding such as " True ".
                    string value = attribute.Model.Attributes.GetString(propertyName, defaultValue).Trim();

                    // BEHAVIOUR: BOOL FALSE
                    bool propertyValue = 0 == string.Compare(value, bool.TrueString, true);

                    // BEHAVIOUR: PASS IN TRUE FOR ALL REPLACEMENT ATTRIBUTES WITH AT LEAST ONE KEY
                    if (0 == string.Compare(propertyName, "replacement", true) && attribute.Model.Replacements.Count != 0)
                        propertyValue = attribute.Model.Replacements.Keys.Any(k => !string.IsNullOrEmpty(k));

                    // Evaluation is reached only for non-empty text that is neither "True" nor
                    // "False".
                    if (!propertyValue && !string.IsNullOrEmpty(value) && 0 != string.Compare(value, bool.FalseString, true)) {
                        // BEHAVIOUR: Need to preprocess for Case Specific
                        if (variables != null) {
                            // Example: value "'Status' = \"Closed\"" with Status holding Closed.
                            // The pattern matches Status between any pair of quote characters and
                            // replaces it with the quoted value before the text is evaluated.
                            foreach (string variable in variables.Keys)
                                value = new Regex(string.Format(patternFormat, variable), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(value, variables[variable]);
                        }

                        // A formula that fails to evaluate is logged and the attribute is treated
                        // as not holding the property.
                        try {
                            propertyValue = CalculationEngine.Instance.CalculateBoolean(value);
                        }
                        catch (Exception ex) {
                            CMSLogger.Logger.Error(ex);
                        }
                    }

                    // Only attributes whose property holds are collected.
                    if (propertyValue)
                        propertyAttributes.Add(attribute);
            });
            // Copied out of the bag into a list; the order reflects parallel completion, not model
            // order.
            return new List<IDataDrivenAttribute>(propertyAttributes.ToArray());
        }
		
		/// <summary>
		/// Use this static method when you don't have a Info i.e. when you are just doing lookups
		/// using the Model alone
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="model"></param>
		/// <param name="defaultValue"></param>
        /// <returns></returns>
        public static List<IDataDrivenAttributeModel> GetAttributeModelsByProperty(string propertyName, IDataDrivenModel model, string defaultValue = "") {
            // Model-only counterpart of GetAttributesByProperty, using the same literal,
            // replacement and formula rules. variables is never assigned here, so formulas are
            // evaluated exactly as written, with no substitution.
            StringBuilder quots = new StringBuilder();
            for (int i = 0; i < QUOTATIONS.Length; i++)
                quots.Append(QUOTATIONS[i]);

			string patternFormat = string.Format("[{0}]{{0}}[{0}]", quots.ToString());
			
            ConcurrentBag<IDataDrivenAttributeModel> propertyAttributes = new ConcurrentBag<IDataDrivenAttributeModel>();
            List<IDataDrivenAttributeModel> allAttributes = model.AttributeModels;

            // Stays null, which makes the substitution step below a no-op.
            Dictionary<string, string> variables = null;

            // This pass only stops early on the first literal true or false value; it changes
            // nothing else.
            Parallel.For(0, allAttributes.Count, (i, loopState) => {
                IDataDrivenAttributeModel attribute = allAttributes[i];
                if (attribute == null || attribute.Attributes == null)
                    return;

                // NOTE: THIS IS NOT A VALID PROPERTY TYPE
                // NOTE: BUT COMMONLY SPECIFIED BY DEVELOPERS
                if (!string.IsNullOrEmpty(attribute.Attributes.GetString(OneToManyConstants.IMPERSONATE_ATTRIBUTE, string.Empty)))
                    return;

                string value = attribute.Attributes.GetString(propertyName, string.Empty);
                if ((!string.IsNullOrEmpty(value) && 0 == string.Compare(value, bool.TrueString, true)) || 0 == string.Compare(value, bool.FalseString, true))
                    loopState.Stop();
            });

            // Evaluates each attribute model independently in parallel, with the same rules as the
            // info version.
            Parallel.For(0, allAttributes.Count, i => {
                IDataDrivenAttributeModel attribute = allAttributes[i];
                if (attribute == null || attribute.Attributes == null)
                    return;

                // NOTE: THIS IS NOT A VALID PROPERTY TYPE
                // NOTE: BUT COMMONLY SPECIFIED BY DEVELOPERS
                if (!string.IsNullOrEmpty(attribute.Attributes.GetString(OneToManyConstants.IMPERSONATE_ATTRIBUTE, string.Empty)))
                    return;

                // defaultValue covers models that do not set the property; trimming matches the
                // info version.
                string value = attribute.Attributes.GetString(propertyName, defaultValue).Trim();

                // BEHAVIOUR: BOOL FALSE
                bool propertyValue = 0 == string.Compare(value, bool.TrueString, true);

                // BEHAVIOUR: PASS IN TRUE FOR ALL REPLACEMENT ATTRIBUTES WITH AT LEAST ONE KEY
                if (0 == string.Compare(propertyName, "replacement", true) && attribute.Replacements.Count != 0)
                    propertyValue = attribute.Replacements.Keys.Any(k => !string.IsNullOrEmpty(k));

                // Non-literal text is treated as a formula.
                if (!propertyValue && !string.IsNullOrEmpty(value) && 0 != string.Compare(value, bool.FalseString, true)) {
                    // BEHAVIOUR: Need to preprocess for Case Specific
                    if (variables != null) {
                        foreach (string variable in variables.Keys)
                            value = new Regex(string.Format(patternFormat, variable), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(value, variables[variable]);
                    }

                    // Evaluation errors are logged and count as false.
                    try {
                        propertyValue = CalculationEngine.Instance.CalculateBoolean(value);
                    }
                    catch (Exception ex) {
                        CMSLogger.Logger.Error(ex);
                    }
                }

                if (propertyValue)
                    propertyAttributes.Add(attribute);
            });
            // Result order follows parallel completion, not model order.
            return new List<IDataDrivenAttributeModel>(propertyAttributes.ToArray());
        }

        #region Date-Time Helpers

        /// <summary>
        /// Formats a date for the calculation engine as a quoted short date in DateTimeCulture,
        /// always in UTC. Local values are converted, and Unspecified values are labelled UTC
        /// without changing the clock. A time is appended only when non-zero; midnight gets "
        /// 00:00:00" inserted before the closing quote so every value carries a time part.
        /// </summary>
        public static string ToCalculationString(DateTime dateTime) {
            string calculationString = string.Empty;
            // Utc values are formatted as they are.
            if (dateTime.Kind == DateTimeKind.Utc)
                calculationString = string.Format("\"{0}\"", ToDateString(dateTime, false));
            else if (dateTime.Kind == DateTimeKind.Local)
                calculationString = string.Format("\"{0}\"", ToDateString(dateTime.ToUniversalTime(), false));
            else
                calculationString = string.Format("\"{0}\"", ToDateString(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), false));

            // A Local midnight whose UTC time is not midnight already carries a time from
            // ToDateString, so it gets no suffix.
            if (dateTime == dateTime.Date && (dateTime.Kind != DateTimeKind.Local || dateTime.ToUniversalTime().TimeOfDay == TimeSpan.Zero))
                calculationString = calculationString.Insert(calculationString.Length - 1, " 00:00:00");
            return calculationString;
        }

        /// <summary>
        /// Short or long date pattern of DateTimeCulture, with the matching time pattern appended
        /// only when the time of day is not zero.
        /// </summary>
        private static string ToDateString(DateTime dateTime, bool verbose) {
            StringBuilder builder = new StringBuilder();
            builder.Append(verbose ? dateTime.ToString(DateTimeCulture.DateTimeFormat.LongDatePattern) : dateTime.ToString(DateTimeCulture.DateTimeFormat.ShortDatePattern));
            // A midnight value stays a bare date; ToCalculationString adds the explicit midnight
            // time when it needs one.
            if (dateTime.TimeOfDay != TimeSpan.Zero) {
                builder.Append(" ");
                builder.Append(verbose ? dateTime.ToString(DateTimeCulture.DateTimeFormat.LongTimePattern) : dateTime.ToString(DateTimeCulture.DateTimeFormat.ShortTimePattern));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Culture named by "cms.datetime.format", falling back to the current culture. It is read
        /// on every access, so a configuration change takes effect at once. An unknown name makes
        /// GetCultureInfo throw.
        /// </summary>
        public static CultureInfo DateTimeCulture {
            get {
                return CultureInfo.GetCultureInfo(CMSConfigurationSettings.GetConfigString("cms.datetime.format", CultureInfo.CurrentCulture.Name));
            }
        }

        #endregion

        /// <summary>
        /// A new array is built on each access, so callers cannot change the shared list.
        /// </summary>
        public static string[] ProtectedCaseAttributeNames {
            get {
                return new string[] { "Matter Number", "Progression Status", "Matter Status", "Division", "We Act For", "Instruction Date", "BillingContact", "UniqueID" };
            }
        }

        /// <summary>
        /// Built fresh on each access, like ProtectedCaseAttributeNames.
        /// </summary>
        public static string[] ProtectedClientAttributeNames {
            get {
                return new string[] { "Client Name", "BillingContact", "UniqueID" };
            }
        }

		/// <summary>
		/// Appends ":id" to a chain of info IDs. Unsaved infos (ID -1) and null infos leave the
		/// chain unchanged. Example: "" with ID 12 gives ":12", and then ID 7 gives ":12:7".
		/// </summary>
		public static string AddToDependencyChain(string chain, IDataDrivenInfo info) {
			if (info == null || info.ID == -1)
				return chain;
			return string.Format("{0}:{1}", chain, info.ID);
		}

		/// <summary>
		/// Descriptor overload; checks the descriptor's ID.
		/// </summary>
		public static bool IsInDependencyChain(string chain, IDDInfoDescriptor infoDes) { return IsInDependencyChain(chain, infoDes.ID); }
		public static bool IsInDependencyChain(string chain, IDataDrivenInfo info) { return IsInDependencyChain(chain, info.ID); }
		/// <summary>
		/// Looks for ":id:" inside the chain or ":id" at its end. The delimiters stop ID 1 from
		/// matching inside ":12:7": that chain contains neither ":1:" nor ends with ":1", while ID
		/// 12 matches.
		/// </summary>
		public static bool IsInDependencyChain(string chain, Int32 infoId) {
			return chain.Contains(string.Format(":{0}:", infoId)) || chain.EndsWith(string.Format(":{0}", infoId));
		}

		/// <summary>
		/// Depth-first search from parent for the info with the given ID, through attribute values
		/// and one-to-many rows. The visited list of IDs stops cycles.
		/// </summary>
		public static IInfo Find(IInfo parent, int id) {
			return Find(parent, id, new List<int>());
		}

		private static IInfo Find(IInfo parent, int id, List<int> visited) {
			// An invalid target ID never matches, and IDs already explored are not searched again.
			if (parent == null || id == InfoBase.INVALID_ID || visited.Contains(parent.ID))
				return null;

			if (parent.ID == id)
				return parent;

			// The ID is recorded before children are searched, so a child that refers back is
			// skipped.
			visited.Add(parent.ID);

			// Non-data-driven infos can match themselves but have no children to search.
			IDataDrivenInfo dataDrivenInfo = parent as IDataDrivenInfo;
			if (dataDrivenInfo == null)
				return null;

            foreach (IDataDrivenAttribute attribute in dataDrivenInfo.Attributes) {
				IInfo find = null;

				if (attribute.Value is IInfo)
					find = Find(attribute.Value as IInfo, id, visited);
                else if (attribute.Value is OneToManyCollection && (attribute.Value as OneToManyCollection).Count != 0) {
					// Iterates over a copy, so changes to the collection during the search do not
					// break the loop.
					foreach (IDataDrivenInfo refInfo in new List<IDataDrivenInfo>(attribute.Value as OneToManyCollection)) {
						// Created afresh for each row, so it holds at most this row's
						// contact-context snapshot.
						List<List<int>> snapshotShots = new List<List<int>>();
						// Contact-context rows are searched with a copy of visited. IDs seen under
						// one contact context therefore do not block the same infos under sibling
						// rows, and the copy is merged back only when the target was found.
						if (0 == string.Compare(refInfo.ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true)) {
							List<int> snapshot = new List<int>();
							snapshot.AddRange(visited);
							find = Find(refInfo, id, snapshot);
							snapshotShots.Add(snapshot);
						}
						else
							find = Find(refInfo, id, visited);

						// The first row that finds the target ends the row loop.
						if (find != null) {
							foreach (List<int> snapshot in snapshotShots)
								visited.AddRange(snapshot);
							break;
						}
					}
				}

				// The first attribute that yields a match returns it; attribute order decides
				// between several paths.
				if (find != null)
					return find;
			}

			return null;
		}

		/// <summary>
		/// Flattens a one-to-many info and every nested one-to-many info into collection, parent
		/// first, depth first. It has no visited set, so the graph below info must be acyclic.
		/// Every row in nested collections must be a one-to-many info, because the loop casts each
		/// one.
		/// </summary>
		public static void Decompose(IDataDrivenOneToManyInfo info, ref OneToManyCollection collection) {
			// The info itself is added before its children, giving pre-order.
			collection.Add(info);
			foreach (IDataDrivenAttribute attribute in info.Attributes) {
				if (attribute.Value is IDataDrivenOneToManyInfo)
					Decompose(attribute.Value as IDataDrivenOneToManyInfo, ref collection);
                else if (attribute.Value is OneToManyCollection) {
					foreach (IDataDrivenOneToManyInfo refInfo in attribute.Value as OneToManyCollection)
						Decompose(refInfo, ref collection);
				}
			}
		}

        /// <summary>
        /// Decides whether an attribute shows in an info's summary. It needs a UI control with a
        /// class name. The SUMMARY_DISPLAY_KEYS are then checked in order: a literal "True" returns
        /// true, blank or "False" is skipped, and other text is evaluated as a formula against this
        /// info. Constant answers are cached per model ID and attribute name; formula answers are
        /// not.
        /// </summary>
        public static bool IsSummaryDisplay(IDataDrivenInfo info, IDataDrivenAttribute attribute) {
            // The per-model map is created on first use and shared by every info of that model.
            ConcurrentDictionary<string, bool> summaryLookup = ATTRIBUTE_ISSUMMARY_LOOKUP.GetOrAdd(info.ModelId, new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase));
            if (summaryLookup.ContainsKey(attribute.Model.Name))
                return summaryLookup[attribute.Model.Name];

            // Attributes with no rendered UI control never appear in summaries.
            if (attribute == null || attribute.Model == null || attribute.Model.UiControl == null || string.IsNullOrEmpty(attribute.Model.UiControl.ClassName))
                return summaryLookup[attribute.Model.Name] = false;

            bool isFormula = false;
            // Keys are checked in the order SUMMARY_DISPLAY_KEYS lists them; the first one that
            // says true wins.
            foreach (string key in OneToManyConstants.SUMMARY_DISPLAY_KEYS) {
                if (!attribute.Model.Attributes.ContainsKey(key))
                    continue;

                string value = attribute.Model.Attributes[key];
                // Blank and "False" values do not decide; the next key is tried.
                if (string.IsNullOrWhiteSpace(value) || 0 == string.Compare(value, bool.FalseString, true))
                    continue;
                // A constant true is cached for every info of the model.
                if (0 == string.Compare(value, bool.TrueString, true))
                    return summaryLookup[attribute.Model.Name] = true;

                // NOTE: FORMULAS ARE EVALUATED PER INFO SO THEY ARE NOT CACHED
                isFormula = true;
                // A true formula result is returned without caching, because another info may
                // evaluate differently.
                if (CalculationEngine.Instance.CalculateBoolean(value, info))
                    return true;
            }

            // After a formula was seen, a false result is left uncached for the same reason.
            if (!isFormula)
                summaryLookup[attribute.Model.Name] = false;
            return false;
        }

        /// <summary>
        /// Model-level check with no info to evaluate against. Any non-empty value other than
        /// "False" on a summary key counts as true, formulas included. Cached per attribute
        /// identifier.
        /// </summary>
        public static bool IsSummaryDisplay(IDataDrivenAttributeModel model) {
            if (ATTRIBUTEMODEL_ISSUMMARY_LOOKUP.ContainsKey(model.Identifier))
                return ATTRIBUTEMODEL_ISSUMMARY_LOOKUP[model.Identifier];

            // No rendered UI control means the attribute is never summary-displayed.
            if (model == null || model.UiControl == null || string.IsNullOrEmpty(model.UiControl.ClassName))
                return ATTRIBUTEMODEL_ISSUMMARY_LOOKUP[model.Identifier] = false;

            foreach (string key in OneToManyConstants.SUMMARY_DISPLAY_KEYS) {
                if (!model.Attributes.ContainsKey(key))
                    continue;

                string value = model.Attributes[key];
                if (string.IsNullOrEmpty(value) || 0 == string.Compare(value, bool.FalseString, true))
                    continue;

                // The first key with a usable value decides.
                return ATTRIBUTEMODEL_ISSUMMARY_LOOKUP[model.Identifier] = true;
            }
            return ATTRIBUTEMODEL_ISSUMMARY_LOOKUP[model.Identifier] = false;
        }

        /// <summary>
        /// Lists the IDs of infos reachable from info: attribute values, one-to-many rows and, for
        /// cases, the client. Each ID appears once, and the starting info itself is not listed.
        /// </summary>
        public static List<int> GetDependencyList(IInfo info) {
            List<int> dependencies = new List<int>();
            GetDependencyList(info, ref dependencies, new List<int>());
            return dependencies;
        }

        /// <summary>
        /// visited is shared across the whole walk, so each info is expanded at most once even when
        /// several parents reach it.
        /// </summary>
        private static void GetDependencyList(IInfo info, ref List<int> dependencies, List<int> visited) {
            if (!(info is IDataDrivenInfo) || visited.Contains(info.ID))
                return;

            // Logs each info expanded.
            CMSLogger.Logger.Debug(string.Format("PQ: Getting Dependency List for {0}", info.ID));
            visited.Add(info.ID);

            // For a case, the client comes from the case-client attribute when it holds a client
            // info, otherwise from the client session by ClientId. Its dependencies are listed
            // first, then its own ID.
            if (info is ICaseInfo) {
                IDataDrivenAttribute clientAttribute = GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, info as IDataDrivenInfo);
                IClientInfo clientInfo = clientAttribute != null && clientAttribute.Value is IClientInfo ? clientAttribute.Value as IClientInfo : ClientMgmtSessionSingleton.Session.GetClientByID((info as ICaseInfo).ClientId);
                GetDependencyList(clientInfo, ref dependencies, visited);
                if (!dependencies.Contains(clientInfo.ID))
                    dependencies.Add(clientInfo.ID);
            }

            // Direct info values and collection rows are both followed.
            foreach (IDataDrivenAttribute attribute in (info as IDataDrivenInfo).Attributes) {
                IInfo valueInfo = attribute.Value as IInfo;
                // Infos already expanded are neither re-listed nor walked again.
                if (valueInfo != null && !visited.Contains(valueInfo.ID)) {
                    if (!dependencies.Contains(valueInfo.ID))
                        dependencies.Add(valueInfo.ID);

                    // Each child walks into its own list, which is then merged without duplicates,
                    // so the parent lists a child before that child's dependencies.
                    List<int> subDependencies = new List<int>();
                    GetDependencyList(valueInfo, ref subDependencies, visited);
                    foreach (int dependency in subDependencies) {
                        if (!dependencies.Contains(dependency))
                            dependencies.Add(dependency);
                    }
                }

                // A collection's rows are listed even when they were visited through another path;
                // only their expansion is skipped.
                OneToManyCollection collection = attribute.Value as OneToManyCollection;
                if (collection == null || collection.Count == 0)
                    continue;

                foreach (IDataDrivenOneToManyInfo refInfo in collection) {
                    if (!dependencies.Contains(refInfo.ID))
                        dependencies.Add(refInfo.ID);

                    List<int> subDependencies = new List<int>();
                    GetDependencyList(refInfo, ref subDependencies, visited);
                    foreach (int dependency in subDependencies) {
                        if (!dependencies.Contains(dependency))
                            dependencies.Add(dependency);
                    }
                }
            }
        }

        /// <summary>
        /// Builds summary descriptors for an info, including those inherited from its one-to-one
        /// entity. A visited stack guards against entity cycles.
        /// </summary>
        public static List<IDataDrivenEntityDescriptorAttribute> GetDescriptorAttributes(IDataDrivenInfo info) {
            List<IDataDrivenEntityDescriptorAttribute> attributes = new List<IDataDrivenEntityDescriptorAttribute>();
            _GetDescriptorAttributes(info, ref attributes, new Stack<int>());
            return attributes;
        }

        /// <summary>
        /// Adds a descriptor for each summary-displayed attribute with a non-empty display value,
        /// plus tag-derived ones. It then merges descriptors from one-to-one entity rows whose
        /// names are not yet present, ignoring case. Case infos finally get the backward-compatible
        /// extras.
        /// </summary>
        public static void _GetDescriptorAttributes(IDataDrivenInfo info, ref List<IDataDrivenEntityDescriptorAttribute> attributes, Stack<int> visited) {
            if (info == null || visited.Contains(info.ID))
                return;

            try {
                // Pushed inside try so the finally block can pop it on any exit.
                visited.Push(info.ID);

                List<IDataDrivenInfo> entities = new List<IDataDrivenInfo>();
                foreach (IDataDrivenAttribute attribute in info.Attributes) {
                    // Formula-based summary flags are evaluated against this info.
                    if (!IsSummaryDisplay(info, attribute))
                        continue;

                    // Null for dates at or below MIN_VALUE, and dropped along with empty values.
                    IDataDrivenEntityDescriptorAttribute descriptor = ToDescriptorAttribute(attribute);
                    if (descriptor != null && !string.IsNullOrEmpty(descriptor.Value)) {
                        attributes.Add(descriptor);
                        AddAttributesForTags(attributes, attribute);
                    }

                    // Only a one-to-one holding exactly one row of the entity model is followed.
                    if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && attribute.Value is OneToManyCollection && (attribute.Value as OneToManyCollection).Count == 1 && 0 == string.Compare((attribute.Value as OneToManyCollection)[0].ModelId, KnownDataDrivenEntities.ENTITY, true))
                        entities.Add((attribute.Value as OneToManyCollection)[0]);
                }

                // Entity descriptors go into a separate list so that names already present on the
                // info take precedence.
                foreach (IDataDrivenInfo entity in entities) {
                    List<IDataDrivenEntityDescriptorAttribute> entityAttributes = new List<IDataDrivenEntityDescriptorAttribute>();
                    _GetDescriptorAttributes(entity, ref entityAttributes, visited);
                    foreach (IDataDrivenEntityDescriptorAttribute entityAttribute in entityAttributes) {
                        // Linear name check ignoring case; a name taken by the info or by an
                        // earlier entity is not added again.
                        bool exists = false;
                        foreach (IDataDrivenEntityDescriptorAttribute existing in attributes) {
                            if (0 == string.Compare(existing.Name, entityAttribute.Name, true)) {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                            attributes.Add(entityAttribute);
                    }
                }

                // Case extras are added after entity merging, without a duplicate check.
                if (info is IDataDrivenCaseInfo)
                    AddBackwardCompatibleCaseAttributes(info as IDataDrivenCaseInfo, ref attributes);
            }
            finally {
                // The top of the stack should be this info's ID; a mismatch is logged and the
                // stack left unchanged.
                if (visited.Peek() == info.ID)
                    visited.Pop();
                else
                    CMSLogger.Logger.ErrorFormat("Uncoordinated Pop of {0} from visited Stack", info.ID);
            }
        }

        /// <summary>
        /// Adds a hidden descriptor for each non-empty replacement tag of an attribute unless a
        /// descriptor of that name already exists. Existing names are compared with spaces removed
        /// and case kept, so a descriptor "Matter Name" blocks the tag "MatterName". Each new
        /// descriptor takes the tag's formatter output when the tag names a formatter class,
        /// otherwise the attribute's display value.
        /// </summary>
        private static void AddAttributesForTags(List<IDataDrivenEntityDescriptorAttribute> attributes, IDataDrivenAttribute attribute) {
            // Null and empty keys are ignored.
            List<string> tags = attribute.Model.Replacements.Keys.Where(key => !string.IsNullOrEmpty(key)).ToList();
            // Names are normalised once; tags added below are appended so later duplicate tags are
            // skipped too.
            List<string> names = attributes.Select(a => a.Name.Replace(" ", string.Empty)).ToList();

            foreach (string tag in tags) {
                if (names.Contains(tag))
                    continue;

                // Starts from the attribute's own descriptor, so name, role and value are set
                // before the overrides below.
                IDataDrivenEntityDescriptorAttribute descriptor = ToDescriptorAttribute(attribute);
                IReplacementTag replacementTag = attribute.Model.Replacements[tag];
                // The formatter runs only when the tag names a class; otherwise the plain display
                // value stays.
                if (!string.IsNullOrEmpty(replacementTag.ClassName)) {
                    IReplacementFormatter formatter = replacementTag.GetReplacementFormatter();
                    if (formatter != null)
                        descriptor.Value = formatter.FormatReplacement(replacementTag.Tag, attribute);
                }
                // The descriptor is renamed to the tag so replacement lookups can find it.
                descriptor.Name = tag;
                // Marked hidden so GetSummaryAttributes leaves tag entries out.
                descriptor.SummaryDisplay = false;
                attributes.Add(descriptor);
                names.Add(descriptor.Name);
            }
        }

        /// <summary>
        /// Appends the fixed case descriptors in this order: name, reference, storage for closed
        /// cases, case date, matter type and undertaking. Case date and undertaking depend on the
        /// case model's summarydisplay settings.
        /// </summary>
        private static void AddBackwardCompatibleCaseAttributes(IDataDrivenCaseInfo info, ref List<IDataDrivenEntityDescriptorAttribute> attributes) {
            if (info == null)
                return;

            // The Name and Reference descriptors are added even if the same names already came
            // from summary attributes.
            IDataDrivenEntityDescriptorAttribute descriptor = ToDescriptorAttribute(GetAttribute("Name", info));
            if (descriptor != null)
                attributes.Add(descriptor);

            descriptor = ToDescriptorAttribute(GetAttribute("Reference", info));
            if (descriptor != null)
                attributes.Add(descriptor);

            // The base case model supplies the role-to-attribute mapping used for the date and
            // undertaking checks.
            IDataDrivenModel caseModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE);
            // Fetched once and kept for the process; it supplies the singular case label.
            if (domain == null)
                domain = ConfigurationMgmtSessionSingleton.Session.GetDomainConfig();

            ICaseInfo caseInfo = info as ICaseInfo;
            // Storage is shown only for closed cases that have a storage value.
            if (caseInfo.Closed && !string.IsNullOrEmpty(caseInfo.Storage)) {
                descriptor = new DataDrivenEntityDescriptorAttribute();
                descriptor.SummaryDisplay = true;
                descriptor.Name = "Storage";
                descriptor.Value = caseInfo.Storage;
                attributes.Add(descriptor);
            }

            // The case date is shown only when the case model maps the CaseDate role to an
            // attribute.
            if (caseModel != null && caseModel.AttributeRoles.ContainsKey("CaseDate")) {
                IDataDrivenAttributeModel caseDateModel = caseModel.GetAttributeModel(caseModel.AttributeRoles["CaseDate"]);
                // Needs summarydisplay "True" on that attribute model and a date after MIN_VALUE.
                // The label is the singular case name followed by " Date", so a singular of
                // "Matter" gives "Matter Date".
                bool showCaseDate = caseDateModel != null && caseDateModel.Attributes.ContainsKey("summarydisplay") && 0 == string.Compare(caseDateModel.Attributes["summarydisplay"], bool.TrueString, true) && info.CaseDate.Ticks > MIN_VALUE.Ticks;
                if (showCaseDate) {
                    descriptor = new DataDrivenEntityDescriptorAttribute();
                    descriptor.SummaryDisplay = true;
                    descriptor.Name = string.Format("{0} Date", domain.CaseSingular);
                    descriptor.Value = caseInfo.CaseDate.ToLongDateString();
                    attributes.Add(descriptor);
                }
            }

            // Computed once across all models: it holds the single category shared by every case
            // model (ignoring case), or empty when there are none or they differ.
            if (SingleMatterTypeCategory == null) {
                foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values) {
                    IDataDrivenCaseModel caseTypeModel = model as IDataDrivenCaseModel;
                    if (caseTypeModel == null)
                        continue;
                    if (SingleMatterTypeCategory == null)
                        SingleMatterTypeCategory = caseTypeModel.Category;
                    else if (0 != string.Compare(SingleMatterTypeCategory, caseTypeModel.Category, true)) {
                        SingleMatterTypeCategory = string.Empty;
                        break;
                    }
                }
                if (SingleMatterTypeCategory == null)
                    SingleMatterTypeCategory = string.Empty;
            }

            // Always added for case infos; Category and Instance are joined with a backslash.
            DataDrivenEntityDescriptorAttribute matterType = new DataDrivenEntityDescriptorAttribute();
            matterType.SummaryDisplay = true;
            matterType.Name = "Matter Type";
            matterType.Value = string.Format("{0}\\{1}", caseInfo.Category, caseInfo.Instance);
            if (string.IsNullOrWhiteSpace(SingleMatterTypeCategory))
                matterType.Value = string.Format("{0}\\{1}", caseInfo.Category, caseInfo.Instance);
            attributes.Add(matterType);

            // Configuration failures are logged, and the undertaking line is then left out while
            // the caption is empty.
            try {
                if (string.IsNullOrEmpty(UNDERTAKING_TEXT)) {
                    IRemoteConfiguration configuration = (IRemoteConfiguration)Util.SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME);
                    UNDERTAKING_TEXT = configuration.GetConfigString("cms.undertaking.name", "Undertaking");
                }
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }

            // Defaults to showing; only a mapped undertaking attribute model without
            // summarydisplay "True" hides it.
            bool showUndertaking = true;
            // The Undertakings role must be mapped on the case model for its setting to apply.
            if (caseModel != null && caseModel.AttributeRoles.ContainsKey("Undertakings")) {
                IDataDrivenAttributeModel undertakingModel = caseModel.GetAttributeModel(caseModel.AttributeRoles["Undertakings"]);
                if (undertakingModel != null)
                    showUndertaking = undertakingModel.Attributes.ContainsKey("summarydisplay") && 0 == string.Compare(undertakingModel.Attributes["summarydisplay"], bool.TrueString, true);
            }

            // Needs a caption and a non-empty textual undertaking.
            if (showUndertaking && !string.IsNullOrEmpty(UNDERTAKING_TEXT) && !string.IsNullOrEmpty(caseInfo.Undertaking.ToString())) {
                DataDrivenEntityDescriptorAttribute undertaking = new DataDrivenEntityDescriptorAttribute();
                undertaking.SummaryDisplay = true;
                undertaking.Name = UNDERTAKING_TEXT;
                undertaking.Value = caseInfo.Undertaking.ToString();
                attributes.Add(undertaking);
            }
        }

        /// <summary>
        /// Converts an attribute to a descriptor. Dates at or below MIN_VALUE give null, treated as
        /// unset. A one-to-many yields a descriptor built from the collection's text. Other values
        /// take the UI caption (else the name), optionally prefixed by context, plus the first-role
        /// text, the display value, and SummaryDisplay when a UI class is set.
        /// </summary>
        public static IDataDrivenEntityDescriptorAttribute ToDescriptorAttribute(IDataDrivenAttribute attribute, string context = "") {
            // Ticks comparison, so MIN_VALUE itself also counts as empty.
            if (attribute.Value is DateTime && ((DateTime)attribute.Value).Ticks <= MIN_VALUE.Ticks)
                return null;

            // For collections the caption comes from the model's own "label.title" property, read
            // only when a UI control exists.
            if (attribute.Value is OneToManyCollection) {
                string name = attribute.Model.Name;
                if (attribute.Model.UiControl != null && !string.IsNullOrEmpty(attribute.Model.Attributes.GetString("label.title", string.Empty)))
                    name = attribute.Model.Attributes.GetString("label.title", string.Empty);
                return new DataDrivenEntityDescriptorAttribute(name, attribute.Model.Attributes.GetString("role", string.Empty), (attribute.Value as OneToManyCollection).ToString(), true);
            }

            // Non-collection values are built field by field.
            DataDrivenEntityDescriptorAttribute descriptor = new DataDrivenEntityDescriptorAttribute();
            descriptor.Name = attribute.Model.Name;
            if (attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey("label.title")) {
                descriptor.Name = Convert.ToString(attribute.Model.UiControl.Attributes["label.title"]);
                if (string.IsNullOrEmpty(descriptor.Name))
                    descriptor.Name = attribute.Model.Name;
            }
            // Example: context "Client" and caption "Name" give "Client Name".
            if (!string.IsNullOrEmpty(context))
                descriptor.Name = string.Format("{0} {1}", context, descriptor.Name);
            descriptor.Role = attribute.Model.Attributes.GetString("role", string.Empty);
            descriptor.Value = ToDisplayValue(attribute);
            // The summary flag follows only whether a UI class exists, not the summary keys;
            // GetDescriptorAttributes applies those separately.
            descriptor.SummaryDisplay = attribute.Model.UiControl != null && !string.IsNullOrEmpty(attribute.Model.UiControl.ClassName);
            return descriptor;
        }

        /// <summary>
        /// Turns a value into display text. Dates use the control's "dateformat" or "dataformat",
        /// otherwise the long date custom pattern. Other values try the control's "format", then
        /// the first replacement tag with a formatter, then ToString. The result is trimmed, and a
        /// null value gives an empty string.
        /// </summary>
        public static string ToDisplayValue(IDataDrivenAttribute attribute) {
            string displayValue = string.Empty;
            // Only DateTime values take the date branch.
            if (attribute.Value is DateTime) {
                string format = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongDatePattern);
                // Both spellings are accepted; "dateformat" wins when both are present.
                if (attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes != null && (attribute.Model.UiControl.Attributes.ContainsKey("dateformat") || attribute.Model.UiControl.Attributes.ContainsKey("dataformat"))) {
                    try {
                        string formatKey = attribute.Model.UiControl.Attributes.ContainsKey("dateformat") ? "dateformat" : "dataformat";
                        format = attribute.Model.UiControl.Attributes[formatKey].ToString();
                    }
                    catch (Exception) { } // keep the default format
                }
                // An invalid custom format falls back to the default date text.
                try {
                    displayValue = ((DateTime)attribute.Value).ToString(format);
                }
                catch (Exception) {
                    displayValue = attribute.Value.ToString();
                }
            }
            else if (attribute.Value != null) {
                // Tracks whether any formatting step succeeded, so only one fallback applies.
                bool formatted = false;
                // Example: format "N2" builds "{0:N2}", so 1234.5 becomes "1,234.50" under a
                // culture that groups with commas.
                if (attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes != null && attribute.Model.UiControl.Attributes.ContainsKey("format")) {
                    try {
                        StringBuilder format = new StringBuilder();
                        format.Append("{0:");
                        format.Append(attribute.Model.UiControl.Attributes["format"]);
                        format.Append("}");
                        displayValue = string.Format(format.ToString(), attribute.Value);
                        formatted = true;
                    }
                    catch (Exception) { } // fall back to the replacement or plain value
                }
                // Only the first tag with a working formatter is used.
                if (!formatted && attribute.Model.Replacements.Count != 0) {
                    foreach (IReplacementTag tag in attribute.Model.Replacements.Values) {
                        if (tag != null && !string.IsNullOrEmpty(tag.ClassName)) {
                            IReplacementFormatter formatter = tag.GetReplacementFormatter();
                            if (formatter != null) {
                                displayValue = formatter.FormatReplacement(tag.Tag, attribute);
                                formatted = true;
                                break;
                            }
                        }
                    }
                }
                // Plain ToString is the last resort.
                if (!formatted)
                    displayValue = attribute.Value.ToString();
            }
            // Trimmed so padded formatter output compares cleanly.
            return displayValue.Trim();
        }

        /// <summary>
        /// Gives the typed default for an attribute. Without a SQL class it is null. Without a
        /// factory it is 1900-01-01 for attributes with the casedate role and null otherwise.
        /// Otherwise the factory's conversion is used, truncated to the date for date-only
        /// controls. Results are cached per SQL class name and default text, except collections,
        /// user infos and dates, so those come back fresh on each call.
        /// </summary>
        public static object ToDefaultValue(IDataDrivenAttributeModel model) {
            if (model == null || model.SqlClass == null || string.IsNullOrEmpty(model.SqlClass.ClassName))
                return null;

            // Example key: "MyDateFactory:today" for SQL class MyDateFactory and default text
            // "today".
            string cacheKey = string.Format("{0}:{1}", model.SqlClass.ClassName, model.DefaultValue);
            if (DEFAULT_VALUE_CACHE.ContainsKey(cacheKey))
                return DEFAULT_VALUE_CACHE[cacheKey];

            // Factory lookup by class name; factories without the extended interface are treated
            // as missing.
            ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[model.SqlClass.ClassName] as ISqlTypeFactoryEx;
            if (factory == null) {
                // Roles are split on ';' and compared ignoring case.
                foreach (string role in model.Attributes.GetString("role", string.Empty).Split(';')) {
                    if (0 == string.Compare(role, "casedate", true)) {
                        // This equals MIN_VALUE, so ToDescriptorAttribute treats such a default as
                        // unset.
                        object caseDate = new DateTime(1900, 1, 1, 0, 0, 0, 0).Date;
                        DEFAULT_VALUE_CACHE[cacheKey] = caseDate;
                        return caseDate;
                    }
                }
                DEFAULT_VALUE_CACHE[cacheKey] = null;
                return null;
            }

            // A conversion that throws caches null, so it is not retried for the same key.
            try {
                object defaultValue = factory.ToDefaultValue(model.DefaultValue);
                // Date-only detection uses the same format tests as IsDateAndTimeDateAttribute.
                if (defaultValue is DateTime && model.UiControl != null) {
                    // A date with no format keys is treated as date-only and loses its time.
                    bool dateOnly = true;
                    if (model.UiControl.Attributes.ContainsKey("timeformat"))
                        dateOnly = false;
                    else if (model.UiControl.Attributes.ContainsKey("dateformat")) {
                        string dateFormat = Convert.ToString(model.UiControl.Attributes["dateformat"]);
                        dateOnly = dateFormat.IndexOf("hh", StringComparison.CurrentCultureIgnoreCase) == -1 && dateFormat.IndexOf("mm") == -1 && dateFormat.IndexOf("ss") == -1 && dateFormat.IndexOf("tt") == -1;
                    }
                    if (dateOnly)
                        defaultValue = ((DateTime)defaultValue).Date;
                }

                // NOTE: DO NOT CACHE MUTABLE OR TIME DEPENDENT DEFAULTS
                if (!(defaultValue is OneToManyCollection) && !(defaultValue is IUserInfo) && !(defaultValue is DateTime))
                    DEFAULT_VALUE_CACHE[cacheKey] = defaultValue;
                // Collections, user infos and dates skip the cache, so each call builds a new one.
                return defaultValue;
            }
            catch (Exception) {
                // Failures are cached as null for that key.
                DEFAULT_VALUE_CACHE[cacheKey] = null;
                return null;
            }
        }

        /// <summary>
        /// Builds the parameter and adds it straight to the command.
        /// </summary>
        private static SqlParameter AddParameter(ref SqlCommand command, IDataDrivenInfo info, IDataDrivenAttribute attribute) {
            return command.Parameters.Add(AddParameter(command, info, attribute));
        }

        /// <summary>
        /// Builds an attribute's SQL parameter without adding it. Returns null when the attribute
        /// has no SQL type factory.
        /// </summary>
        private static SqlParameter AddParameter(SqlCommand command, IDataDrivenInfo info, IDataDrivenAttribute attribute) {
            // The factory is looked up per attribute model and initialised for this call only.
            ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attribute.Model];
            if (factory == null)
                return null;

            // A copy of the SQL class properties is taken so adding parent keys leaves the model's
            // own table unchanged.
            Hashtable properties = new Hashtable(attribute.Model.SqlClass.Attributes);
            // The factory receives the owning info and attribute through these two keys.
            properties[OneToManyConstants.PARENT_INFO] = info;
            properties[OneToManyConstants.PARENT_ATTRIBUTE] = attribute;
            factory.Initialise(properties);

            SqlParameter parameter = null;
            // One-to-many factories also receive the target model ID named on the SQL class.
            if (factory is IOneToManySqlTypeFactory) {
                string modelId = Convert.ToString(attribute.Model.SqlClass.Attributes[OneToManyConstants.MODEL]);
                parameter = (factory as IOneToManySqlTypeFactory).ToSqlParameter(modelId, info, attribute);
            }
            else
                parameter = factory.ToSqlParameter(attribute);
            return parameter;
        }

        public static List<SqlCommand> InsertCommands(IDataDrivenInfo info) {
            List<SqlCommand> commands = new List<SqlCommand>();
            Dictionary<string, SqlCommand> tableCommands = new Dictionary<string, SqlCommand>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, StringBuilder> columns = new Dictionary<string, StringBuilder>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, StringBuilder> values = new Dictionary<string, StringBuilder>(StringComparer.OrdinalIgnoreCase);
            // Records which attribute and owning info each command needs, so parameters can be
            // built in parallel afterwards.
            ConcurrentDictionary<SqlCommand, ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>> commandParameters = new ConcurrentDictionary<SqlCommand, ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>>();
            ConcurrentDictionary<SqlCommand, ConcurrentBag<SqlParameter>> parameters = new ConcurrentDictionary<SqlCommand, ConcurrentBag<SqlParameter>>();

            // Without an ID attribute no fragment command is seeded; attributes still create their
            // own commands below.
            IDataDrivenAttribute idAttribute = GetAttribute(KnownEntityAttributeProperties.ID, info);
            if (idAttribute != null) {
                // Each fragment table needs the ID so its row can be joined back to the entity.
                foreach (string table in info.Model.ModelAttributeTable.Keys) {
                    IDataDrivenModel tableModel = DDMdlCache.Instance.GetModel(table);
                    // Tables that do not resolve to a model, and accounts tables, are not written
                    // by this path.
                    if (tableModel == null || tableModel.Attributes.GetBoolean("accounts.table", false))
                        continue;

                    SqlCommand command = new SqlCommand();
                    commands.Add(command);
                    tableCommands[table] = command;
                    columns[table] = new StringBuilder();
                    values[table] = new StringBuilder();
                    commandParameters[command] = new ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>();
                    parameters[command] = new ConcurrentBag<SqlParameter>();

                    // Added synchronously before any parallel work, so the ID is the first
                    // parameter of each fragment command.
                    AddParameter(ref command, info, idAttribute);

                    StringBuilder builder = columns[table];
                    if (builder.Length != 0)
                        builder.Append(", ");
                    // The column and value lists must stay in the same order; value names assume
                    // the factory names parameters "@" plus SqlName.
                    builder.AppendFormat("[{0}]", idAttribute.Model.SqlName);

                    builder = values[table];
                    if (builder.Length != 0)
                        builder.Append(", ");
                    builder.AppendFormat("@{0}", idAttribute.Model.SqlName);
                }
            }

            // Iterates the model registered under the info's ModelId rather than info.Model, so
            // the column set is the full registered one.
            foreach (IDataDrivenAttributeModel attributeModel in DDMdlCache.Instance.GetModel(info.ModelId).AttributeModels) {
                // A missing attribute is replaced by a blank one so the insert still names the
                // column.
                IDataDrivenAttribute attribute = GetAttribute(attributeModel.Name, info);
                if (attribute == null)
                    attribute = new DataDrivenAttributeBase(attributeModel, true);

                // The ID was already written for each fragment table.
                if (IsAttribute(KnownEntityAttributeProperties.ID, attribute, false))
                    continue;
                // Only attributes with a SQL class and a column name are persisted.
                if (attribute.Model.SqlClass == null || string.IsNullOrEmpty(attribute.Model.SqlClass.ClassName) || string.IsNullOrEmpty(attribute.Model.SqlName))
                    continue;
                // Accounts columns are excluded here just like accounts tables.
                if (attribute.Model.Attributes.GetBoolean("accounts.table", false))
                    continue;

                // Defaults to the model's own table when no fragment lists the attribute.
                string table = info.Model.SqlName;
                // The first fragment listing the attribute wins.
                foreach (string modelTable in info.Model.ModelAttributeTable.Keys) {
                    if (info.Model.ModelAttributeTable[modelTable].Contains(attribute.Model.Name)) {
                        table = modelTable;
                        break;
                    }
                }

                // A table not seeded above gets a command with no ID parameter.
                if (!tableCommands.ContainsKey(table)) {
                    SqlCommand newCommand = new SqlCommand();
                    commands.Add(newCommand);
                    tableCommands[table] = newCommand;
                    columns[table] = new StringBuilder();
                    values[table] = new StringBuilder();
                    commandParameters[newCommand] = new ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>();
                    parameters[newCommand] = new ConcurrentBag<SqlParameter>();
                }

                SqlCommand command = tableCommands[table];
                // The parameter is deferred; only the column and value text is built now.
                commandParameters[command][attribute] = info;

                StringBuilder builder = columns[table];
                if (builder.Length != 0)
                    builder.Append(", ");
                builder.AppendFormat("[{0}]", attribute.Model.SqlName);

                builder = values[table];
                if (builder.Length != 0)
                    builder.Append(", ");
                builder.AppendFormat("@{0}", attribute.Model.SqlName);
            }

            // Parameters are built in parallel per command and per attribute; the bag collects
            // them in no fixed order, which is fine because they are named.
            Parallel.ForEach(commandParameters.Keys, command => {
                Parallel.ForEach(commandParameters[command].Keys, attribute => {
                    parameters[command].Add(AddParameter(command, commandParameters[command][attribute], attribute));
                });
            });

            // Adding to SqlCommand.Parameters is done on one thread after the parallel build.
            foreach (SqlCommand command in parameters.Keys) {
                foreach (SqlParameter parameter in parameters[command])
                    command.Parameters.Add(parameter);
            }

            // Each table's final SQL uses the SqlName of the model the table key resolves to.
            foreach (string table in tableCommands.Keys) {
                SqlCommand command = tableCommands[table];
                // Example: "INSERT INTO [T2] ([id], [Notes]) VALUES (@id, @Notes)".
                command.CommandText = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", DDMdlCache.Instance.GetModel(table).SqlName, columns[table], values[table]);
            }

            return commands;
        }

        public static List<SqlCommand> UpdateCommands(IDataDrivenInfo info) {
            List<SqlCommand> commands = new List<SqlCommand>();
            Dictionary<string, SqlCommand> tableCommands = new Dictionary<string, SqlCommand>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, StringBuilder> assignments = new Dictionary<string, StringBuilder>(StringComparer.OrdinalIgnoreCase);
            ConcurrentDictionary<SqlCommand, ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>> commandParameters = new ConcurrentDictionary<SqlCommand, ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>>();
            ConcurrentDictionary<SqlCommand, ConcurrentBag<SqlParameter>> parameters = new ConcurrentDictionary<SqlCommand, ConcurrentBag<SqlParameter>>();
            // Walks the info's actual attributes, so attributes stripped from the info are not
            // written.
            List<IDataDrivenAttribute> attributes = info.Attributes;

            // Each fragment command is seeded with the ID assignment and parameter first.
            IDataDrivenAttribute idAttribute = GetAttribute(KnownEntityAttributeProperties.ID, info);
            if (idAttribute != null) {
                foreach (string table in info.Model.ModelAttributeTable.Keys) {
                    IDataDrivenModel tableModel = DDMdlCache.Instance.GetModel(table);
                    if (tableModel == null || tableModel.Attributes.GetBoolean("accounts.table", false))
                        continue;

                    SqlCommand command = new SqlCommand();
                    commands.Add(command);
                    tableCommands[table] = command;
                    commandParameters[command] = new ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>();
                    parameters[command] = new ConcurrentBag<SqlParameter>();
                    assignments[table] = new StringBuilder();

                    // Added first and synchronously, so a command that gains nothing else has
                    // exactly one parameter, matching the check below.
                    AddParameter(ref command, info, idAttribute);

                    StringBuilder builder = assignments[table];
                    if (builder.Length != 0)
                        builder.Append(", ");
                    // The ID is also assigned in the SET list, in "[col]=@col" form.
                    builder.AppendFormat("[{0}]=@{0}", idAttribute.Model.SqlName);
                }
            }

            // Indexed loop over the info's attribute list.
            for (int i = 0; i < attributes.Count; i++) {
                IDataDrivenAttribute attribute = attributes[i];
                // A null entry abandons the whole build, and the method returns null instead of a
                // partial list.
                if (attribute == null)
                    return null;

                // The ID is already present in each fragment command.
                if (IsAttribute(KnownEntityAttributeProperties.ID, attribute, false))
                    continue;

                // Mandatory columns are written even when clean.
                bool mandatoryColumn = false;
                foreach (string column in MANDATORY_COLUMNS) {
                    if (IsAttribute(column, attribute, false)) {
                        mandatoryColumn = true;
                        break;
                    }
                }

                // Clean attributes and attributes without a SQL mapping are skipped unless
                // mandatory.
                if (!mandatoryColumn && (!attribute.IsDirty || attribute.Model.SqlClass == null || string.IsNullOrEmpty(attribute.Model.SqlClass.ClassName) || string.IsNullOrEmpty(attribute.Model.SqlName)))
                    continue;
                if (attribute.Model.Attributes.GetBoolean("accounts.table", false))
                    continue;

                // Default target when fragment routing is off or no fragment lists the attribute.
                string table = info.Model.SqlName;
                // Defaults to true; turning it off sends every assignment to the model's own
                // table.
                if (CMSConfigurationSettings.GetConfigBoolean("fragment", true)) {
                    foreach (string modelTable in info.Model.ModelAttributeTable.Keys) {
                        if (info.Model.ModelAttributeTable[modelTable].Contains(attribute.Model.Name)) {
                            table = modelTable;
                            break;
                        }
                    }
                }

                // Tables reached for the first time here get a command without an ID parameter.
                if (!tableCommands.ContainsKey(table)) {
                    SqlCommand newCommand = new SqlCommand();
                    commands.Add(newCommand);
                    tableCommands[table] = newCommand;
                    assignments[table] = new StringBuilder();
                    commandParameters[newCommand] = new ConcurrentDictionary<IDataDrivenAttribute, IDataDrivenInfo>();
                    parameters[newCommand] = new ConcurrentBag<SqlParameter>();
                }

                SqlCommand command = tableCommands[table];
                commandParameters[command][attribute] = info;

                StringBuilder builder = assignments[table];
                if (builder.Length != 0)
                    builder.Append(", ");
                builder.AppendFormat("[{0}]=@{0}", attribute.Model.SqlName);
            }

            // Parameters are built in parallel, then attached on one thread below.
            Parallel.ForEach(commandParameters.Keys, command => {
                Parallel.ForEach(commandParameters[command].Keys, attribute => {
                    parameters[command].Add(AddParameter(command, commandParameters[command][attribute], attribute));
                });
            });

            foreach (SqlCommand command in parameters.Keys) {
                foreach (SqlParameter parameter in parameters[command])
                    command.Parameters.Add(parameter);
            }

            foreach (string table in tableCommands.Keys) {
                // Commands are checked per table after parameters are attached; ID-only commands
                // are removed from the returned list instead of being given SQL.
                SqlCommand command = tableCommands[table];
                // NOTE: NOTHING TO UPDATE WHEN ONLY THE ID PARAMETER IS PRESENT
                if (idAttribute != null && command.Parameters.Count == 1 && 0 == string.Compare(command.Parameters[0].ParameterName, string.Format("@{0}", idAttribute.Model.SqlName), true))
                    commands.Remove(command);
                else
                    command.CommandText = string.Format("UPDATE [{0}] SET {1} WHERE [{0}].[id]=@id", DDMdlCache.Instance.GetModel(table).SqlName, assignments[table]);
            }

            // Can be empty when nothing is dirty.
            return commands;
        }

        /// <summary>
        /// Builds one DELETE per fragment table keyed on the info's ID. Accounts tables and
        /// unresolved tables are skipped, and only tables listed in ModelAttributeTable are
        /// touched.
        /// </summary>
        public static List<SqlCommand> DeleteCommands(IDataDrivenInfo info) {
            List<SqlCommand> commands = new List<SqlCommand>();
            foreach (string table in info.Model.ModelAttributeTable.Keys) {
                IDataDrivenModel tableModel = DDMdlCache.Instance.GetModel(table);
                if (tableModel == null || tableModel.Attributes.GetBoolean("accounts.table", false))
                    continue;

                SqlCommand command = new SqlCommand();
                // Example: "DELETE FROM [T1] WHERE [T1].[id]=@id".
                command.CommandText = string.Format("DELETE FROM [{0}] WHERE [{0}].[id]=@id", tableModel.SqlName);
                // The info's ID is bound directly, without going through a SQL type factory.
                command.Parameters.Add("@id", SqlDbType.Int).Value = info.ID;
                commands.Add(command);
            }
            return commands;
        }

        /// <summary>
        /// Returns the model followed by the models it joins through fast one-to-one attributes,
        /// plus the matching join SQL. The first call for a ModelName builds and caches both using
        /// the attributes passed on that call; later calls return copies from the cache whatever
        /// attributes they pass.
        /// </summary>
        public static void AllModels(IDataDrivenModel model, List<string> attributes, out List<IDataDrivenModel> allModels, out List<string> one2OneJoins) {
            // Double-checked under a lock so the lists are built once per ModelName.
            if (!AllModelCache.ContainsKey(model.ModelName)) {
                lock (AllModelCache) {
                    if (!AllModelCache.ContainsKey(model.ModelName)) {
                        // The list is created under the lock before joins are added.
                        AllModelCache[model.ModelName] = new List<IDataDrivenModel>();
                        AllModelCache[model.ModelName].Add(model);

                        one2OneJoins = new List<string>();
                        List<IDataDrivenModel> joinedModels = new List<IDataDrivenModel>();
                        foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
                            // Only attributes in the requested set can add joins; a null set
                            // allows all.
                            if (!IsAttribute(attributes, attributeModel, false))
                                continue;
                            // A join needs a one-to-one attribute whose SQL class names a target
                            // model.
                            if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && attributeModel.SqlClass != null && attributeModel.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL))
                                AddOneToOneJoin(model, attributeModel, ref joinedModels, ref one2OneJoins);
                        }
                        // Joined models follow the base model in the cached list.
                        AllModelCache[model.ModelName].AddRange(joinedModels);
                        One2OneJoinsCache[model.ModelName] = one2OneJoins;
                    }
                }
            }

            // Callers receive copies, so changing them cannot alter the cache.
            allModels = new List<IDataDrivenModel>();
            if (AllModelCache.ContainsKey(model.ModelName))
                allModels.AddRange(AllModelCache[model.ModelName]);

            // Copied for the same reason.
            one2OneJoins = new List<string>();
            if (One2OneJoinsCache.ContainsKey(model.ModelName))
                one2OneJoins.AddRange(One2OneJoinsCache[model.ModelName]);
        }

        /// <summary>
        /// Adds a join from model to the target of a one-to-one attribute through the dd_manytomany
        /// link table. It only runs when "cms.fast.onetoone" is true, and it is skipped when the
        /// target model is unknown.
        /// </summary>
        public static void AddOneToOneJoin(IDataDrivenModel model, IDataDrivenAttributeModel attribute, ref List<IDataDrivenModel> models, ref List<string> joins) {
            // Defaults to false, so joins are produced only when explicitly enabled.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.fast.onetoone", false))
                return;

            // The target model is looked up by the ID stored on the SQL class.
            IDataDrivenModel joinModel = DDMdlCache.Instance.GetModelById(attribute.SqlClass.Attributes[OneToManyConstants.MODEL] as string);
            if (joinModel == null)
                return;

            models.Add(joinModel);
            // The link alias is d plus the number of joins so far, so the first join uses d0 and
            // the second d1. Example: " INNER JOIN [dd_manytomany] as d0 ON [M].[col] = d0.[fkid]
            // LEFT JOIN [J] ON [J].[id] = d0.[pkid]".
            joins.Add(string.Format(" INNER JOIN [dd_manytomany] as d{0} ON [{1}].[{2}] = d{0}.[fkid] LEFT JOIN [{3}] ON [{3}].[id] = d{0}.[pkid]", joins.Count, model.SqlName, attribute.SqlName, joinModel.SqlName));
        }

        /// <summary>
        /// True when the info is unsaved or any attribute reachable from it is dirty.
        /// </summary>
        public static bool HasDirtyAttribute(IDataDrivenInfo info) {
            return HasDirtyAttribute(info, new List<int>());
        }

        /// <summary>
        /// Nested infos and collection rows are followed, with visited IDs preventing repeat
        /// visits.
        /// </summary>
        private static bool HasDirtyAttribute(IDataDrivenInfo info, List<int> visited) {
            // An unsaved info counts as dirty as a whole.
            if (info.ID == InfoBase.INVALID_ID)
                return true;

            if (!visited.Contains(info.ID))
                visited.Add(info.ID);

            // Returns at the first dirty attribute found.
            foreach (IDataDrivenAttribute attribute in info.Attributes) {
                if (attribute.IsDirty)
                    return true;

                // Nested infos already visited are skipped.
                if (attribute.Value is IDataDrivenInfo) {
                    IDataDrivenInfo subInfo = attribute.Value as IDataDrivenInfo;
                    if (visited.Contains(subInfo.ID))
                        continue;
                    visited.Add(subInfo.ID);
                    if (HasDirtyAttribute(subInfo, visited))
                        return true;
                }

                // Collections are checked through the collection overload with the same visited
                // list.
                if (attribute.Value is OneToManyCollection && HasDirtyAttribute(attribute.Value as OneToManyCollection, visited))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the collection is new and has rows, or when any row is dirty.
        /// </summary>
        public static bool HasDirtyAttribute(OneToManyCollection collection) {
            return HasDirtyAttribute(collection, new List<int>());
        }

        /// <summary>
        /// Shares the info walk and its visited list.
        /// </summary>
        private static bool HasDirtyAttribute(OneToManyCollection collection, List<int> visited) {
            // A collection with an invalid foreign key and at least one row is treated as new; an
            // empty new collection is not.
            if (collection.FKId == InfoBase.INVALID_ID && collection.Count != 0)
                return true;

            foreach (IDataDrivenInfo subInfo in collection) {
                if (visited.Contains(subInfo.ID))
                    continue;
                visited.Add(subInfo.ID);
                if (HasDirtyAttribute(subInfo, visited))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Saves a new info through the session. On success the caller's reference is replaced by
        /// the returned info; on failure it is left as passed.
        /// </summary>
        public static bool Create(ref IDataDrivenInfo info) {
            IDataDrivenInfo created = null;
            if (!Instance.Session.Create(info, out created))
                return false;
            info = created;
            return true;
        }

        /// <summary>
        /// Same reference-replacing contract as Create, but for an existing info.
        /// </summary>
        public static bool Update(ref IDataDrivenInfo info) {
            IDataDrivenInfo updated = null;
            if (!Instance.Session.Update(info, out updated))
                return false;
            info = updated;
            return true;
        }

        /// <summary>
        /// True when modelId is one of the aggregate models of the entity model. The answer is
        /// cached per model ID.
        /// </summary>
        public static bool IsAggregateModel(string modelId, bool includeObsolete = true) {
            if (!IS_AGGREGATE_MODEL.ContainsKey(modelId)) {
                bool result = false;
                // Aggregates are looked up for the entity model, whatever model is being asked
                // about.
                List<IDataDrivenModel> aggregateModels = AggregateModels(KnownDataDrivenEntities.ENTITY, includeObsolete);
                foreach (IDataDrivenModel aggregateModel in aggregateModels) {
                    if (0 == string.Compare(aggregateModel.ID, modelId, true)) {
                        result = true;
                        break;
                    }
                }
                // Stored whether true or false.
                IS_AGGREGATE_MODEL[modelId] = result;                
            }

            return IS_AGGREGATE_MODEL[modelId];
        }

        /// <summary>
        /// Lists the non-case models, other than modelId itself, that have an attribute named or
        /// aliased modelId. That attribute's UI "model" must be the entity model, and its
        /// "aggregates.entity" property must not be false. The list is sorted by ModelName and
        /// cached, and the cached list is returned directly, so callers must not modify it.
        /// </summary>
        public static List<IDataDrivenModel> AggregateModels(string modelId, bool includeObsolete = true) {
            // Example key: "entity.True" when obsolete models are included.
            string cacheKey = string.Format("{0}.{1}", modelId, includeObsolete ? bool.TrueString : bool.FalseString);
            if (!AGGREGATE_MODELS.ContainsKey(cacheKey)) {

                // The empty list is stored before it is filled.
                AGGREGATE_MODELS[cacheKey] = new List<IDataDrivenModel>();

				// Model selection follows the includeObsolete flag.
				foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(includeObsolete).Values) {
					if (model is IDataDrivenCaseModel || 0 == string.Compare(model.ID, modelId, true))
						continue;
                    // Name lookup without label matching.
                    IDataDrivenAttributeModel attribute = GetAttribute(modelId, model, false);
                    // "aggregates.entity" defaults to true, so only an explicit false excludes a
                    // model.
                    if (attribute != null && attribute.UiControl != null && attribute.UiControl.Attributes.ContainsKey("model") && 0 == string.Compare(attribute.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) && attribute.Attributes.GetBoolean("aggregates.entity", true))
						AGGREGATE_MODELS[cacheKey].Add(model);
				}
                // Sorting once at build time keeps later lookups cheap.
                AGGREGATE_MODELS[cacheKey].Sort(new DataDrivenModelComparer());
			}

            return AGGREGATE_MODELS[cacheKey];
        }

        /// <summary>
        /// Builds the alert text for a stored info from its descriptor. The names of the model's
        /// alert attributes are cached per model, only those attributes are loaded, and one "label:
        /// value" line is produced per non-blank value. An unknown model, a model without alerts,
        /// or no values all give an empty string.
        /// </summary>
        public string Alert(IDDInfoDescriptor infoDes) {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(infoDes.ModelId);
            if (model == null)
                return string.Empty;

            // Alert attributes are found by evaluating "alert" on a blank instance, defaulting to
            // false.
            if (!ALERT_MODELS.ContainsKey(model.ID)) {
                ALERT_MODELS[model.ID] = new List<string>();
                foreach (IDataDrivenAttribute attr in GetAttributesByProperty("alert", model.MakeInstance(false), "false")) {
                    ALERT_MODELS[model.ID].Add(attr.Model.Name);
                }
            }

            // A model without alert attributes needs no load.
            if (ALERT_MODELS[model.ID].Count == 0)
                return string.Empty;

            // Loads only the alert attributes, keeping the load small.
            IDataDrivenInfo info = Instance.Session.FindByPrimaryKey(model.ID, infoDes.ID, ALERT_MODELS[model.ID]);

            Dictionary<string, string> rv = new Dictionary<string, string>();
            foreach (string name in ALERT_MODELS[model.ID]) {
                IDataDrivenAttribute attribute = GetAttribute(name, info);
                if (attribute != null && attribute.Value != null)
                    rv[name] = attribute.Value.ToString();
            }

            if (rv.Count == 0)
                return string.Empty;

            return Alert(rv, model);
        }

        /// <summary>
        /// Builds alert text from an info already in memory and loads from the store only the alert
        /// attributes that are missing or null.
        /// </summary>
        public string Alert(IDataDrivenInfo info) {
            if (info == null)
                return string.Empty;

            // The cache entry is created before the model is checked, so an unknown model leaves
            // an empty list and later calls return empty without looking again.
            if (!ALERT_MODELS.ContainsKey(info.ModelId)) {
                ALERT_MODELS[info.ModelId] = new List<string>();
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(info.ModelId);
                if (model == null)
                    return string.Empty;

                foreach (IDataDrivenAttribute attr in GetAttributesByProperty("alert", model.MakeInstance(false), "false")) {
                    ALERT_MODELS[info.ModelId].Add(attr.Model.Name);
                }
            }

            if (ALERT_MODELS[info.ModelId].Count == 0)
                return string.Empty;

            Dictionary<string, string> rv = new Dictionary<string, string>();

            // Names whose values are absent on the passed info are collected for one targeted
            // load.
            List<string> lookupRequired = new List<string>();
            foreach (string name in ALERT_MODELS[info.ModelId]) {
                IDataDrivenAttribute attribute = GetAttribute(name, info);
                if (attribute != null && attribute.Value != null)
                    rv[name] = attribute.Value.ToString();
                else
                    lookupRequired.Add(name);
            }

            // The stored info with the same model and ID supplies the missing values.
            if (lookupRequired.Count != 0) {
                IDataDrivenInfo lookupInfo = Instance.Session.FindByPrimaryKey(info.ModelId, info.ID, lookupRequired);

                foreach (string name in lookupRequired) {
                    IDataDrivenAttribute attribute = GetAttribute(name, lookupInfo);
                    if (attribute != null && attribute.Value != null)
                        rv[attribute.Model.Name] = attribute.Value.ToString();
                }
            }

            if (rv.Count == 0)
                return string.Empty;

            return Alert(rv, DDMdlCache.Instance.GetModel(info.ModelId));

        }

        /// <summary>
        /// Joins one "label: value" line per non-blank value; the label comes from GetNameOrTitle,
        /// and a name the model does not know gives ": value".
        /// </summary>
        private static string Alert(Dictionary<string, string> values, IDataDrivenModel model) {
            StringBuilder rv = new StringBuilder();

            foreach (string key in values.Keys) {
                // Blank values produce no line.
                if (string.IsNullOrWhiteSpace(values[key]))
                    continue;

                IDataDrivenAttributeModel attribute = GetAttribute(key, model, false);
                string label = attribute == null ? string.Empty : GetNameOrTitle(attribute);
                if (rv.Length != 0)
                    rv.AppendLine();
                // The built line is used as a format string, so braces in the value are doubled
                // first. Example: a value "{x}" is written as "{{x}}" and comes out as "{x}".
                rv.AppendFormat(string.Format("{0}: {1}", label, values[key]?.Replace("{", "{{")?.Replace("}", "}}")));
            }

            return rv.ToString();
        }

		/// <summary>
		/// Query without restricting the loaded attributes.
		/// </summary>
		public List<IDataDrivenInfo> FindInfo(string model, List<DDQueryParameter> parameters) {
			return FindInfo(model, parameters, null);
		}

		/// <summary>
		/// Runs a query through the session and decompresses the serialised result list. A null
		/// result and any exception both give null, and exceptions are logged.
		/// </summary>
		public List<IDataDrivenInfo> FindInfo(string model, List<DDQueryParameter> parameters, List<string> attributes) {
			try {
				byte[] bytes = session.FindInfo(model, parameters, attributes);
                return bytes == null ? null : ZipUtil.DecompressSerialisedBytes<List<IDataDrivenInfo>>(bytes);
			}
			catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
			}
			return null;
        }

        /// <summary>
        /// Tries the compressed raw form first and falls back to the session's plain lookup when no
        /// bytes come back. Unlike the Find methods, exceptions are not caught here.
        /// </summary>
        public IDataDrivenInfo FindByPrimaryKey(string model, int id, List<string> attributes = null) {
            byte[] infoBytes = Instance.Session.FindByPrimaryKeyRaw(model, id, attributes);
            if (infoBytes != null)
                return ZipUtil.DecompressSerialisedBytes<IDataDrivenInfo>(infoBytes);
            return Instance.Session.FindByPrimaryKey(model, id);
        }

		/// <summary>
		/// Goes through FindInfo with no parameters and no attribute restriction.
		/// </summary>
		public List<IDataDrivenInfo> FindAllInfo(string model) {
			return FindInfo(model, null);
		}

		/// <summary>
		/// Decompresses the serialised involvement list; failures are logged and give null.
		/// </summary>
		public List<EntityInvolvement> FindEntityInvolvement(IDataDrivenEntityInfoDescriptor entityInfo) {
			try {
				byte[] bytes = session.FindEntityInvolvement(entityInfo);
                return bytes == null ? null : ZipUtil.DecompressSerialisedBytes<List<EntityInvolvement>>(bytes);
			}
			catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
			}
			return null;
		}

		/// <summary>
		/// Loads every info of a model, restricted to the given attributes; failures are logged and
		/// give null.
		/// </summary>
		public List<IDataDrivenInfo> FindAllInfo(string model, List<string> attributes) {
			try {
				byte[] bytes = session.FindAllInfo(model, attributes);
                return bytes == null ? null : ZipUtil.DecompressSerialisedBytes<List<IDataDrivenInfo>>(bytes);
			}
			catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
			}
			return null;
		}

		/// <summary>
		/// The last-modified date of the info, or the current local time when the attribute is
		/// missing or not a DateTime.
		/// </summary>
		public static DateTime LastModifiedDate(IDataDrivenInfo entityInfo) {
			IDataDrivenAttribute attribute = GetAttribute(KnownEntityAttributeRoles.LAST_MODIFIED_DATE, entityInfo);
            return attribute != null && attribute.Value is DateTime ? (DateTime)attribute.Value : DateTime.Now;
        }

        /// <summary>
        /// Fills the known entity list once. It adds the user model, the entity model, and every
        /// non-case model that has a many-to-many attribute or a one-to-one attribute whose UI
        /// model is the entity model. All IDs are stored in lower case without duplicates. It does
        /// nothing when the list already has entries.
        /// </summary>
        public static void PopulateKnownModels(List<IDataDrivenModel> models) {
            // ClearLookups empties the list before calling, which is what allows a refresh.
            if (KnownDataDrivenEntities.ALL.Count != 0)
                return;

			// Candidates are gathered first and de-duplicated when added to the list.
			List<string> extraManyToMany = new List<string>();
            extraManyToMany.Add(KnownDataDrivenEntities.USER);

			foreach (IDataDrivenModel model in models) {
				// Case models are never known entities.
				if (model is IDataDrivenCaseModel || KnownDataDrivenEntities.ALL.Contains(model.ID.ToLower()))
                    continue;
                // The entity model always qualifies.
                if (0 == string.Compare(model.ID, KnownDataDrivenEntities.ENTITY, true))
						extraManyToMany.Add(model.ID.ToLower());
					else {
						foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
                            // A model can qualify through several attributes; the duplicate
                            // candidates are removed later.
                            if (attributeModel.Attributes.GetBoolean(OneToManyConstants.MANY_TO_MANY, false))
                                extraManyToMany.Add(model.ID.ToLower());
                            else if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) && 0 == string.Compare(attributeModel.UiControl.Attributes[OneToManyConstants.MODEL] as string, KnownDataDrivenEntities.ENTITY, true))
								extraManyToMany.Add(model.ID.ToLower());
                        }
				}
			}
			// Compared ignoring case and stored in lower case.
			foreach (string modelId in extraManyToMany)
				if (!KnownDataDrivenEntities.ALL.Contains(modelId, StringComparer.CurrentCultureIgnoreCase))
                    KnownDataDrivenEntities.ALL.Add(modelId.ToLower());
        }

        // THERE MAY BE TIMES WHEN THIS IS A TOO BRAOD WAY TO ACCESS THE ENTITY ATTRIBUTE BECAUSE
        // THE ATTRIBUTE SQLCLASS IS A ONE TO ONE - As this could just be for attribution to the entity
        // i.e. to show in the grid...
		public static IDataDrivenAttribute GetAggregatedEntityAttribute(IDataDrivenInfo info) {
			// Finds the attribute on an info that links it to its entity. The first one-to-one
			// attribute whose UI model is the entity model is located and its name cached per
			// model ID. The attribute is returned only when its value is an info or a collection
			// with exactly one row.
			if (info == null)
				return null;

            // The map is shared with the model overload, which skips attributes without a SqlName;
            // whichever overload runs first for a model decides the cached name.
            if (!ModelToEntityAttributeMap.ContainsKey(info.ModelId)) {
                foreach (IDataDrivenAttribute attribute in info.Attributes) {
                    if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) && 0 == string.Compare(attribute.Model.UiControl.Attributes[OneToManyConstants.MODEL] as string, KnownDataDrivenEntities.ENTITY, true)) {
                        ModelToEntityAttributeMap[info.ModelId] = attribute.Model.Name;
						break;
					}
				}
				
                // Models with no such attribute are not cached, so the scan repeats on each call.
                if (!ModelToEntityAttributeMap.ContainsKey(info.ModelId))
					return null;
			}

			// The attribute is looked up by the cached name on this info.
			IDataDrivenAttribute entityAttributeValue = GetAttribute(ModelToEntityAttributeMap[info.ModelId], info);
			// Empty or multi-row collections do not identify a single entity.
			return entityAttributeValue.Value is IDataDrivenInfo || (entityAttributeValue.Value is OneToManyCollection && (entityAttributeValue.Value as OneToManyCollection).Count == 1) ? entityAttributeValue : null;
		}

		/// <summary>
		/// Model-level counterpart that returns the attribute model of the entity link, ignoring
		/// attributes without a SqlName.
		/// </summary>
		public static IDataDrivenAttributeModel GetAggregatedEntityAttribute(IDataDrivenModel model) {
			if (model == null)
				return null;

            // The scan runs only while the model ID has no cached name.
            if (!ModelToEntityAttributeMap.ContainsKey(model.ID)) {
                foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
                    // NOTE: - IGNORE VIRTUAL/BROKEN REFERENCES
                    if (string.IsNullOrWhiteSpace(attributeModel.SqlName))
                        continue;

                    if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) && 0 == string.Compare(attributeModel.UiControl.Attributes[OneToManyConstants.MODEL] as string, KnownDataDrivenEntities.ENTITY, true)) {
                        ModelToEntityAttributeMap[model.ID] = attributeModel.Name;
                        break;
                    }
                }

                if (!ModelToEntityAttributeMap.ContainsKey(model.ID))
                    return null;
            }

            // Resolved through the cached blank instance of the model.
            return GetAttribute(ModelToEntityAttributeMap[model.ID], model, false);
		}

		/// <summary>
		/// Returns the entity behind an info: the info itself when it is an entity, or else the
		/// single entity held by its entity-link attribute. Null when there is none.
		/// </summary>
		public static IDataDrivenInfo GetAggregatedEntity(IDataDrivenInfo info) {
			if (info == null)
				return null;
            if (0 == string.Compare(info.Model.ID, KnownDataDrivenEntities.ENTITY, true))
				return info;

			// The link attribute guarantees its value is either an info or a single-row
			// collection.
			IDataDrivenAttribute entityAttributeValue = GetAggregatedEntityAttribute(info);
            if (entityAttributeValue != null) {

                if (entityAttributeValue.Value is IDataDrivenInfo)
                    return entityAttributeValue.Value as IDataDrivenInfo;
                else if (entityAttributeValue.Value is OneToManyCollection && (entityAttributeValue.Value as OneToManyCollection).Count == 1)
                    return (entityAttributeValue.Value as OneToManyCollection)[0];

            }
			return null;
		}

		/// <summary>
		/// Intersects attribute models across models by name. The first model seeds the set with
		/// its attributes that have a UI class, and each later model keeps only names it also has.
		/// Example: A{Name, Ref, Hidden without UI} and B{Name, Notes} give {Name}.
		/// </summary>
		public static List<IDataDrivenAttributeModel> CommonAttributeModels(List<IDataDrivenModel> models) {
			Dictionary<string, IDataDrivenAttributeModel> common = new Dictionary<string, IDataDrivenAttributeModel>();
			foreach (IDataDrivenModel model in models) {
				Dictionary<string, IDataDrivenAttributeModel> local = new Dictionary<string, IDataDrivenAttributeModel>();
				// Each model's attributes are keyed by name; a later duplicate name replaces an
				// earlier one.
				CollectAttributeModels(ref local, model.AttributeModels, string.Empty);
				// Seeding happens whenever the running set is empty.
				if (common.Count == 0) {
					common = new Dictionary<string, IDataDrivenAttributeModel>();
					foreach (string key in local.Keys) {
						IDataDrivenAttributeModel attributeModel = local[key];
						if (attributeModel.UiControl == null || string.IsNullOrEmpty(attributeModel.UiControl.ClassName))
							continue;
						common[key] = attributeModel;
					}
				}
				else {
					Dictionary<string, IDataDrivenAttributeModel> intersect = new Dictionary<string, IDataDrivenAttributeModel>();
					Dictionary<string, IDataDrivenAttributeModel> container = null;
					Dictionary<string, IDataDrivenAttributeModel> other = null;
					// The larger dictionary is iterated and its entries kept, so the returned
					// model object can come from either side.
					if (local.Count > common.Count) {
						container = local;
						other = common;
					}
					else {
						container = common;
						other = local;
					}
					foreach (string key1 in container.Keys) {
						IDataDrivenAttributeModel attributeModel1 = container[key1];
						if (attributeModel1.UiControl == null || string.IsNullOrEmpty(attributeModel1.UiControl.ClassName))
							continue;
						foreach (string key2 in other.Keys) {
							IDataDrivenAttributeModel attributeModel2 = other[key2];
                            // Keys are names, so the name comparison repeats the key comparison;
                            // both are case-sensitive.
                            if (key1 == key2 && attributeModel1.Name == attributeModel2.Name) {
								intersect[key1] = attributeModel1;
								break;
							}
						}
					}
					// The intersection replaces the running set for the next model.
					common = intersect;
				}
			}
			List<IDataDrivenAttributeModel> rv = new List<IDataDrivenAttributeModel>();
			foreach (IDataDrivenAttributeModel attributeModel in common.Values)
				rv.Add(attributeModel);
			return rv;
		}

        /// <summary>
        /// Maps each attribute model by name; later entries with the same name win.
        /// </summary>
        private static void CollectAttributeModels(ref Dictionary<string, IDataDrivenAttributeModel> attributeModels, ICollection models, string prefix) {
            foreach (IDataDrivenAttributeModel attributeModel in models)
                attributeModels[attributeModel.Name] = attributeModel;
		}

		/// <summary>
		/// Marks every attribute reachable from a saved info as dirty, so a later update rewrites
		/// everything.
		/// </summary>
		public static IDataDrivenInfo DirtyAll(IDataDrivenInfo info) {
			return DirtyAll(info, new Dictionary<int, IDataDrivenInfo>());
		}

		/// <summary>
		/// Each one-to-many value is replaced by a new collection with an invalid foreign key
		/// holding the same, now dirty, rows, which HasDirtyAttribute treats as new. The same info
		/// object reached twice stops the walk with a warning; a different object with a seen ID is
		/// walked again after a warning. Errors are logged, and the info is returned as far as it
		/// got.
		/// </summary>
		private static IDataDrivenInfo DirtyAll(IDataDrivenInfo info, Dictionary<int, IDataDrivenInfo> visited) {
			// Unsaved infos are returned untouched and not descended into.
			if (info.ID == InfoBase.INVALID_ID)
                return info;

            // Reaching the very same object again means a loop, so the walk stops here.
            if (visited.ContainsKey(info.ID) && visited[info.ID] == info) {
                CMSLogger.Logger.Warn(string.Format("Distinct possible circular loop with {0}:{1}", info.ModelId, info.ID));
                return info;
            }

            // Same ID on a different object is only logged and then processed.
            if (visited.ContainsKey(info.ID))
                CMSLogger.Logger.Warn(string.Format("Possible circular loop with {0}:{1}", info.ModelId, info.ID));

			try {

                // Infos with ID -1 are not recorded, so they cannot trigger the loop checks.
                if (info.ID != -1)
				    visited[info.ID] = info;

				foreach (IDataDrivenAttribute attribute in info.Attributes) {
                    // Set before descending, so the attribute is dirty even if a nested walk
                    // fails.
                    attribute.IsDirty = true;
                    if (attribute.Value is IDataDrivenInfo)
						attribute.Value = DirtyAll(attribute.Value as IDataDrivenInfo, visited);
                    else if (attribute.Value is OneToManyCollection) {
						// A fresh collection replaces the old value, so the old collection's
						// foreign key is not carried over.
						OneToManyCollection newValue = new OneToManyCollection(InfoBase.INVALID_ID);
						for (int i = 0; i < (attribute.Value as OneToManyCollection).Count; i++)
							newValue.Add(DirtyAll((attribute.Value as OneToManyCollection)[i], visited));
						attribute.Value = newValue;
					}
				}
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
			}
			return info;
		}

		/// <summary>
		/// Compares two attribute values. Two nulls match and one null does not. Equal references
		/// or Equals matches. Otherwise two empty one-to-many collections still match, and dates
		/// get one retry after the first is labelled UTC.
		/// </summary>
		public static bool ValuesMatch(object value1, object value2) {
            if (value1 == null && value2 == null)
				return true;
            else if (value1 == null && value2 != null || value1 != null && value2 == null)
				return false;
            else if (value1 != value2 && value1 != null && !value2.Equals(value1)) {
                // Only reached when neither reference equality nor value2.Equals(value1) holds.
                if (value1 is DateTime && value2 is DateTime) {
                    try {
                        DateTime dt1 = (DateTime)value1;
                        // SpecifyKind relabels without shifting the clock time.
                        if (dt1.Kind == DateTimeKind.Unspecified || dt1.Kind == DateTimeKind.Local)
                            dt1 = DateTime.SpecifyKind(dt1, DateTimeKind.Utc);
                        if (dt1 == (DateTime)value2)
                            return true;
                    } catch (Exception) { } // squash - if problems perform normal comparison - we tried...
                } else if (value1 is OneToManyCollection && value2 is OneToManyCollection) {
                    // Two empty collections count as equal even when they are different objects.
                    if ((value1 as OneToManyCollection).Count == 0 && (value2 as OneToManyCollection).Count == 0)
                        return true;
                }
                return false;
            } else if (value1 != null && (value1.Equals(value2) || value1 == value2))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Keeps the elements that are of type T, in order; a null list gives an empty list.
		/// </summary>
		public static List<T> ToList<T>(List<IInfo> collection) {
			List<T> rv = new List<T>();
			if (collection == null)
				return rv;
			foreach (IInfo info in collection)
                if (info is T)
                    rv.Add((T)info);
			return rv;
		}

		/// <summary>
		/// Serialises with the shared binary formatter; null gives an empty array, which
		/// DeserializeBytes turns back into default(T).
		/// </summary>
		public static byte[] SerializeToBytes(object value) {
			if (value == null)
				return new byte[] { };
            using (MemoryStream ms = new MemoryStream()) {
				// The value's type graph must be serialisable or this throws.
				BinaryFormatterUtil.GetBinaryFormatter().Serialize(ms, value);
                ms.Position = 0;
				byte[] bytes = ms.ToArray();
				ms.Close();
                return bytes;
			}
		}

		/// <summary>
		/// Reverses SerializeToBytes. Null or empty input gives default(T), and failures are logged
		/// and give default(T).
		/// </summary>
		public static T DeserializeBytes<T>(byte[] bytes) {
			if (bytes == null || bytes.Length == 0)
				return default(T);

            using (MemoryStream ms = new MemoryStream()) {
				try {
					ms.Write(bytes, 0, bytes.Length);
					ms.Position = 0;
					T o = (T)BinaryFormatterUtil.GetBinaryFormatter().Deserialize(ms);
					ms.Close();
					return o;
				}
				catch (Exception exception) {
					CMSLogger.Logger.Error(exception);
				}
				return default(T);
			}
		}

		/// <summary>
		/// Copies an object graph by serialising and deserialising it in memory. Null gives
		/// default(T), and failures propagate to the caller.
		/// </summary>
		public static T DeepCopy<T>(object value) {
			if (value == null)
                return default(T);

            using (MemoryStream ms = new MemoryStream()) {
                BinaryFormatter bf = BinaryFormatterUtil.GetBinaryFormatter();
                bf.Serialize(ms, value);
                ms.Position = 0;
                T o = (T)bf.Deserialize(ms);
                ms.Close();
                return o;
            }
        }

        /// <summary>
        /// Returns the value only when it is exactly of type T or derived from it; a boxed int
        /// asked for as long gives defaultValue.
        /// </summary>
        public static T GetAttributeValue<T>(IDataDrivenAttribute attribute, T defaultValue) {
            if (attribute == null || !(attribute.Value is T))
                return defaultValue;
            return (T)attribute.Value;
		}
		
		/// <summary>
		/// Looks the attribute up by name, including dotted paths, with the same type rule.
		/// </summary>
		public static T GetAttributeValue<T>(string name, IDataDrivenInfo info, T defaultValue) {
			IDataDrivenAttribute attribute = GetAttribute(name, info);
            if (attribute == null || !(attribute.Value is T))
                return defaultValue;
			return (T)attribute.Value;
		}

		/// <summary>
		/// Sets the value when the attribute resolves by name and reports whether it did.
		/// </summary>
		public static bool SetAttributeValue(string name, IDataDrivenInfo info, object value) {
			IDataDrivenAttribute attribute = GetAttribute(name, info);
			if (attribute != null)
				attribute.Value = value;
			return attribute != null;
		}

		/// <summary>
		/// Copies values of UI-bound, non-id attributes from info onto a case with the same
		/// attribute names. Names the case lacks are skipped.
		/// </summary>
		public static void AssignCloneValue(ref IDataDrivenCaseInfo caseInfo, IDataDrivenInfo info) {
			foreach (IDataDrivenAttribute attribute in info.Attributes) {
                // The "id" check ignores case, and attributes without a UI class are not copied.
                if (0 == string.Compare(attribute.Model.Name, "id", true) || attribute.Model.UiControl == null || string.IsNullOrWhiteSpace(attribute.Model.UiControl.ClassName))
					continue;
				// GetAttributeValue with the attribute's own value as default returns that value
				// unchanged.
				SetAttributeValue(attribute.Model.Name, caseInfo, GetAttributeValue<object>(attribute, attribute.Value));
			}
		}
		
		/// <summary>
		/// First role listed (text before the first ';') or the name when no role exists; "a;b"
		/// gives "a".
		/// </summary>
		public static string GetAttributeId(IDataDrivenAttribute attribute) {
			return attribute.Model.Attributes.ContainsKey("role") ? attribute.Model.Attributes["role"].Split(';')[0] : attribute.Model.Name;
		}

		/// <summary>
		/// Non-string values give null through the as cast; a missing key or SQL class gives an
		/// empty string.
		/// </summary>
		public static string GetAttributeProperty(ISqlClass sqlClass, string name) { return sqlClass != null && sqlClass.Attributes.ContainsKey(name) ? sqlClass.Attributes[name] as string : string.Empty; }
		/// <summary>
		/// Same rule for UI control properties.
		/// </summary>
		public static string GetAttributeProperty(IUIControl uiControl, string name) { return uiControl != null && uiControl.Attributes.ContainsKey(name) ? uiControl.Attributes[name] as string : string.Empty; }

		/// <summary>
		/// Caption or empty; a whitespace caption is returned as is.
		/// </summary>
		public static string GetTitle(IDataDrivenAttributeModel attribute) {
			if (attribute.UiControl != null && attribute.UiControl.Attributes.ContainsKey("label.title")) {
				string label = attribute.UiControl.Attributes["label.title"] as string;
                if (!string.IsNullOrEmpty(label))
					return label;
			}
			return string.Empty;
		}

		/// <summary>
		/// Null attribute gives an empty string.
		/// </summary>
		public static string GetNameOrTitle(IDataDrivenAttribute attribute) {
			return GetNameOrTitle(attribute == null ? null : attribute.Model);
		}

		/// <summary>
		/// The caption when it has non-whitespace text, otherwise the name.
		/// </summary>
		public static string GetNameOrTitle(IDataDrivenAttributeModel attribute) {
			if (attribute == null)
				return string.Empty;

			string name = attribute.Name;
			if (attribute.UiControl != null && attribute.UiControl.Attributes.ContainsKey("label.title")) {
				string label = attribute.UiControl.Attributes["label.title"] as string;
				if (!string.IsNullOrWhiteSpace(label))
					name = label;
			}
            return name;
		}

		/// <summary>
		/// Tries each name in order and returns the first that resolves, so list order sets
		/// priority.
		/// </summary>
		public static IDataDrivenAttribute GetAttribute(List<string> names, IDataDrivenInfo info) {
            foreach (string name in names) {
				IDataDrivenAttribute attribute = GetAttribute(name, info);
				if (attribute != null)
					return attribute;
			}
			return null;
		}

        /// <summary>
        /// Returns a deep copy of the model trimmed to the requested attributes. Mandatory names
        /// present on the model and every attribute their formulas need are kept as well. Results
        /// are cached by model ID and the sorted names. The caller's list is sorted in place and
        /// comes back holding the final names. After the call it belongs to the cache and must not
        /// be changed.
        /// </summary>
        public static IDataDrivenModel Strip(IDataDrivenModel model, ref List<string> attributes, bool allowForMandatory = true) {
            if (model == null)
                return null;
            if (attributes == null)
                return model;

			// Sorting makes ["Ref","Name"] and ["Name","Ref"] share the key "M;Name;Ref" for a
			// model M.
			attributes.Sort(StringComparer.OrdinalIgnoreCase);

			// SHORT CIRCUIT WITH THE MODEL AND ATTRIBUTES AS KEY
			StringBuilder stripKeyBuider = new StringBuilder(model.ID);
			// Names are joined in sorted order after the model ID.
			foreach (string attribute in attributes)
				stripKeyBuider.AppendFormat(";{0}", attribute);
			string stripName = stripKeyBuider.ToString();
			// A hit also hands back the cached final attribute list through the ref parameter.
			if (StrippedModelsCache.ContainsKey(stripName)) {
				attributes = StrippedModelAttributesCache[stripName];
                return StrippedModelsCache[stripName];
            }

            // The copy keeps removals from affecting the shared model.
            model = DeepCopy<IDataDrivenModel>(model);

			List<IDataDrivenAttributeModel> toRemove = new List<IDataDrivenAttributeModel>();
			// Mandatory names are added only when the model actually has them.
			if (allowForMandatory) {
				foreach (string mandatorAttribute in EntityUtil.MANDATORY_ATTRIBUTES) {
                    if (!attributes.Contains(mandatorAttribute, StringComparer.CurrentCultureIgnoreCase) && EntityUtil.GetAttribute(mandatorAttribute, model) != null)
						attributes.Add(mandatorAttribute);
				}
			}

			// Formula dependencies of every kept attribute are also kept.
			List<string> unstrippableAttributes = new List<string>();
			foreach (string attribute in attributes) {
				IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(attribute, model);
				if (attributeModel == null)
					continue;
				// Cached per attribute identifier, so repeated strips reuse the dependency lists.
				AddUnstripableAttributes(attributeModel, ref unstrippableAttributes, model);
			}
			// Dependencies are merged without duplicates, ignoring case.
			foreach (string unstrippableAttribute in unstrippableAttributes) {
				if (!attributes.Contains(unstrippableAttribute, StringComparer.CurrentCultureIgnoreCase))
					attributes.Add(unstrippableAttribute);
			}
			// Anything not matched by name or alias is removed.
			foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
				if (!IsAttribute(attributes, attributeModel, false))
					toRemove.Add(attributeModel);
			}
			// Removals happen after the scan, so the list is not changed while being enumerated.
			foreach (IDataDrivenAttributeModel model2Remove in toRemove)
                model.AttributeModels.Remove(model2Remove);

			// ENSURE THAT ALL CONCURRENT GETS ARE CONSIDERED THE SAME
			StrippedModelAttributesCache.GetOrAdd(stripName, attributes);
			// GetOrAdd makes concurrent strips of the same key return one shared copy.
			return StrippedModelsCache.GetOrAdd(stripName, model);
		}

		/// <summary>
		/// Removes, in place, the attribute pairs of an info that are not requested. With
		/// allowForMandatory, MANDATORY_ATTRIBUTES and the formula dependencies of requested
		/// attributes are appended to the caller's list and kept. Null attributes mean no
		/// stripping; the same info object is returned.
		/// </summary>
		public static IDataDrivenInfo Strip(IDataDrivenInfo info, List<string> attributes, bool allowForMandatory = true) {
			if (info == null)
				return null;
			if (attributes == null)
				return info;

			// Keys are collected first and removed after the scan.
			List<string> toRemove = new List<string>();
			if (allowForMandatory) {
				// Appended without a duplicate check; IsAttribute only tests membership.
				attributes.AddRange(MANDATORY_ATTRIBUTES);

				// Dependencies are found through the attribute models of attributes present on the
				// info.
				List<string> unstrippableAttributes = new List<string>();
                foreach (string attribute in attributes) {
                    IDataDrivenAttribute attributeValue = EntityUtil.GetAttribute(attribute, info);
                    if (attributeValue != null)
                        AddUnstripableAttributes(attributeValue, ref unstrippableAttributes, info);
                }
				foreach (string unstrippableAttribute in unstrippableAttributes) {
					if (!attributes.Contains(unstrippableAttribute, StringComparer.CurrentCultureIgnoreCase))
						attributes.Add(unstrippableAttribute);
				}
			}

			// Pairs are tested by name and alias against the final list.
			foreach (string key in info.AttributePairs.Keys) {
				IDataDrivenAttribute attribute = info.AttributePairs[key];
				if (!IsAttribute(attributes, attribute, false))
                    toRemove.Add(key);
			}
			foreach (string key in toRemove)
				info.AttributePairs.Remove(key);
			return info;
		}

		/// <summary>
		/// Info-level wrapper over the model version.
		/// </summary>
		public static void AddUnstripableAttributes(IDataDrivenAttribute attribute, ref List<string> mandatory, IDataDrivenInfo info) {
			AddUnstripableAttributes(attribute.Model, ref mandatory, info.Model);
		}

        /// <summary>
        /// Adds to mandatory the attribute's name plus every attribute reachable through its
        /// formulas. Sources are the label.formula, mandatory.formula, visibility and formula UI
        /// keys, a non-boolean "replacement" formula, and calculation formatter references. Results
        /// are cached per identifier. Example: A has visibility "'B' = 1" and B has formula "'C'",
        /// giving A, B and C.
        /// </summary>
        public static void AddUnstripableAttributes(IDataDrivenAttributeModel attribute, ref List<string> mandatory, IDataDrivenModel model) {
            if (attribute == null || mandatory.Contains(attribute.Name, StringComparer.OrdinalIgnoreCase))
				return;

            // A cached list is appended whole, without a duplicate check.
            if (UnstrippableAttributeDependencies.ContainsKey(attribute.Identifier)) {
                mandatory.AddRange(UnstrippableAttributeDependencies[attribute.Identifier]);
                return;
            }

			// Starts with the attribute itself; the recursion below uses this list as its visited
			// set.
			List<string> dependencies = new List<string>();
			dependencies.Add(attribute.Name);
			// UI keys are matched exactly after lower-casing the key.
			List<string> attributeNames = new List<string>() { "label.formula", "mandatory.formula", "visibility", "formula" };

			List<string> formulaSources = new List<string>();
            if (attribute.UiControl != null && attribute.UiControl.Attributes != null) {
				foreach (string key in attribute.UiControl.Attributes.Keys) {
					// Formula values are read as strings.
					if (attributeNames.Contains(key.ToLower()))
						formulaSources.Add(attribute.UiControl.Attributes[key] as string);
				}
			}

			if (attribute.Attributes != null) {
				// "True" and "False" are flags, not formulas, so only other text is parsed.
				string replacementFormula = attribute.Attributes.GetString("replacement", string.Empty);
                if (!string.IsNullOrEmpty(replacementFormula) && 0 != string.Compare(replacementFormula, bool.TrueString, true) && 0 != string.Compare(replacementFormula, bool.FalseString, true))
					formulaSources.Add(replacementFormula);
			}

            // Calculation formatters list their inputs separately from any formula text.
            IAttributeCalculationFormatter calculationFormatter = attribute.AttributeFormatter as IAttributeCalculationFormatter;

			// References are lower-cased and may repeat; they are made distinct before use.
			List<string> references = new List<string>();
			foreach (string formula in formulaSources) {
				// Same quoted-name pattern as AttributeDependents; the apostrophes are removed
				// from each match.
				foreach (Match match in Regex.Matches(formula, @"'[a-z0-9' \.]+'", RegexOptions.IgnoreCase | RegexOptions.Singleline)) {
					string dependency = match.Value.Replace("'", string.Empty).ToLower();
					if (!string.IsNullOrWhiteSpace(dependency))
						references.Add(dependency);
				}
			}
			// Formatter references are used as given, without lower-casing.
			if (calculationFormatter != null) {
				// NOTE: THIS IS A FIX FOR CASES LIKE 'Address Contact-Client' where
				// NOTE: THE FORMULA IS DEFINED SEPARATELY TO THE REFERENCES - ITS
				// NOTE: ASSUMED THAT THE REFERENCES MEAN THIS
				foreach (string reference in calculationFormatter.AttributeModelNames) {
					if (!string.IsNullOrWhiteSpace(reference))
						references.Add(reference);
				}
			}

			// Only the first path segment is resolved on this model; unknown names are skipped.
			foreach (string reference in references.Distinct()) {
				IDataDrivenAttributeModel referencedAttribute = GetAttribute(reference.Split('.')[0], model, false);
				if (referencedAttribute == null)
					continue;

				// Recursing into this list stops cycles because names already present return at
				// once.
				AddUnstripableAttributes(referencedAttribute, ref dependencies, model);
			} 
			
			// Cached per identifier before being appended to the caller's list.
			UnstrippableAttributeDependencies[attribute.Identifier] = dependencies;
			mandatory.AddRange(dependencies);
		}

		/// <summary>
		/// The reverse of AddUnstripableAttributes: names of other attributes whose calculation
		/// formatter lists this attribute, or whose formulas quote its exact name. Matching needs
		/// the whole quoted token, so "'B.x'" does not count as a reference to B. Results are
		/// cached per identifier.
		/// </summary>
		public static List<string> GetDependents(IDataDrivenAttributeModel attribute, IDataDrivenModel model) {
			// The cached list is returned directly.
			if (AttributeDependencies.ContainsKey(attribute.Identifier)) {
				return AttributeDependencies[attribute.Identifier];
			}
			
			List<string> dependents = new List<string>();

			// The attribute itself is skipped by name.
			foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
                if (0 == string.Compare(attributeModel.Name, attribute.Name, true))
					continue;

				IAttributeCalculationFormatter calculationFormatter = attributeModel.AttributeFormatter as IAttributeCalculationFormatter;
				// Formatter references match by name or alias through IsAttribute.
				if (calculationFormatter != null && IsAttribute(calculationFormatter.AttributeModelNames, attribute, false)) {
					dependents.Add(attributeModel.Name);
					continue;
				}

				// Same formula keys as AddUnstripableAttributes.
				List<string> attributeNames = new List<string>() { "label.formula", "mandatory.formula", "visibility", "formula" };

				List<string> formulas = new List<string>();
				if (attributeModel.Attributes != null) {
					// The non-boolean replacement text counts as a formula.
					string formula = attributeModel.Attributes.GetString("replacement", string.Empty);
                    if (!string.IsNullOrEmpty(formula) && 0 != string.Compare(formula, bool.TrueString, true) && 0 != string.Compare(formula, bool.FalseString, true))
						formulas.Add(formula);
				}
				if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes != null) {
					foreach (string key in attributeModel.UiControl.Attributes.Keys) {
						if (attributeNames.Contains(key.ToLower()))
							formulas.Add(attributeModel.UiControl.Attributes[key] as string);
					}
				}
				
				// Each formula is scanned until the first matching reference.
				foreach (string formula in formulas) {
					foreach (Match match in Regex.Matches(formula, @"'[a-z0-9' \.]+'", RegexOptions.IgnoreCase | RegexOptions.Singleline)) {
						string dependency = match.Value.Replace("'", string.Empty).ToLower();
						// Compared ignoring case with the whole reference, not just its first
						// segment.
						if (0 == string.Compare(dependency, attribute.Name, true)) {
							dependents.Add(attributeModel.Name);
							break;
						}
					}
				}
			}

			// De-duplicated because several formulas of one attribute may reference the target.
			AttributeDependencies[attribute.Identifier] = dependents.Distinct().ToList();
			return AttributeDependencies[attribute.Identifier];
		}

		/// <summary>
		/// An attribute can be stripped only when it is not mandatory, has a SQL mapping, and
		/// belongs to at least one group.
		/// </summary>
		public static bool CanStrip(IDataDrivenAttributeModel attribute, IDataDrivenModel model) {
			// Mandatory names and aliases are never stripped.
			if (IsAttribute(MANDATORY_ATTRIBUTES, attribute, false))
				return false;

			// Attributes without a SQL column or class are kept.
			if (string.IsNullOrEmpty(attribute.SqlName) || attribute.SqlClass == null || string.IsNullOrEmpty(attribute.SqlClass.ClassName))
				return false;

			// Membership is tested by name or alias through IsAttribute.
			bool foundInGroups = false;
			foreach (DataDrivenAttributeGroup attributeGroup in model.Groups) {
				foreach (IDataDrivenAttributeModel groupAttribute in attributeGroup.DDAttributes) {
					if (EntityUtil.IsAttribute(groupAttribute.Name, attribute, false)) {
						foundInGroups = true;
						break;
					}
				}
				if (foundInGroups)
					break;
			}
			// Attributes outside every group are kept.
			if (!foundInGroups)
				return false;

			return true;
		}
		
		/// <summary>
		/// Strips, in place, the attributes that are clean and removable, keeping unstrippable ones
		/// and their formula dependencies. Dirty nested infos and rows are stripped the same way.
		/// It has no visited set, so the dirty graph below info must be acyclic. Returns the names
		/// kept as mandatory at this level.
		/// </summary>
		public static List<string> Strip(ref IDataDrivenInfo info) {
			// Filled with every non-strippable attribute and its dependencies.
			List<string> mandatory = new List<string>();
			foreach (IDataDrivenAttribute attribute in info.Attributes) {
				if (!CanStrip(attribute.Model, info.Model))
					AddUnstripableAttributes(attribute, ref mandatory, info);
			}

			// Keys are collected first and removed after the scan.
			List<string> toRemove = new List<string>();
			foreach (string key in info.AttributePairs.Keys) {
				IDataDrivenAttribute attribute = info.AttributePairs[key];
				// Mandatory attributes are kept as they are, without descending into them.
				if (IsAttribute(mandatory, attribute, false))
					continue;
                // Clean attributes go; dirty ones stay, and their nested infos are stripped.
                if (!attribute.IsDirty)
                    toRemove.Add(key);
                else if (attribute.Value is IDataDrivenInfo) {
					IDataDrivenInfo refInfo = attribute.Value as IDataDrivenInfo;
					Strip(ref refInfo);
				}
                else if (attribute.Value is OneToManyCollection) {
					OneToManyCollection refInfos = attribute.Value as OneToManyCollection;
					for (int i = 0; i < refInfos.Count; i++) {
						IDataDrivenInfo refInfo = refInfos[i];
						Strip(ref refInfo);
					}
				}
			}
			foreach (string key in toRemove)
				info.AttributePairs.Remove(key);

			return mandatory;
		}

		/// <summary>
		/// The names a model can never strip, each with its formula dependencies.
		/// </summary>
		public static List<string> MandatoryAttributes(IDataDrivenModel model) {
			List<string> mandatory = new List<string>();
			foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels) {
				if (!CanStrip(attributeModel, model))
					AddUnstripableAttributes(attributeModel, ref mandatory, model);
			}
			return mandatory;
		}

		/// <summary>
		/// Sets the dirty flag on every attribute reachable from info, visiting each info ID once.
		/// </summary>
		public static void SetDirty(IDataDrivenInfo info, bool status) {
			SetDirty(info, status, new List<int>());
		}
		
        /// <summary>
        /// Not only parses the Unique Id itself, but is resilient in that it will provide an empty guid should one not exist
        /// This aggregates logic found in real estate financial party and tenancy services that we don't want to 
        /// write again (bad smells)
        /// </summary>
        /// <param name="clientInfo">Client Info</param>
        /// <returns>Unique Id for client</returns>
        public static Guid ParseClientUniqueId(IClientInfo clientInfo) {
			// Reads the client's unique ID. A null client, or a model without that attribute,
			// gives an empty Guid.
			if (clientInfo == null) return Guid.Empty;
			
			Guid clientUniqueId = Guid.Empty;
			string clientIdentifier = "Client:UniqueID";
			// The attribute is located by identifier in the model's attribute list.
			int index = clientInfo.Model.AttributeModels.FindIndex(c => c.Identifier == clientIdentifier);
			// The index found on the model is applied to the info's attribute list, so the two
			// lists must be in the same order. The unboxing cast throws when the value is not a
			// Guid.
			if (index != -1) clientUniqueId = (Guid) clientInfo.Attributes[index].Value;
			return clientUniqueId;
		}
		
		/// <summary>
		/// Unlike DirtyAll, this keeps collections as they are and also walks unsaved infos.
		/// </summary>
		private static void SetDirty(IDataDrivenInfo info, bool status, List<int> visited) {
            // The visited check on IDs prevents cycles and repeated work.
            if (visited.Contains(info.ID)) {
                return;
            }				
            visited.Add(info.ID);

            foreach (IDataDrivenAttribute attribute in info.Attributes) {
                // Flags are set before descending.
                attribute.IsDirty = status;
                if (attribute.Value is IDataDrivenInfo) {
                    IDataDrivenInfo subInfo = attribute.Value as IDataDrivenInfo;
                    if (visited.Contains(subInfo.ID)) {
                        continue;
                    }				
                    SetDirty(attribute.Value as IDataDrivenInfo, status, visited);
                }
                // Every row is walked; rows already visited return at once.
                if (attribute.Value is OneToManyCollection) {
                    foreach (IDataDrivenInfo subInfo in (attribute.Value as OneToManyCollection))
                        SetDirty(subInfo, status, visited);
                }
            }
		}
    }
}
