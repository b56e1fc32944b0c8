using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using CMS.Shared;
using log4net;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven.Case;
using CMS.Domain;
using CMS.Business.Search;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// A container for storing attribute group metadata.
    /// </summary>
    [Serializable()]
    public class DataDrivenModel: IDataDrivenModel
    {
        /// <summary>
        /// Keys into Attributes for the named properties below.
        /// </summary>
        public static string CATEGORY_ATTR = "category";
        public static string INSTANCE_ATTR = "instance";
        public static string BOOKLET_TITLE_ATTR = "booklettitle";
        public static string PROFILE_ATTR = "profile";

        public static string MONIKER_SEPARATOR= ":";

        /// <summary>
        /// optional attribute for model alias
        /// </summary>
        public static string ALIAS_ATTR = "alias";

        public static string ID_ROLE = "ID";

        private IDataDrivenModelFacade modelFacade = null;

        private AttributeModels attributeModels = new AttributeModels();

        [NonSerialized]
        protected List<IDataDrivenAttributeModel> sortedAttributes = null;

        private string id = string.Empty;

        private bool obsolete = false;
        private bool attractsDueDiligence = false;

        /// <summary>
        /// Hashtable containing the DataDrivenAttributeGroup instances associated with this model,
        /// keyed by the DataDrivenAttributeGroup identifiers.
        /// </summary>
        private AttributeGroupPairs groups = new AttributeGroupPairs();

        /// <summary>
        /// list of associated DataDrivenCompositeReplacement instances
        /// </summary>
        private ArrayList compositeReplacements = new ArrayList();


        private string identifier = string.Empty;
        private string[] profile = new string[] { };
        private AttributeProperties attributesTable = new AttributeProperties();        
        private AttributeRoles attributeRoleTable = new AttributeRoles();
        private string modelName = string.Empty;        
        private string description = string.Empty;
        private string sqlName = string.Empty;


        private string parentModelName = null;
        private IDataDrivenModel parentModel = null;
        private string[] childModelNames = null;
        private IDataDrivenModel[] childModels = null;

        /// <summary>
        /// list of associated DataDrivenHookClass instances
        /// </summary>
        private ArrayList ddHookClasses = new ArrayList();

        /// <summary>
        /// Hashtable containing attribute lists associated with this model,
        /// keyed by the each attribute role name, e.g. ID, NAME, etc.
        /// </summary>
        protected Dictionary<string, List<string>> modelAttributeTable =
            new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);


        
        public DataDrivenModel(string id)
        {
            this.id = id;
        }

        private HashSet<MigrationKeyDetail> migrationKeys = new HashSet<MigrationKeyDetail>();

        /// <summary>
        /// Reference to the model facade
        /// </summary>
        public IDataDrivenModelFacade ModelFacade
        {
            get { return modelFacade; }
            set { modelFacade = value; }
        }

        /// <summary>
        /// Factory method to create an instance of a model.  It is up to the caller to
        /// store/modify/delete the instance.
        /// </summary>
        /// <returns>NULL if there is no Data Driven Instance</returns>
        public virtual IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            return null;
        }

        /// <summary>
        /// Factory method to create an instance of a model for displaying preview data in the model dependency tree.
        /// It is up to the caller to store/modify/delete the instance.
        /// </summary>
        public virtual IDataDrivenInfo MakePreviewInstance()
        {
            return MakeInstance(false);
        }

        /// <summary>
        /// model category, should not have a nullable setter. Null deliberately fails on getter
        /// </summary>
        public string Category
        {
            // Reads and writes go through the Attributes table rather than fields of their own.
            get { return Attributes[CATEGORY_ATTR]; }
            set 
            { 
                Attributes[CATEGORY_ATTR] = value; 
            }
        }
        public string Instance
        {
            get { return Attributes[INSTANCE_ATTR]; }
            set
            {
                Attributes[INSTANCE_ATTR] = value;
            }
        }

        public string[] Profile
        {
            get { return profile ; }
            set { profile  = value; }
        }

        public string BookletTitle
        {
            get { return Attributes[BOOKLET_TITLE_ATTR]; }
            set
            {
                Attributes[BOOKLET_TITLE_ATTR] = value;
            }
        }

        public string Alias
        {
            get { return Attributes[ALIAS_ATTR]; }
            set
            {
                Attributes[ALIAS_ATTR] = value;
            }
        }

        /// <summary>
        /// Used to indicate the model needs to be regenerated
        /// </summary>
        public bool Obsolete
        {
            get { return obsolete; }
            set { obsolete = value; }
        }

        /// <summary>
        /// Model wants checking for due diligence
        /// </summary>
        public bool AttractsDueDiligence
        {
            get { return attractsDueDiligence; }
            set { attractsDueDiligence = value; }
        }

        /// <summary>
        /// The attributes for this model, keyed by attribute name
        /// </summary>
        public AttributeProperties Attributes
        {
            get { return attributesTable; }
            set { attributesTable = value; }
        }


        /// <summary>
        /// The "role" of each of the model's attributes
        /// </summary>
        public AttributeRoles AttributeRoles
        {
            get { return attributeRoleTable; }
            set { attributeRoleTable = value; }
        }


        /// <summary>
        /// Add an attribute role for this model, e.g. "ID", "DESCRIPTION", etc. The idea is that
        /// enabled script programs will then know how to calculate some standard values for
        /// various types of DataDrivenModels
        /// </summary>
        /// <param name="rolename"></param>
        /// <param name="attributeName"></param>
        public void AddAttributeRole(string rolename, string attributeName)
        {
            //a single attribute can only play one role, so first check for duplicates
            //and fire an exception if we find one.

            if (attributeRoleTable.ContainsKey(rolename))
            {
                throw new CMSException("An attribute can only play one role. Role '"
                    + rolename + "' has multiple attributes");
            }

            attributeRoleTable[rolename] = attributeName;                                    
        }

        /// <summary>
        /// Common name, eg SBA Account
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
            set { modelName = value; }
        }


        /// <summary>
        /// Description of the model
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Common name, eg SBA Account
        /// </summary>
        public string SqlName
        {
            get { return sqlName; }
            set { sqlName = value; }
        }

        /// <summary>
        /// Name of the parent model if one exists.
        /// </summary>
        public string ParentName
        {
            get { return parentModelName; }
            set { parentModelName = value; }
        }

        /// <summary>
        /// instance parent model
        /// </summary>
        public IDataDrivenModel ParentModel
        {
            get { return parentModel; }
            set { parentModel = value; }
        }

        /// <summary>
        /// Names of thoe child model if any exist.
        /// </summary>
        public string[] ChildNames
        {
            get { return childModelNames; }
            set { childModelNames = value; }
        }

        /// <summary>
        /// Returns the child models associated with this Model.
        /// NOTE: will be generated lazily by the model management.
        /// </summary>
        public IDataDrivenModel[] ChildModels
        {
            get { return childModels; }
            set { childModels = value; }
        }
      

        /// <summary>
        /// Hook classes
        /// </summary>
        public ArrayList HookClasses
        {
            get { return ddHookClasses; }
            set { ddHookClasses = value; }
        }

        /// <summary>
        /// Return the ModelAttributeTable
        /// </summary>
        public Dictionary<string,List<string>> ModelAttributeTable
        {
            get { return modelAttributeTable; }
            set { modelAttributeTable = value; }
        }       

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        /// <summary>
        /// Returns an array of the AttributeModels associated with
        /// this Data Driven Model which is sorted by the index.
        /// </summary>
        public List<IDataDrivenAttributeModel> AttributeModels
        {
            get
            {
                // The sorted copy is rebuilt when an add or remove has cleared it, or when the
                // count changes.
                if (sortedAttributes == null || sortedAttributes.Count != attributeModels.Count)
                {
                    // Attributes are ordered by Index using DataDrivenAttributeModelComparer.
                    sortedAttributes = new List<IDataDrivenAttributeModel>(attributeModels.Values);
                    sortedAttributes.Sort(new DataDrivenAttributeModelComparer());
                }

                return sortedAttributes;
            }
        }

        /// <summary>
        /// Gets the DataDrivenAttributeModel associated with this model for
        /// the given attribute name
        /// </summary>
        /// <param name="attributeName">An attribute name</param>
        /// <returns>The AttributeModel for the given attribute name or null if it doesn't exist.</returns>
        public IDataDrivenAttributeModel GetAttributeModel(string attributeName)
        {
            return attributeModels[attributeName];
        }

        /// <summary>
        /// Sorted list of GroupPair objects. if true, then show group in layout
        /// </summary>
        public AttributeGroupPairs GroupPairs
        {
            get { return groups; }
            set { groups = value; }
        }



        /// <summary>
        /// Gets an array of the DataDrivenAttributesGroups associated
        /// with this model ordered by the index of the attribute group.
        /// </summary>
        public List<IDataDrivenAttributeGroup> Groups
        {
            get
            {
                List<IDataDrivenAttributeGroup> tmplist;

                // Built and sorted anew on each call, so changes to the returned list do not
                // affect the model.
                tmplist = new List<IDataDrivenAttributeGroup>(groups.Values);
                tmplist.Sort(new DataDrivenAttributeGroupComparer());

                return tmplist;
            }
        }
        

        /// <summary>
        /// Associates an attribute group en entirety.
        /// </summary>
        /// <param name="group">The attribute group to add to this model.</param>
        public void AddAttributeGroup(IDataDrivenAttributeGroup group)
        {
            // A group with the same name replaces the earlier one.
            groups[group.Name] = group;
        }

        /// <summary>
        /// Adds an AttributeModel for this IDataDrivenModel.
        /// </summary>
        /// <param name="attributeModel">The attribute model to add to this model.</param>
        /// <param name="addOrUpdate">Set to true if this is a call from a trusted source such
        /// as Admin creating custom attributes using API, which will avoid the duplicate attribute error that
        /// we are trying to catch for csv imports</param>
        public void AddAttributeModel(IDataDrivenAttributeModel attributeModel,bool addOrUpdate=false)
        {
            if (attributeModel == null)
            {
                throw new ArgumentException("Cannot add a null Attribute Model.");
            }
            // Duplicate names or SQL names are only logged, never rejected; the later attribute
            // replaces the earlier one under the same name.
            if (!addOrUpdate)
            {
                foreach (IDataDrivenAttributeModel adm in attributeModels.Values)
                {
                    if (string.Compare(adm.Name, attributeModel.Name, true) == 0)
                    {
                        CMSLogger.Logger.ErrorFormat("The attributes '{0}' and '{1}' are both using the same attribute name",
                           adm.Name, attributeModel.Name, attributeModel.SqlName);
                    }

                    if (!string.IsNullOrEmpty(attributeModel.SqlName))
                    {
                        if (!string.IsNullOrEmpty(adm.SqlName) && string.Compare(adm.SqlName, attributeModel.SqlName, true) == 0)
                        {
                            CMSLogger.Logger.ErrorFormat("The attributes '{0}' and '{1}' are both persisting to '{2}'",
                               adm.Name, attributeModel.Name, attributeModel.SqlName);
                        }
                    }
                }
            }


            // Overlayed attributes contribute no migration key.
            if (!String.IsNullOrEmpty(attributeModel.Attributes.GetString("migrationkey")) && !attributeModel.Overlayed)
            {
                MigrationKeys.Add(new MigrationKeyDetail(attributeModel.Attributes.GetString("migrationkey"),
                    attributeModel.UiControl.Attributes.ContainsKey("label.title") ? attributeModel.UiControl.GetAttribute("label.title") : null));
            }

            // Uses the current ModelName, so set the model name before adding attributes; e.g.
            // "Account" and "Balance" give "Account:Balance".
            attributeModel.Identifier = ModelName + ":" + attributeModel.Name;
            attributeModels[attributeModel.Name] = attributeModel;
            sortedAttributes = null;
        }

        public void RemoveAttributeModel(IDataDrivenAttributeModel attributeModel)
        {
            if (attributeModel == null)
            {
                throw new ArgumentException("Cannot remove a null Attribute Model.");
            }

            attributeModels.Remove(attributeModel.Name);
            sortedAttributes = null;
        }

        /// <summary>
        /// Adds a composite replacement to a data driven model.
        /// </summary>
        public void AddCompositeReplacement(DataDrivenCompositeReplacement compositeReplacement)
        {
            compositeReplacements.Add(compositeReplacement);                        
        }


        /// <summary>
        /// Gets an array of the composite replacements associated
        /// with this model.        
        /// </summary>
        public ArrayList CompositeReplacements
        {
            get { return compositeReplacements; }
            set { compositeReplacements = value; }
        }

        /// <summary>
        /// This is our "UUID" concept for objects within the model.        
        /// For future's sake, we have to treat this as transient.  This should be set to
        /// the class name of the model and will be updated per instance.
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Migration keys for the model
        /// </summary>
        public HashSet<MigrationKeyDetail> MigrationKeys
        {
            get { return migrationKeys; }
            set { migrationKeys = value; }
        }

        
        /// <summary>
        /// get display name
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return modelName;
        }
    }
}

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Lazily loaded domain configuration.
    /// </summary>
    public class DomainCache
    {
        static IDomain domain;
        /// <summary>
        /// Domain config for UI access
        /// </summary>
        public static IDomain Domain
        {
            get
            {
                if (domain == null)
                {
                    domain = CMS.Business.Configuration.ConfigurationMgmtSessionSingleton.Session.GetDomainConfig();
                }
                return domain;
            }
        }
    }
}
