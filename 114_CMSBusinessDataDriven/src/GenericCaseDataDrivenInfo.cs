/*
 * Case record whose fields come from a data-driven model. The constructor creates one attribute
 * per attribute model, and the InfoReader setter fills the fixed case columns and then converts
 * each SQL-backed attribute through a cached type factory. Attributes can be looked up by name, by
 * role or as a sorted list. The SQL command lists, associations, client and third-party members
 * return empty or null results and store nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data.SqlClient;

using log4net;

using CMS.Cache;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
    [Serializable()]
    public class GenericCaseDataDrivenInfo : CaseInfo, IDataDrivenCaseInfo
    {
        /// <summary>
        /// Model supplied at construction; its attribute models decide which attributes exist.
        /// </summary>
        IDataDrivenModel model = null;

        /// <summary>
        /// Attributes keyed by attribute model name, created in the constructor and given their
        /// values later by InfoReader.
        /// </summary>
        AttributePairs attributes = null;

        private string _dependencyChain = string.Empty;

        #region Construction / Destruction

        public GenericCaseDataDrivenInfo(IGenericCaseDataDrivenModel ddModel, bool setDefaults = true)
        {
            this.model = ddModel;

            // The case starts with the invalid id until InfoReader copies the stored ID in.
            base.ID = CaseInfo.INVALID_CASE_ID;
            this.attributes = new AttributePairs();
            // If two attribute models share a name, only the last DataDrivenAttribute stays under
            // that key.
            foreach (IDataDrivenAttributeModel ddam in ddModel.AttributeModels)
                this.attributes[ddam.Name] = new DataDrivenAttribute(ddam, this);
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get
            {
                // Fixed identifier, the same for every instance no matter which model built it.
                return "oe.genericcasedd";
            }
        }
        public string DependencyChain
        {
            get
            {
                return _dependencyChain;
            }
            set
            {
                _dependencyChain = value;
            }
        }

        public IDataDrivenModel Model
        {
            get { return this.model; }
        }

        public AttributePairs AttributePairs
        {
            get { return this.attributes; }
        }

        public List<IDataDrivenAttribute> Attributes
        {
            get
            {
                // A new list is built and sorted on every read, so adding to it or removing from
                // it does not change the stored attributes.
                List<IDataDrivenAttribute> attribs = new List<IDataDrivenAttribute>(attributes.Values);
                attribs.Sort(new DataDrivenAttributeComparer());
                return attribs;
            }
        }

        public IDataDrivenAttribute this[string key]
        {
            get { return this.attributes[key]; }
        }

        #endregion


        #region IInfo

        /// <summary>
        /// Each read returns a new empty list, so no insert SQL comes from this info; the update
        /// and delete lists below behave the same way.
        /// </summary>
        public List<SqlCommand> InsertCommands
        {
            get
            {
                List<SqlCommand> result = new List<SqlCommand>();

                return result;
            }
        }
        public List<SqlCommand> UpdateCommands
        {
            get
            {
                List<SqlCommand> result = new List<SqlCommand>();

                return result;
            }
        }

        public List<SqlCommand> DeleteCommands
        {
            get
            {
                List<SqlCommand> result = new List<SqlCommand>();

                return result;
            }
        }


        #endregion

        #region IDataDrivenModelInfo

        /// <summary>
        /// Always reads as null, and any assigned value is discarded.
        /// </summary>
        public IDataDrivenInfo Client
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #endregion

        #region IDataDrivenLeadInfo

        /// <summary>
        /// The role entry may hold several roles separated by semicolons, compared without regard
        /// to case. For example, "id;Primary" matches a request for "ID". The first matching
        /// attribute in dictionary order is returned, and null if none matches.
        /// </summary>
        public virtual IDataDrivenAttribute GetAttributeForRole(string role)
        {
            foreach (IDataDrivenAttribute attrib in this.attributes.Values)
            {
                if (attrib.Model.Attributes.ContainsKey("role"))
                {
                    string[] roleArray = attrib.Model.Attributes["role"].Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);
                    foreach (var ddRole in roleArray)
                    {
                        if (String.Compare(ddRole, role, true) == 0)
                            return attrib;
                    }
                }
            }
            return null;
        }
        #endregion

        #region IDataDrivenModelInfo

        /// <summary>
        /// Returns a new empty list for any tag; SetAssocations reports success without storing
        /// anything.
        /// </summary>
        public List<IDDInfoDescriptor> GetAssocations(string associationTag)
        {
            return new List<IDDInfoDescriptor>();
        }
        public bool SetAssocations(string associationTag, List<IDDInfoDescriptor> associations)
        {
            return true;
        }
        public void RegisterForChanges()
        {
        }

        public virtual ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                // Direct indexing and casts make every fixed column required. A missing key throws
                // KeyNotFoundException and a value of another type, such as DBNull, throws
                // InvalidCastException, both outside the per-attribute catch below.
                this.ID = (int)value["ID"];
                base.Name = (string)value["name"];
                this.Reference = (string)value["reference"];
                this.CaseDate = DateTimeUtil.AsUtcDt((DateTime)value["casedate"]);
                base.ClientId = (int)value["clientid"];
                this.Closed = (bool)value["closed"];
                this.Storage = (string)value["storage"];

                // The same dictionary is passed to every factory call made during this load.
                ConcurrentDictionary<int, IInfo> containerObjects = new ConcurrentDictionary<int, IInfo>();

                foreach (IDataDrivenAttribute attrib in this.attributes.Values)
                {
                    // Only attributes whose SQL class names a class are converted; the rest keep
                    // the value they were constructed with.
                    if (attrib.Model.SqlClass != null && attrib.Model.SqlClass != null && !String.IsNullOrEmpty(attrib.Model.SqlClass.ClassName))
                    {
                        ISqlTypeFactory typeFactory = SqlTypeFactoryCache.Instance[attrib.Model];
                        if (typeFactory != null)
                        {
                            // Copying the SQL class attributes keeps the parent entries out of the
                            // model's own table.
                            Hashtable attribs = new Hashtable(attrib.Model.SqlClass.Attributes);
                            attribs[OneToManyConstants.PARENT_INFO] = this;
                            attribs[OneToManyConstants.PARENT_ATTRIBUTE] = attrib;

                            typeFactory.Initialise(attribs);
                            DateTime start = DateTime.Now;
                            try
                            {
                                // One-to-many factories get the model name from the SQL class
                                // attributes and the column value as an int key, so a column
                                // holding 42 is loaded as key 42. Other factories convert the raw
                                // column value.
                                if (typeFactory is IOneToManySqlTypeFactory)
                                {
                                    var model = Convert.ToString(attrib.Model.SqlClass.Attributes[OneToManyConstants.MODEL]);
                                    attrib.Value = (typeFactory as IOneToManySqlTypeFactory).FromSqlObject(model, 
                                        containerObjects, (int)value[attrib.Model.SqlName]);
                                }
                                else
                                {
                                    attrib.Value = typeFactory.FromSqlObject(value[attrib.Model.SqlName], containerObjects);
                                }
                            }
                            catch (InvalidCastException ex)
                            {
                                // A cast failure is logged and the attribute keeps its previous
                                // value, and the loop moves on to the next attribute.
                                CMSLogger.Logger.Error(String.Format("Invalid DataType for {0}", attrib.Model.SqlName), ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The third-party members do nothing: adders ignore their argument, lookups return null,
        /// and the collection properties return new empty objects on each read.
        /// </summary>
        public void AddThirdParty(IDataDrivenThirdParty thirdParty)
        {
        }

        public void AddThirdPartyType(IDataDrivenThirdPartyModel thirdPartyModel)
        {
        }

        public IDataDrivenThirdParty MakeThirdParty(string id)
        {
            return null;
        }

        public IDataDrivenThirdPartyCollection ThirdParties(string name)
        {
            return null;
        }

        public ArrayList ThirdPartyKeys
        {
            get
            {
                return new ArrayList();
            }
        }

        public Hashtable ThirdPartyPairs
        {
            get
            {
                return new Hashtable();
            }
        }

        public ArrayList ThirdPartyValues
        {
            get
            {
                return new ArrayList();
            }
        }

        #endregion
    }
}
