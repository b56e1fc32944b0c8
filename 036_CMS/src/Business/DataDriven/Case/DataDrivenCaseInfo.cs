/*
 * Represents a case whose fields are defined by a data-driven case model rather than fixed
 * properties. The constructor creates one attribute object per attribute model, subscribes to each
 * attribute's change event, and loads from caches which attributes are formatted and which
 * attributes depend on which. The core case properties (ID, Name, Reference and the dates) are
 * read and written through the attributes that the model's role map names. Changes made between
 * BeginUpdate and EndUpdate are only recorded, and the dependent formatters run once when the
 * batch ends; outside a batch, each change formats its dependents at once. InfoReader fills the
 * case from a database row inside such a batch, using SQL type factories for attributes that have
 * a SQL class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.Exceptions;
using System.Collections;
using CMS.Cache;
using CMS.Business.DataDriven.Persistence;
using System.Collections.Concurrent;
using CMS.Business.DataDriven.Formatter;

namespace CMS.Business.DataDriven.Case
{
    /// <summary>
    /// Fields marked NonSerialized are rebuilt on demand after deserialization: Model reloads the
    /// model from DDMdlCache by ddModelId, and Attributes re-sorts the attribute map.
    /// </summary>
    [Serializable()]
    public class DataDrivenCaseInfo : CaseInfo, IDataDrivenCaseInfo
    {

        /// <summary>
        /// Attribute-model key holding ';'-separated role names; the indexer matches it without
        /// regard to case.
        /// </summary>
        private static readonly string ROLE = "role";
        /// <summary>
        /// Serialized model id, which Model uses to reload dataDrivenModel from the cache when that
        /// field is null.
        /// </summary>
        protected string ddModelId = String.Empty;
        /// <summary>
        /// Caches keys that the indexer resolved by role or SQL name, mapped to the attribute's
        /// model name, so each such key is scanned only once; keys differing only in case are
        /// cached separately.
        /// </summary>
        protected Dictionary<string, string> roleSqlLookup = new Dictionary<string, string>();

        /// <summary>
        /// Lowercased names of attributes with a non-calculation formatter, plus the calculated
        /// attribute names from CalculatedAttributeValidatorCache, with no case-insensitive
        /// duplicates.
        /// </summary>
        protected List<string> formattedAttributes = null;
        /// <summary>
        /// Maps an attribute name to the names of attributes whose formatter must rerun when it
        /// changes; RunFormatters looks names up exactly as given, and a missing name means no
        /// dependents.
        /// </summary>
        protected ConcurrentDictionary<string, List <string>> dependencyAttributes = null;
        /// <summary>
        /// Non-null only from BeginUpdate until EndUpdate finishes; keyed by model name, so several
        /// changes to one attribute leave a single entry.
        /// </summary>
        protected ConcurrentDictionary<string, DataDrivenAttribute> changedAttributes;

        [NonSerializedAttribute]
        protected IDataDrivenInfo clientInfo = null;
        [NonSerializedAttribute]
        protected List<IDataDrivenAttribute> sortedAttributes = null;

        /// <summary>
        /// Attribute name to attribute; after construction, additions and removals clear
        /// sortedAttributes so Attributes re-sorts.
        /// </summary>
        private AttributePairs attributes = new AttributePairs();

        public bool IsPreview { get; set; }

        protected string modelId = "oe.case";

        /// <summary>
        /// Set when any attribute changes during a batch; EndUpdate skips the formatters when it is
        /// still false.
        /// </summary>
        private bool dirty = false;
        private bool updating = false;
        /// <summary>
        /// True only inside a batch started by BeginDbUpdate; it stops formatting of SQL-class
        /// dependents and makes EndUpdate clear every IsDirty flag.
        /// </summary>
        private bool dbUpdating = false;
        protected bool shallow = false;
        /// <summary>
        /// Static, so one factory found by the Shallow setter is shared by every instance.
        /// </summary>
        [NonSerializedAttribute]
        protected static IShallowOneToManySqlFactory ShallowFactory = null;

        /// <summary>
        /// Created on the first SetAssocations call, with keys compared case-insensitively.
        /// </summary>
        protected Dictionary<string, List<IDDInfoDescriptor>> associations = null;
        public override string ModelId
        {
            get { return ddModelId; }
        }

        /// <summary>
        /// All attributes are built inside an update batch, so default values set here are only
        /// recorded, and EndUpdate(setDefaults) runs their dependent formatters once at the end;
        /// with setDefaults false no formatters run.
        /// </summary>
        public DataDrivenCaseInfo(IDataDrivenCaseModel ddModel, bool setDefaults = false, bool isPreview = false)
        {
            // Assigning the field directly means the Model getter will not reload the model from
            // the cache.
            dataDrivenModel = ddModel;
            ddModelId = ddModel.ID;
            base.Category = ddModel.Category;
            base.Instance = ddModel.Instance;
            formattedAttributes = new List<string>();
            try
            {
                // Must come before any attribute is created so changedAttributes exists when a
                // default value is assigned.
                BeginUpdate();
                foreach (var attributeModel in dataDrivenModel.AttributeModels)
                {
                    DataDrivenAttribute ddAttribute = new DataDrivenAttribute(attributeModel, this);
                    // Subscribing before the default is assigned lets that assignment be recorded
                    // in the batch when the attribute raises its change event.
                    ddAttribute.DataDrivenAttributeChanged += OnDataDrivenAttributeChanged;
                    if (setDefaults)
                    {
                        ddAttribute.Value = EntityUtil.ToDefaultValue(attributeModel);
                    }
                    if (ddAttribute.Model.AttributeFormatter != null)
                    {
                        // Calculation formatters are left out here; the names of calculated
                        // attributes are added from the cache below instead.
                        if (!(ddAttribute.Model.AttributeFormatter is IAttributeCalculationFormatter))
                        {
                            formattedAttributes.Add(ddAttribute.Model.Name.ToLower());
                        }
                    }

                    attributes[attributeModel.Name] = ddAttribute;
                }
                // The names in formattedAttributes are lowercased, so the case-insensitive
                // Contains keeps a cached name such as "Total" from being added beside "total".
                List<string> cAttributes = CalculatedAttributeValidatorCache.CalculatedAttributes(this);
                for (int attrIndex = 0; attrIndex < cAttributes.Count; attrIndex++)
                {
                    string cAttrName = cAttributes[attrIndex];
                    if (!formattedAttributes.Contains(cAttrName, StringComparer.CurrentCultureIgnoreCase))
                    {
                        formattedAttributes.Add(cAttrName);
                    }

                }
                // Built after all attributes exist, because the cache is given this instance.
                dependencyAttributes = CalculatedAttributeValidatorCache.DependencyAttributes(this, isPreview);

                foreach (IDataDrivenThirdPartyModel thirdPartyModel in dataDrivenModel.ThirdPartyModels)
                {
                    AddThirdPartyType(thirdPartyModel);                    
                }
                // Goes through the ID setter, so both base.ID and the ID-role attribute receive
                // INVALID_ID while the batch is still open.
                ID = INVALID_ID;
            }
            finally
            {


                // In finally, so the batch is closed and its flags cleared even if building an
                // attribute throws.
                EndUpdate(setDefaults);
                // Attached only once every attribute is in place; later additions or removals
                // clear the sorted cache.
                this.attributes.Added += OnAttributesChanged;
                this.attributes.Removed += OnAttributesChanged;
            }


        }

        /// <summary>
        /// Scans the attributes in map order and returns the first one whose "role" entry, split on
        /// ';' with empty parts dropped, contains the role ignoring case; for example "id;Key"
        /// matches "KEY". Returns null on no match. Unlike the indexer, the result is not cached.
        /// </summary>
        public virtual IDataDrivenAttribute GetAttributeForRole(string role)
        {
            foreach (IDataDrivenAttribute attribute in attributes.Values)
            {

                if (attribute.Model.Attributes.ContainsKey("role"))
                {
                   
                    string[] roles = attribute.Model.Attributes["role"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string r in roles)
                    {
                        if (String.Compare(r, role, true) == 0)
                        {
                            return attribute;
                        }
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Tag lookup ignores case. The stored list itself is returned, so changes made by the
        /// caller alter the stored associations; an unknown tag gets a new empty list that is not
        /// stored.
        /// </summary>
        public List<IDDInfoDescriptor> GetAssocations(string associationTag)
        {
            if (String.IsNullOrEmpty(associationTag)) {
                throw new ArgumentException("associationTag is invalid");
            }
            List<IDDInfoDescriptor> result = new List<IDDInfoDescriptor>();
            if (associations == null || !associations.ContainsKey(associationTag)) {
                return result;
            }
            return associations[associationTag];
        }

        /// <summary>
        /// Replaces any list already held under the tag, ignoring case. Throws ArgumentException
        /// for a null or empty tag or a null list, otherwise returns true.
        /// </summary>
        public bool SetAssocations(string associationTag, List<IDDInfoDescriptor> associations)
        {
            if (String.IsNullOrEmpty(associationTag)) {
                throw new ArgumentException("associationTag is invalid");
            }
            if (associations == null)
            {
                throw new ArgumentException("associations is invalid");
            }
            if (this.associations == null) {
                this.associations = new Dictionary<string, List<IDDInfoDescriptor>>(StringComparer.OrdinalIgnoreCase);
            }
            this.associations[associationTag] = associations;
            return true;

        }

        /// <summary>
        /// Walks into one-to-many collections and nested infos so they re-subscribe first, then
        /// re-attaches this case's handler to each attribute. The handler is removed first when
        /// IsRegisteredForChanges is set, so repeated calls leave a single subscription.
        /// </summary>
        public void RegisterForChanges()
        {

            foreach (DataDrivenAttribute attribute in Attributes)
            {
                if (attribute.Value is OneToManyCollection)
                {

                    foreach (IDataDrivenOneToManyInfo si in attribute.Value as OneToManyCollection)
                    {
                        si.RegisterForChanges();
                    }
                }
                else if (attribute.Value is IDataDrivenInfo)
                {
                    (attribute.Value as IDataDrivenInfo).RegisterForChanges();
                }

                if (attribute.IsRegisteredForChanges)
                {
                    attribute.DataDrivenAttributeChanged -= this.OnDataDrivenAttributeChanged;
                }
                attribute.DataDrivenAttributeChanged += this.OnDataDrivenAttributeChanged;
            }



        }

        private string _dependencyChain = String.Empty;

        public string DependencyChain
        {
            get { return _dependencyChain; }
            set { _dependencyChain = value; }
        }

        #region DataDrivenInfo
        [NonSerializedAttribute]
        private IDataDrivenCaseModel dataDrivenModel = null;

        private Hashtable thirdParties = new Hashtable();

        /// <summary>
        /// Lazily reloads the model after deserialization; the result is null when the cache has no
        /// model for ddModelId or it is not a case model.
        /// </summary>
        public IDataDrivenModel Model
        {
            get
            {
                if (dataDrivenModel == null)
                {
                    dataDrivenModel = DDMdlCache.Instance.GetModel(ddModelId) as IDataDrivenCaseModel;
                }
                return dataDrivenModel;
            }
        }

        public IDataDrivenCaseModel CaseModel
        {
            get { return Model as IDataDrivenCaseModel; }
        }

        #endregion
        #region IDataDrivenInfo

        /// <summary>
        /// Assignments are discarded; the value always comes from the case model.
        /// </summary>
        public override string Category
        {
            get { return CaseModel.Category; }
            set { /* do nothing */ }
        }

        /// <summary>
        /// Assignments are discarded; the value always comes from the case model.
        /// </summary>
        public override string Instance
        {
            get { return CaseModel.Instance; }
            set { /* do nothing */ }
        }

        public AttributePairs AttributePairs
        {
            get { return attributes; }
        }

        /// <summary>
        /// Re-sorts with DataDrivenAttributeComparer when the cache is null or its count differs
        /// from the map. A new list is returned on each call, so callers may change it without
        /// touching the cache.
        /// </summary>
        public List<IDataDrivenAttribute> Attributes
        {
            get 
            {
                if (sortedAttributes == null || sortedAttributes.Count != attributes.Count)
                {
                    sortedAttributes = new List<IDataDrivenAttribute>(attributes.Values);
                    sortedAttributes.Sort(new DataDrivenAttributeComparer());
                }
     
                return new List <IDataDrivenAttribute> (sortedAttributes);
            }
        }

        /// <summary>
        /// Reads the attribute that the model's ID role names. With no such attribute it returns
        /// UNPERSISTED_CASE_ID without storing it; with a null value it writes UNPERSISTED_CASE_ID
        /// into the attribute first. A stored value of another boxed type makes the int cast throw.
        /// </summary>
        public override int ID
        {
            get
            {
                IDataDrivenAttribute attribute = this[Model.AttributeRoles[DataDrivenModel.ID_ROLE]];
               
                if (attribute == null)
                {
                    CMSLogger.Logger.DebugFormat("ID Attribute note definied for {0}", Model.ID);
                    return CaseInfo.UNPERSISTED_CASE_ID;
                }
                if (attribute.Value == null)
                {
                    attribute.Value = CaseInfo.UNPERSISTED_CASE_ID;
                }
                return (int)attribute.Value;
            }
            set
            {
                // The setter keeps base.ID and the ID-role attribute equal.
                base.ID = value;

                this[Model.AttributeRoles[DataDrivenModel.ID_ROLE]].Value = value;
            }
        }

        /// <summary>
        /// Same pattern as ID: no name-role attribute gives an empty string, and a null value is
        /// replaced with an empty string in the attribute.
        /// </summary>
        public override string Name
        {
            get
            {
                IDataDrivenAttribute attribute = this[Model.AttributeRoles[DataDrivenCaseModel.NAME_ROLE]];
                if (attribute == null)
                {
                    CMSLogger.Logger.DebugFormat("Name Attribute note definied for {0}", Model.ID);
                    return string.Empty;
                }
                if (attribute.Value == null)
                {
                    attribute.Value = string.Empty;
                }
                return (string)attribute.Value;
            }
            set
            {
                base.Name = value;
                this[Model.AttributeRoles[DataDrivenCaseModel.NAME_ROLE]].Value = value;
            }
        }



        /// <summary>
        /// Uses the "displayname" role when the model maps it and the attribute holds a value;
        /// otherwise falls back to the base text.
        /// </summary>
        public override string ToString()
        {
            if (Model.AttributeRoles.ContainsKey("displayname"))
            {
                IDataDrivenAttribute attribute = this[Model.AttributeRoles["displayname"]];
                if (attribute != null && attribute.Value != null)
                {
                    return attribute.Value.ToString();
                }
            }
            return base.ToString();
        }

        /// <summary>
        /// The getter reads only the base value; the setter also mirrors the date into the
        /// created-date attribute when the model maps that role.
        /// </summary>
        public override DateTime CreatedDate
        {
            get
            {
                return base.CreatedDate;
            }
            set
            {
                base.CreatedDate = value;

                if (Model.AttributeRoles.ContainsKey(DataDrivenCaseModel.CREATED_DATE))
                {
                    this[Model.AttributeRoles[DataDrivenCaseModel.CREATED_DATE]].Value = value;
                }
            }
        }

        /// <summary>
        /// The getter reads only the base value; the setter also mirrors the date into the
        /// modified-date attribute when the model maps that role.
        /// </summary>
        public override DateTime ModifiedDate
        {
            get
            {
                return base.ModifiedDate;
            }
            set
            {
                base.ModifiedDate = value;

                if (Model.AttributeRoles.ContainsKey(DataDrivenCaseModel.MODIFIED_DATE))
                {
                    this[Model.AttributeRoles[DataDrivenCaseModel.MODIFIED_DATE]].Value = value;
                }

            }
        }

        public override DateTime CaseDate
        {
            get
            {

                if (Model != null)
                {
                    // A string value is parsed once and stored back as a UTC DateTime, so later
                    // reads skip the parse. If parsing fails, the warning is logged, the string
                    // is left as it was and the minimum date is returned.
                    string casedateRole = Model.AttributeRoles[DataDrivenCaseModel.CASE_DATE_ROLE];
                    if (!String.IsNullOrEmpty(casedateRole))
                    {
                        if (this[casedateRole].Value == null)
                        {

                            // A null attribute value yields the minimum date without reading or
                            // changing base.CaseDate.
                            return DateTimeUtil.MIN_VALUE;
                        }

                        if (this[casedateRole].Value is String)
                        {
                            try
                            {
                                this[casedateRole].Value= DateTimeUtil.AsUtcDt(Convert.ToDateTime(this[casedateRole].Value));
                            }
                            catch (FormatException fe)
                            {
                                CMSLogger.Logger.Warn("Cannot convert Case Date to DateTime", fe);
                                return DateTimeUtil.MIN_VALUE;
                            }
                        }
                        return (DateTime)this[casedateRole].Value;
                    }
                }
                // Reached when there is no model or the case-date role maps to an empty name.
                return base.CaseDate;

            }
            set
            {
                // Base and attribute each get the value through a UTC helper; the attribute is
                // written only when the model names a case-date role.
                base.CaseDate = DateTimeUtil.AsUtcDt(value);
                if (Model != null)
                {
                    string casedateRole = Model.AttributeRoles[DataDrivenCaseModel.CASE_DATE_ROLE];
                    if (!String.IsNullOrEmpty(casedateRole))
                    {
                        this[casedateRole].Value = DateTimeUtil.ToUtcDT(value);
                    }
                }
            }
        }

        /// <summary>
        /// Requires the model to map the reference role to an existing attribute; a null value is
        /// replaced with an empty string in the attribute.
        /// </summary>
        public override string Reference
        {
            get
            {
                IDataDrivenAttribute attribute = this[Model.AttributeRoles[DataDrivenCaseModel.REFERENCE_ROLE]];
               
                   
                if (attribute.Value == null)
                {
                    attribute.Value = String.Empty;
                }

                return (string)attribute.Value;
            }
            set
            {
                base.Reference = value;
                
                this[Model.AttributeRoles[DataDrivenCaseModel.REFERENCE_ROLE]].Value = value;
            }
        }



        /// <summary>
        /// True only when the "ReverseAlias" role is mapped, its attribute exists and its value is
        /// a boxed bool true; a string "true" gives false.
        /// </summary>
        private bool ReverseAlias
        {
            get
            {
                string attrRole = Model.AttributeRoles["ReverseAlias"];
                if (String.IsNullOrEmpty(attrRole))
                {
                    return false;
                }
                IDataDrivenAttribute attribute = this[attrRole];
                if (attribute == null)
                {
                    return false;
                }
                if (attribute.Value is bool && ((bool)attribute.Value == true))
                {
                    return true;
                }

                return false;
            }
        }


        #region updating

        /// <summary>
        /// Builds a new dictionary on each read. "active" is always true, and reading Name or
        /// Reference here can write empty-string defaults into their attributes.
        /// </summary>
        public Dictionary<string, object> SimpleProperties
        {
            get
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties["name"] = Name;
                properties["active"] = true;
                properties["reference"] = Reference;
                properties["casedate"] = DateTimeUtil.ToUtcDT(CaseDate);
                properties["clientid"] = ClientId;
                properties["closed"] = Closed;
                properties["storage"] = Storage;

                return properties;
            }
        }

        private void OnAttributesChanged(object sender, string key, IDataDrivenAttribute value)
        {
            this.sortedAttributes = null;
        }

        /// <summary>
        /// Inside a batch the change is only recorded for EndUpdate; outside one, this attribute's
        /// dependents are formatted immediately.
        /// </summary>
        private void OnDataDrivenAttributeChanged(DataDrivenAttribute changedAttribute, object oldValue)
        {
            if (updating)
            {
                dirty = true;
                // only add an attribute once
                if (changedAttributes != null)
                {
                    changedAttributes[changedAttribute.Model.Name] = changedAttribute;
                }
            }
            else
            {
                RunFormatters(changedAttribute);
            }
        }



        /// <summary>
        /// Sets dbUpdating before opening the batch so EndUpdate knows the batch came from a
        /// database load.
        /// </summary>
        private void BeginDbUpdate()
        {
            dbUpdating = true;
            this.BeginUpdate();
        }

        /// <summary>
        /// A new dictionary replaces any earlier one, so changes recorded by an unfinished batch
        /// are dropped; batches do not nest, and the first EndUpdate ends it.
        /// </summary>
        public void BeginUpdate()
        {
            updating = true;
            changedAttributes = new ConcurrentDictionary<string, DataDrivenAttribute>();
        }

        /// <summary>
        /// Ends the batch and runs the formatters for the recorded changes.
        /// </summary>
        public void EndUpdate()
        {
            EndUpdate(true);
        }

        /// <summary>
        /// The dirty and updating flags are reset before formatters run, so values they set go through the immediate path
        /// in OnDataDrivenAttributeChanged and their own dependents are formatted too.
        /// </summary>
        public void EndUpdate(bool runFormatters)
        {
            // Captured before the early-return path clears dbUpdating, so the finally block still
            // clears IsDirty after a database load that changed nothing.
            var previousDbUpdating = dbUpdating;
            try
            {
                // With no open batch or no recorded change, all flags are cleared and the finally
                // block still runs.
                if (!updating || !dirty)
                {
                    dirty = updating = dbUpdating = false;
                    {

                        return;
                    }
                }
                dirty = updating = false;

                if (runFormatters)
                {
                    // dbUpdating is still true here, so SQL-class dependents are skipped both in
                    // this call and in the immediate formatting their changes trigger.
                    RunFormatters(changedAttributes);
                }
            }
            finally
            {
                if (previousDbUpdating) // clear flags before hand off to ProxyEngine
                {
                    // After a database load every attribute ends with IsDirty false, so the values
                    // just read do not count as changes.
                    foreach (IDataDrivenAttribute attribute in this.Attributes)
                    {
                        attribute.IsDirty = false;
                    }
                }
                dbUpdating = false;
                // Cleared so the recorded changes are not kept after the batch.
                changedAttributes = null;

            }
        }

        /// <summary>
        /// Collects the dependents of every changed attribute into one case-insensitive set, so a
        /// dependent fed by several changes is formatted once; for example, if A and B both feed C,
        /// C's formatter runs a single time. Requires dependencyAttributes to be set, which the
        /// constructor does.
        /// </summary>
        public void RunFormatters(ConcurrentDictionary<string, DataDrivenAttribute> changedAttributes)
        {     

            // Keys are copied first so the loop works on a fixed snapshot of the names.
            List<string> changedAttributeKeys = new List<string>(changedAttributes.Keys);
            HashSet<string> dependentAttributeKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase); 
            for (int index = 0; index < changedAttributeKeys.Count ; index++)
            {
                DataDrivenAttribute changedAttribute = null;
                // don't remove - removing attributes here breaks the formatters.
                if (!changedAttributes.TryGetValue(changedAttributeKeys[index], out changedAttribute))
                { 
                    continue;
                }
                

                if (changedAttribute == null)
                {
                    continue;
                }

                // A name missing from the map contributes no dependents.
                List <string> dependentAttributes = dependencyAttributes.ContainsKey(changedAttribute.Model.Name) ? dependencyAttributes[changedAttribute.Model.Name] : new List<string>(); 
                dependentAttributeKeys.UnionWith(dependentAttributes);

            }

            // Dependents are formatted in the set's enumeration order, which does not follow
            // dependency order; chained dependents are reached through the change events their new
            // values raise.
            foreach (string dependentAttributeKey in dependentAttributeKeys)
            {
                IDataDrivenAttribute dependentAttribute = this[dependentAttributeKey];

                if (dependentAttribute == null) { continue; } // hasn't happened yet, but can over time
                if (dbUpdating) // don't run formatters on insert -- cause formatters could have sql values as placeholders (GUID_PLACEHOLDER)
                {
                    if (dependentAttribute.Model.SqlClass != null && !String.IsNullOrEmpty(dependentAttribute.Model.SqlClass.ClassName))
                    {
                        continue;
                    }
                }

                // Expects every dependent to have a formatter. Assigning the value raises its
                // change event, which formats its own dependents once the batch flags are cleared.
                dependentAttribute.Value = dependentAttribute.Model.AttributeFormatter.Format(this, dependentAttribute);
            }



        }

        /// <summary>
        /// Formats the dependents of one attribute immediately; a null attribute does nothing.
        /// During a database load SQL-class dependents are skipped, as in the batch version.
        /// </summary>
        public void RunFormatters(DataDrivenAttribute changedAttribute)
        {     
            if (changedAttribute == null)
            {
                return;
            }
            List<string> dependentAttributes = dependencyAttributes.ContainsKey(changedAttribute.Model.Name) ? dependencyAttributes[changedAttribute.Model.Name] : new List<string>();
            // In preview, with no mapped dependents, every attribute whose text formatter lists
            // the changed attribute is added; for example, a change to "FirstName" adds "FullName"
            // if its text formatter names FirstName.
            if (IsPreview && dependentAttributes.Count == 0) // dependentAttributes count is 0 when loading a case as there is no changedAttribute.Model.Name comparison - to speed things up
            {
                foreach (IDataDrivenAttribute attr in Attributes)
                {
                    if (attr.Model != null && attr.Model.AttributeFormatter != null) // some attribute definitions don't have formatters 
                        if (attr.Model.AttributeFormatter is IAttributeTextFormatter && (attr.Model.AttributeFormatter as IAttributeTextFormatter).AttributeModelNames.Contains(changedAttribute.Model.Name))
                            if (!dependentAttributes.Contains(attr.Model.Name))
                                dependentAttributes.Add(attr.Model.Name);
                }
            }
            foreach (string dependentAttributeKey in dependentAttributes)
            {
                IDataDrivenAttribute dependentAttribute = this[dependentAttributeKey];

                if (dependentAttribute == null) { continue; } // hasn't happened yet, but can over time
                if (dbUpdating) 
                {
                    if (dependentAttribute.Model.SqlClass != null && !String.IsNullOrEmpty(dependentAttribute.Model.SqlClass.ClassName))
                    {
                        continue;
                    }
                }

                dependentAttribute.Value = dependentAttribute.Model.AttributeFormatter.Format(this, dependentAttribute);
            }

        }

        #endregion

        #region IDataDrivenInfo

        /// <summary>
        /// Resolves a key in order: exact attribute name, cached role or SQL lookup, any
        /// ';'-separated entry of a "role" key (ignoring case), then the SQL name. The last two
        /// cache their hits in roleSqlLookup.
        /// </summary>
        public virtual IDataDrivenAttribute this[String key]
        {
            get
            {
                // Null or empty keys return null, which also means the role scan never matches an
                // empty role entry.
                if (String.IsNullOrEmpty(key))
                {
                    return null;
                }
                else if (attributes.ContainsKey(key)) // normal, fastest path
                {
                    return attributes[key];
                }
                else if (roleSqlLookup.ContainsKey(key)) // cached lookups for things like .NET Core calls for attributes
                {
                    return attributes[roleSqlLookup[key]];
                }
                else // assume slightly user unfriendly syntax, e.g. querying directly by Role, Sql, etc
                {
                    foreach (IDataDrivenAttribute attribute in attributes.Values) // native roles, e.g. DescriptionRole
                    {
                        foreach (string rolesKey in attribute.Model.Attributes.Keys)
                        {
                            if (String.Compare(rolesKey, ROLE, true) != 0)
                                continue; 
                            string[] roles = attribute.Model.Attributes[rolesKey].ToString().Split(new char[] { ';' });
                            foreach (string rolesEntry in roles)
                            {
                                if (String.Compare(rolesEntry, key, true) == 0)
                                {
                                    roleSqlLookup[key] = attribute.Model.Name;
                                    return attribute;
                                }
                            }
                        }
                    }

                    // The SQL name is compared with case taken into account, unlike the role match
                    // above.
                    foreach (IDataDrivenAttribute attribute in attributes.Values) // Sql synonyms
                    {
                        if (String.Compare(attribute.Model.SqlName, key) == 0)
                        {
                            roleSqlLookup[key] = attribute.Model.Name;
                            return attribute;
                        }
                    }


                }

               
                // Misses are not cached, so an unknown key repeats both scans on every call.
                return null;
              
            }   
        }

        #endregion

        #region ThirdParty

        /// <summary>
        /// Null when no type with this name was added.
        /// </summary>
        public IDataDrivenThirdPartyCollection ThirdParties(string name)
        {
            return thirdParties[name] as DataDrivenThirdPartyCollection;
        }

        /// <summary>
        /// thirdPartyPairs keeps one template per name, replaced on each call; the collection is
        /// created only on the first call for a name, so entries already added to it survive.
        /// </summary>
        public void AddThirdPartyType(IDataDrivenThirdPartyModel thirdPartyModel)
        {
            string name = thirdPartyModel.Name;
            thirdPartyPairs[name] = new DataDrivenThirdParty(thirdPartyModel);
            if (!thirdParties.ContainsKey(name))
            {
                thirdParties[name] = new DataDrivenThirdPartyCollection(name, thirdPartyModel.Alias, thirdPartyModel.Replacement);
            }
        }


        private Hashtable thirdPartyPairs = new Hashtable();

        public Hashtable ThirdPartyPairs
        {
            get { return thirdPartyPairs; }
        }

        /// <summary>
        /// Returns a snapshot copy of the templates; changes to the returned list do not affect the
        /// case.
        /// </summary>
        public ArrayList ThirdPartyValues
        {
            get { return new ArrayList(thirdPartyPairs.Values); }
        }

        public ArrayList ThirdPartyKeys
        {
            get { return new ArrayList(thirdPartyPairs.Keys); }
        }

        /// <summary>
        /// Ignored when no collection exists for the third party's model name.
        /// </summary>
        public void AddThirdParty(IDataDrivenThirdParty thirdParty)
        {
            DataDrivenThirdPartyCollection list = thirdParties[thirdParty.Model.Name] as DataDrivenThirdPartyCollection;
            if (list == null)
            {
                return;
            }
            list.Add(thirdParty);
        }

        /// <summary>
        /// Takes the first template, in Hashtable order, whose Relation equals the argument
        /// exactly, and returns a new instance whose value comes from the factory cached under its
        /// SQL class. Returns null when no template matches.
        /// </summary>
        public IDataDrivenThirdParty MakeThirdParty(string relation)
        {
            foreach (DataDrivenThirdParty thirdParty in ThirdPartyValues)
            {
                if (thirdParty.Model.Relation == relation)
                {
                    DataDrivenThirdParty clone = new DataDrivenThirdParty(thirdParty.Model);
                    clone.Value = ThirdPartyTypeFactoryCache.Instance[thirdParty.Model.SqlClass.Value].CreateValue(thirdParty.Model.Replacement, thirdParty.Model.Alias);
                    return clone;
                }
            }
            return null;
        }

        #endregion
        #region SqlProxy
        public bool Updating
        {
            get { return updating; }
        }

        public IDataDrivenInfo Client
        {
            get { return clientInfo; }
            set { clientInfo = value; }
        }

        /// <summary>
        /// AR groups and DRs
        /// </summary>
        public bool Shallow
        {
            get { return shallow; }
            // Turning this on for the first time loads the plugins and shares the first provider
            // among all instances; with no provider the flag falls back to false. Turning it off
            // keeps the factory.
            set
            {
                shallow = value;
                if (shallow && ShallowFactory == null)
                {
                    List<IShallowOneToManySqlFactory> providers = new CMS.Business.Plugin.PluginManager<IShallowOneToManySqlFactory>().GetPlugins();
                    if (providers.Count == 0)
                    {
                        shallow = false;
                    }
                    else
                    {
                        ShallowFactory = providers[0];
                    }

                }
            }
        }

        /// <summary>
        /// Built afresh by EntityUtil on each read.
        /// </summary>
        public virtual List<SqlCommand> InsertCommands
        {
            get
            {
                return EntityUtil.InsertCommands(this);
            }
        }

        public virtual List<SqlCommand> UpdateCommands
        {
            get
            {
                return EntityUtil.UpdateCommands(this);
            }
        }

        public virtual List<SqlCommand> DeleteCommands
        {
            get
            {
                return EntityUtil.DeleteCommands(this);
            }
        }



        /// <summary>
        /// Tries the bare column, then "&lt;model SqlName&gt;.&lt;column&gt;", then
        /// "cases.&lt;column&gt;", and returns default(T) when none is present. The cast unboxes,
        /// so a stored value of another type, such as a long read as int, is logged and the
        /// exception rethrown.
        /// </summary>
        private T ReadValue<T>(ConcurrentDictionary<string, object> value, string column)
        {
            try
            {
                if (value.ContainsKey(column))
                {
                    return (T)value[column];
                }

                string key = string.Format("{0}.{1}", Model.SqlName, column);
                if (value.ContainsKey(key))
                {
                    return (T)value[key];
                }

                key = string.Format("cases.{0}", column);
                if (value.ContainsKey(key))
                {
                    return (T)value[key];
                }



            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Error reading '{0}.{1}'", Model.SqlName, column));
                throw e;
            }
            return default(T);
        }

        public virtual ConcurrentDictionary<string, object> InfoReader
        {
            // Runs inside a database batch: the core columns go through the property setters,
            // which also write their role attributes, then each SQL-class attribute is converted
            // by its factory; EndUpdate in finally runs the formatters and clears the dirty flags.
            set
            {
                try
                {
                    BeginDbUpdate();
                    ID = ReadValue<int>(value, "ID");
                    Name = ReadValue<string>(value, "name");
                    Reference = ReadValue<string>(value, "reference");
                    // A missing column yields default(DateTime), which is still passed through
                    // AsUtcDt.
                    CaseDate = DateTimeUtil.AsUtcDt(ReadValue<DateTime>(value, "casedate"));
                    ClientId = ReadValue<int>(value, "clientid");
                    Closed = ReadValue<bool>(value, "closed");
                    Storage = ReadValue<string>(value, "storage");
                    CreatedDate = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime(ReadValue<decimal>(value,"created")));// decimal
                    ModifiedDate = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime(ReadValue<decimal>(value, "modified")));//
                    // One cache dictionary is passed to every factory call in this load.
                    ConcurrentDictionary<int, IInfo> cache = new ConcurrentDictionary<int, IInfo>();
                    foreach (var attribute in attributes.Values)
                    {
                        // Only attributes with a SQL class and a non-empty class name are loaded
                        // from the row.
                        if (attribute.Model.SqlClass == null && attribute.Model.SqlClass == null)
                        {
                            continue;
                        }
                        if ((string.IsNullOrEmpty(attribute.Model.SqlClass.ClassName)))
                        {
                            continue;
                        }

                        ISqlTypeFactory factory = Cache.SqlTypeFactoryCache.Instance[attribute.Model];
                        // Attributes with no registered factory keep their current value.
                        if (factory == null) { continue; }
                        // The SQL-class attributes are copied, so adding the parent entries does
                        // not alter the model's own table.
                        Hashtable attributes = new Hashtable(attribute.Model.SqlClass.Attributes);
                        attributes[OneToManyConstants.PARENT_INFO] = this;
                        attributes[OneToManyConstants.PARENT_ATTRIBUTE] = attribute;
                        factory.Initialise(attributes);


                        // Only the qualified "<model SqlName>.<attribute SqlName>" key is checked
                        // here, unlike ReadValue.
                        string key = string.Format("{0}.{1}", Model.SqlName, attribute.Model.SqlName);
                        if (!value.ContainsKey(key))
                        {
                            continue;
                        }
                        try
                        {
                            // One-to-many attributes need a MODEL entry naming an existing model;
                            // otherwise an error is logged and a CMSException ends the load,
                            // though the finally block still closes the batch.
                            if (factory is IOneToManySqlTypeFactory)
                            {
                                IDataDrivenModel model;
                                if (!attribute.Model.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL))
                                {
                                    string msg = String.Format("No Model defined for One To Many Factory Attribute {0}", attribute.Model.Name);
                                    CMSLogger.Logger.Error(msg);
                                    throw new CMSException(msg);
                                }

                                model = DDMdlCache.Instance.GetModel(attribute.Model.SqlClass.Attributes[OneToManyConstants.MODEL] as string);
                                if (model == null)
                                {
                                    string msg = String.Format("Model {0} defined for One To Many Factory Attribute {1} does not exist", attribute.Model.SqlClass.Attributes[OneToManyConstants.MODEL]
                                        , attribute.Model.Name);
                                    CMSLogger.Logger.Error(msg);
                                    throw new CMSException(msg);

                                }


                                // The shallow factory is used only when shallow loading is on, a
                                // factory was found and it supports this model and attribute;
                                // either path expects the row value to be a boxed int.
                                if (shallow && ShallowFactory != null && ShallowFactory.IsSupported(model, attribute.Model))
                                {
                                    attribute.Value = ShallowFactory.FromSqlObject(attribute.Model, (int)value[key], (factory as IOneToManySqlTypeFactory), cache);
                                }
                                else
                                {
                                    attribute.Value = (factory as IOneToManySqlTypeFactory).FromSqlObject(model.ID, cache, (int)value[key]);
                                }

                            }
                            else
                            {
                                attribute.Value = factory.FromSqlObject(value[key], cache);
                            }
                        }
                        catch (System.InvalidCastException e)
                        {
                            // A bad type is logged; the attribute gets the factory's default only
                            // when the factory is an ISqlTypeFactoryEx, otherwise it keeps its
                            // value.
                            CMSLogger.Logger.Error(string.Format("Invalid DataType for {0}", key), e);
                            if (factory is ISqlTypeFactoryEx)
                            {
                                attribute.Value = (factory as ISqlTypeFactoryEx).ToDefaultValue(attribute.Model.DefaultValue);
                            }

                        }
                    }

                }
                finally
                {
                    // Closes the database batch even when a conversion throws.
                    EndUpdate();
                }
            }
        }

#endregion

  }
#endregion
}
