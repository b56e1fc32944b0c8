/*
 * Holds one data-driven entity: a set of attributes built from a model, filled from a database
 * row, and kept consistent by re-running formatters when attribute values change. The constructor
 * creates one attribute per attribute model. It takes the calculated-attribute order and the
 * source-to-dependant map from CalculatedAttributeValidatorCache. Changes made between BeginUpdate
 * and EndUpdate are only recorded, and EndUpdate then formats the dependants of the recorded
 * attributes in one pass; changes made outside an update format dependants at once. The InfoReader
 * setter wraps a load in BeginDbUpdate and EndUpdate, so database-backed attributes are not
 * reformatted and end the load marked clean.
 */
namespace CMS.Business.DataDriven
{
	using CMS.Business.Plugin;
	using CMS.Business.Util;
	using CMS.Cache;
	using CMS.Config;
	using System;
	using System.Collections;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// Abstract class containing the basic behaviour of data driven entities
	/// </summary>
	[Serializable]
	public abstract class ADataDrivenInfo : InfoBase, IDataDrivenInfo
	{
		/// <summary>
		/// Not serialized; the Model property reloads it from DDMdlCache by ddModelId, which is
		/// serialized.
		/// </summary>
		[NonSerialized]
		protected IDataDrivenModel ddModel = null;
		protected string ddModelId = string.Empty;
		/// <summary>
		/// Keyed by attribute model name; the indexer and InfoReader rely on that key.
		/// </summary>
		protected AttributePairs attributes = new AttributePairs();
		/// <summary>
		/// Sorted copy of the attribute values, rebuilt by Attributes when null or when its count
		/// differs from attributes.
		/// </summary>
		[NonSerialized]
		protected List<IDataDrivenAttribute> sortedAttributes = null;
		/// <summary>
		/// Association tag to descriptors, created on the first SetAssocations call with
		/// case-insensitive tags.
		/// </summary>
		protected Dictionary<string, List<IDDInfoDescriptor>> associations = null;
		/// <summary>
		/// attributeByRole and attributeBySQL are built together by the indexer on its first miss.
		/// They map role or id values, and SQL names, to attribute names.
		/// </summary>
		protected ConcurrentDictionary<string, string> attributeByRole = null;
		protected ConcurrentDictionary<string, string> attributeBySQL = null;
		/// <summary>
		/// Maps a source attribute name to the names of attributes whose formatters read it.
		/// Outside preview this is the dictionary held by CalculatedAttributeValidatorCache, shared
		/// by every info of the same model, so its lists are copied before use rather than changed.
		/// </summary>
		protected ConcurrentDictionary<string, List<string>> dependencyAttributes = null;
		protected string _dependencyChain = string.Empty;
		/// <summary>
		/// Cleared after the first InfoReader load, so later loads do not run formatters.
		/// </summary>
		protected bool runFormattersOnInitialisation = true;
		protected bool shallow = false;

		public string DependencyChain
		{
			get { return _dependencyChain; }
			set { _dependencyChain = value; }
		}
		
		/// <summary>
		/// Instances already loaded in the current object graph, keyed by ID and passed to the SQL
		/// factories. It is not serialized, so InfoReader recreates it when null.
		/// </summary>
		[NonSerialized]
		protected ConcurrentDictionary<int, IInfo> existing = new ConcurrentDictionary<int, IInfo>();
		public ConcurrentDictionary<int, IInfo> Existing
		{
			get { return existing; }
			set { existing = value; }
		}

		public bool RunFormattersOnInitialisation
		{
			get { return runFormattersOnInitialisation; }
			set { runFormattersOnInitialisation = value; }
		}

		/// <summary>
		/// Lower-cased names of attributes with non-calculation formatters, followed by the
		/// calculated attributes, with no case-insensitive duplicates.
		/// </summary>
		protected List<string> formattedAttributes = null;
		public static string SEARCH_SEPARATOR = ";";

		public bool Shallow
		{
			get { return shallow; }
			// Turning shallow on looks up the shared factory if none is set. With no
			// IShallowOneToManySqlFactory plugin the flag falls back to false, so Shallow reads
			// false right after being set to true.
			set 
			{ 
				shallow = value;
				if(shallow && ShallowFactory == null) 
				{
					var plugins = new PluginManager<IShallowOneToManySqlFactory>().GetPlugins();
					if(plugins.Count == 0)
					{
						shallow = false;
					}
					else
					{
						ShallowFactory = plugins[0];
					}
				}
			}
		}

		/// <summary>
		/// Static, so one factory, the first plugin found, serves every instance.
		/// </summary>
		[NonSerialized]
		protected static IShallowOneToManySqlFactory ShallowFactory = null;

		public bool IsPreview { get; set; }

		public ADataDrivenInfo(IDataDrivenModel ddModel, bool setDefaults = true, bool isPreview=false)
			: base(InfoBase.INVALID_ID, string.Empty)
		{
			this.ddModel = ddModel;
			this.ddModelId = ddModel.ID;
			this.formattedAttributes = new List<string>();

			try
			{
				// Inside the update, default values are only recorded. EndUpdate(setDefaults) then
				// runs their formatters only when defaults were set.
				BeginUpdate();
				if (this.ddModel != null)
				{
					foreach (IDataDrivenAttributeModel attributeModel in this.ddModel.AttributeModels)
					{
						DataDrivenAttribute attribute = new DataDrivenAttribute(attributeModel, this);
						attribute.DataDrivenAttributeChanged += HandleDataDrivenAttributeChanged;
						if (setDefaults)
						{
							attribute.Value = EntityUtil.ToDefaultValue(attributeModel);
						}
						if (attribute.Model.AttributeFormatter != null )
						{
							// Calculation formatters are left out here and appended below in chain
							// order.
							if (!(attribute.Model.AttributeFormatter is IAttributeCalculationFormatter)) this.formattedAttributes.Add(attribute.Model.Name.ToLower());
						}
						
						this.attributes[attributeModel.Name] = attribute;
					}

					// Calculated names come in the order the cache gives. A name already present
					// in any case is not added again.
					var calcattributes = CalculatedAttributeValidatorCache.CalculatedAttributes(this);
					for (int i = 0; i < calcattributes.Count; i++)
					{
						string aname = calcattributes[i];
						if (!this.formattedAttributes.Contains(aname, StringComparer.CurrentCultureIgnoreCase))
						{
							this.formattedAttributes.Add(aname);
						}
					}

					this.dependencyAttributes = CalculatedAttributeValidatorCache.DependencyAttributes(this, isPreview);
					// Through the ID setter this also writes INVALID_ID into the attribute found
					// for "ID", when the model has attribute roles.
					this.ID = InfoBase.INVALID_ID;
				}
			}
			finally
			{
				EndUpdate(setDefaults);
				// Attached only after the attributes are filled. From then on, adding or removing
				// a pair clears the sorted cache.
				this.attributes.Added += OnAttributesChanged;
				this.attributes.Removed += OnAttributesChanged;
			}
		}

			
		public string SearchContent
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				List<IDataDrivenAttribute> attributes = EntityUtil.GetAttributesByProperty("searchable", this, "");
				foreach (IDataDrivenAttribute attribute in attributes)
				{
					// Valid dates are indexed twice, as the long date and as the default ToString
					// form, so either can be searched; a null value adds an empty entry.
					if (attribute.Value is DateTime)
					{
						DateTime dtval = (DateTime)attribute.Value;
						if (dtval != DateTimeUtil.MIN_VALUE && dtval != DateTimeUtil.INVALID_DATE)
						{
							sb.Append(dtval.ToLongDateString()).Append(SEARCH_SEPARATOR);
						}
					}
					sb.Append(Convert.ToString(attribute.Value)).Append(SEARCH_SEPARATOR);
				}
				return sb.ToString().ToLower();
			}
		}

		[NonSerialized]
		protected List<int> visited = null;

		/// <summary>
		/// Prepare info before Change Detection.
		/// </summary>
		public virtual void RegisterForChanges()
		{
			// to prevent circular loops
			if (this.visited == null)
			{
				this.visited = new List<int>();
			}

			// Recurses into child infos held directly or inside a OneToManyCollection. visited
			// lives on this instance, is keyed only by child ID and is never cleared, so each
			// child ID is registered once per instance, even across repeated calls.
			foreach (DataDrivenAttribute attr in this.Attributes)
			{				
				if(attr.Value is OneToManyCollection)
				{
					OneToManyCollection collection = attr.Value as OneToManyCollection;
					{
						foreach (IDataDrivenOneToManyInfo child in collection)
						{
							if(!this.visited.Contains(child.ID))
							{
								this.visited.Add(child.ID);
								child.RegisterForChanges();
							}
						}
					}
				}
				else if(attr.Value is IDataDrivenInfo)
				{
					IDataDrivenInfo child = attr.Value as IDataDrivenInfo;
					if(!this.visited.Contains(child.ID))
					{
						this.visited.Add(child.ID);
						child.RegisterForChanges();
					}
				}				

				// When the attribute reports it is already registered, the handler is removed
				// first so the += below leaves a single subscription.
				if(attr.IsRegisteredForChanges)
				{
					attr.DataDrivenAttributeChanged -= HandleDataDrivenAttributeChanged;
				}

				attr.DataDrivenAttributeChanged += HandleDataDrivenAttributeChanged;
			}
		}

		protected bool dirty = false;
		protected bool updating = false;
		protected bool dbUpdating = false;
		protected ConcurrentDictionary<string, DataDrivenAttribute> changedAttributes = null;

		/// <summary>
		/// Get all the objects with an association to this object
		/// </summary>
		/// <param name="associationTag"></param>
		/// <returns></returns>
		public List<IDDInfoDescriptor> GetAssocations(string associationTag)
		{
			if (string.IsNullOrEmpty(associationTag))
				{ throw new ArgumentException("associationTag is invalid"); }

			List<IDDInfoDescriptor> objects = new List<IDDInfoDescriptor>();

			// Returns the stored list itself, so a caller's changes to it show up in later calls.
			// An unknown tag gets a new empty list that is not stored.
			if(this.associations != null && this.associations.ContainsKey(associationTag))
			{
				return this.associations[associationTag];
			}
			return objects;
		}

		/// <summary>
		/// Set the objects that have an association to this object
		/// </summary>
		/// <param name="associationTag">The set that these objects belong to</param>
		/// <param name="associations">The objects</param>
		/// <returns></returns>
		public bool SetAssocations(string associationTag, List<IDDInfoDescriptor> associations )
		{
			if(string.IsNullOrEmpty(associationTag))
				{ throw new ArgumentException("associationTag is invalid");}
			if(associations == null)
				{throw new ArgumentException("associations is invalid");}

			// Tags are compared ignoring case, so "Parts" and "parts" share one entry; a second
			// call with the same tag replaces the list.
			if(this.associations == null)
			{
				this.associations = new Dictionary<string, List<IDDInfoDescriptor>>(StringComparer.OrdinalIgnoreCase);
			}

			this.associations[associationTag] = associations;
			return true;
		}

		/// <summary>
		/// Gets the underlying data driven model of this info object
		/// </summary>
		public IDataDrivenModel Model
		{
			get
			{
				// ddModel is null after deserialization. The model is then fetched from DDMdlCache
				// and kept for later calls.
				if(this.ddModel == null)
				{
					this.ddModel = DDMdlCache.Instance.GetModel(this.ddModelId);
				}
				return this.ddModel;
			}
		}

		/// <summary>
		/// Gets the attribute pairs
		/// </summary>
		public AttributePairs AttributePairs
		{
			get { return this.attributes; }
		}

		/// <summary>
		/// Gets the attributes for this info object sorted according to order in data driven model
		/// </summary>
		public List<IDataDrivenAttribute> Attributes
		{
			get 
			{
				// Rebuilt after OnAttributesChanged clears it or when its count no longer matches.
				// A new list is returned each time, so callers cannot reorder the cache.
				if(this.sortedAttributes == null || !(this.sortedAttributes.Count == this.attributes.Count))
				{
					this.sortedAttributes = new List<IDataDrivenAttribute>(this.attributes.Values);
					this.sortedAttributes.Sort(new DataDrivenAttributeComparer());
				}
				return new List<IDataDrivenAttribute>(this.sortedAttributes);
			}
		}

		protected static readonly string DATATYPE = "datatype";
		protected static readonly string ROLE = "role";
		protected static readonly string ID_ATTRIBUTE = "id";

		/// <summary>
		/// Gets the attribute with the specified key
		/// </summary>
		public virtual IDataDrivenAttribute this[string key]
		{
			get
			{
				if(string.IsNullOrEmpty(key)) { return null; }

				// Lookup order is attribute name first, then role or id value, then SQL name. A
				// null or empty key, or no match, returns null.
				if(this.attributes.ContainsKey(key))
				{
					return this.attributes[key];
				}
				else
				{
					// Only model attributes named "role" or "id" are read, and their values are
					// split on ';'. For example, role "name;title" maps both "name" and "title" to
					// that attribute. An empty role is logged but still mapped, and a role shared
					// by two attributes maps to the later one. The maps are not rebuilt
					// afterwards.
					if(this.attributeByRole == null || this.attributeBySQL == null)
					{
						this.attributeByRole = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						this.attributeBySQL = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						foreach (IDataDrivenAttribute attr in this.attributes.Values)
						{
							foreach (string attrName in attr.Model.Attributes.Keys)
							{
								if( string.Compare(attrName, ROLE, true) != 0 && string.Compare(attrName, ID_ATTRIBUTE, true) != 0)
								{ continue; }

								string[] roles = attr.Model.Attributes[attrName].ToString().Split(new char[] {';'});
								foreach (string role in roles)
								{
									if(string.IsNullOrWhiteSpace(role))
									{
										CMSLogger.Logger.DebugFormat("Empty string role for attribute {0} on model {1}", attr.Model.Name, this.ModelId);
									}
									if(this.attributeByRole.ContainsKey(role))
									{
										CMSLogger.Logger.DebugFormat("Duplicate role {0} for attribute {1} on model {2}", role, attr.Model.Name, this.ModelId);
									}
									this.attributeByRole[role] = attr.Model.Name;
								}
							}
							if(!string.IsNullOrEmpty(attr.Model.SqlName))
							{
								this.attributeBySQL[attr.Model.SqlName] = attr.Model.Name;
							}
						}
					}
					return this.attributeByRole.ContainsKey(key) ? this.attributes[this.attributeByRole[key]] : (this.attributeBySQL.ContainsKey(key) ? this.attributes[this.attributeBySQL[key]] : null);
				}
			}
		}

		/// <summary>
		/// Clears the sorted cache so the Attributes property rebuilds it after an add or remove.
		/// </summary>
		private void OnAttributesChanged(object sender, string key, IDataDrivenAttribute value)
		{
			this.sortedAttributes = null;
		}	

		public override int ID
		{
			get { return id; }
			// Mirrors the new ID into the attribute EntityUtil.GetAttribute finds for "ID", only
			// when the model has attribute roles. The getter reads the id field, not that
			// attribute.
			set
			{
				base.ID = value;
				if (this.Model != null && this.Model.AttributeRoles != null)
				{
					IDataDrivenAttribute attr = EntityUtil.GetAttribute("ID", this);
					if(attr != null)
					{
						attr.Value = value;
					}
				}			
			}
		}

		public override string Name
		{
			get { return name; }
			// Mirrors the name into the attribute found for "name", under the same roles condition
			// as ID.
			set
			{
				name = value;
				if(this.Model != null && this.Model.AttributeRoles != null)
				{
					IDataDrivenAttribute attr = EntityUtil.GetAttribute("name", this);
					if(attr != null)
					{
						attr.Value = value;
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether this object is still setting up its attributes. Triggers the start of validation during Change Detection.
		/// </summary>
		public bool Updating
		{
			get { return updating; }
			set { updating = value; }
		}

		public bool DBUpdating
		{
			get { return dbUpdating; }
			set { dbUpdating = value; }
		}

		/// <summary>
		/// A key value pair consisting of ID and associated SqlDataReader
		/// </summary>
		public virtual ConcurrentDictionary<string, object> InfoReader
		{
			// Row keys are "<model SqlName>.<attribute SqlName>", so the ID column of a model with
			// SqlName "Orders" is "Orders.ID".
			set
			{
				try
				{
					this.BeginDbUpdate();
					// A missing or non-int ID throws before any attribute is read; the finally
					// block still ends the update.
					this.ID = (int)value[this.Model.SqlName + ".ID"];
					
					if (this.existing == null) { this.existing = new ConcurrentDictionary<int, IInfo>(); }
					ConcurrentDictionary<int, IInfo> existing = this.Existing;
					// An ID already present is logged, with a dump of all entries, as a possible
					// loop, and is then overwritten by this instance.
					if (existing.ContainsKey(this.id))
					{
						StringBuilder sb = new StringBuilder();
						foreach (int key in existing.Keys)
						{
							sb.AppendFormat("[{0}:{1}:{2}:{3}]", key, existing[key].ID, existing[key].ModelId,existing[key].Name);
						}
						CMSLogger.Logger.Warn(string.Format("There is a potential circular loop with {0}:{1}:{2}:{3}", this.ModelId, this.id, existing.Count, sb));
					}
					existing[this.id] = this;

					foreach (IDataDrivenAttribute attr in this.attributes.Values)
					{
						// Attributes without a SQL class name are not stored in the database and
						// keep their current value.
						if(attr.Model.SqlClass == null || String.IsNullOrEmpty(attr.Model.SqlClass.ClassName))
						{
							continue; // Database is excluded
						}
						ISqlTypeFactory sqlTypeFactory = SqlTypeFactoryCache.Instance[attr.Model];

						if(sqlTypeFactory == null)
						{
							continue;
						}

						// An attribute counts as one-to-one when its factory is not one-to-many
						// and its SqlClass has no singleton entry, or one equal to "true" in any
						// case. Singleton "False", for example, makes it not one-to-one.
						bool oneToOne = !SqlTypeFactoryCache.Instance.IsOneToMany(attr.Model) &&
							(!attr.Model.SqlClass.Attributes.ContainsKey(SqlTypeFactoryCache.SINGLETON) ||
							String.Compare(Convert.ToString(attr.Model.SqlClass.Attributes[SqlTypeFactoryCache.SINGLETON]), Boolean.TrueString, true) == 0);

						if(!oneToOne)
						{
							// Other factories get a copy of the SqlClass attributes plus this info
							// and attribute as parent, so the model's own table is not changed.
							Hashtable attributes = new Hashtable(attr.Model.SqlClass.Attributes);
							attributes[OneToManyConstants.PARENT_INFO] = this;
							attributes[OneToManyConstants.PARENT_ATTRIBUTE] = attr;
							sqlTypeFactory.Initialise(attributes);
						}

						try
						{
							string attrName = string.Format("{0}.{1}", this.Model.SqlName, attr.Model.SqlName);
							if(!value.ContainsKey(attrName))
							{
								continue; // Sql command doesn't have this attribute
							}
							if(sqlTypeFactory is IOneToManySqlTypeFactory)
							{
								// With the cms.fast.onetoone setting and the one-to-one flag, the
								// column holds the child ID. The child is read from the same row,
								// and -1 gives an empty collection with that ID.
								if (CMSConfigurationSettings.GetConfigBoolean("cms.fast.onetoone", false) && attr.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false))
								{
									int id = (int)value[attrName];
									if (id != -1)
									{
										IDataDrivenOneToManyInfo info = DDMdlCache.Instance.MakeInstance(attr.Model.SqlClass.Attributes[OneToManyConstants.MODEL] as string, false) as IDataDrivenOneToManyInfo;
										info.InfoReader = value;
										attr.Value = new OneToManyCollection(id);
										(attr.Value as OneToManyCollection).Add(info);
									}
									else
									{
										attr.Value = new OneToManyCollection(id);
									}
								}
								else if (value[attrName] is int)
								{
									try
									{
										IDataDrivenModel oneToManyModel = DDMdlCache.Instance.GetModel(attr.Model.SqlClass.Attributes[OneToManyConstants.MODEL] as string);
										if(this.Shallow && ShallowFactory != null && ShallowFactory.IsSupported(oneToManyModel, attr.Model))
										{
											attr.Value = ShallowFactory.FromSqlObject(attr.Model, (int)value[attrName], sqlTypeFactory as IOneToManySqlTypeFactory,this.Existing);
										}
										else
										{
											attr.Value = (sqlTypeFactory as IOneToManySqlTypeFactory).FromSqlObject(oneToManyModel.ID, this.Existing, (int)value[attrName]);
										}
									}
									catch (InvalidCastException ice)
									{
										CMSLogger.Logger.Error(string.Format("Invalid DataType for {0}", attrName), ice);
									}
								}
							}
							else 
							{
								try
								{
									attr.Value = sqlTypeFactory.FromSqlObject(value[attrName], this.Existing);
								}
								catch (InvalidCastException ice)
								{
									CMSLogger.Logger.Error(string.Format("Invalid DataType for {0}", attrName), ice);
									// Factories that can give a default replace the bad value with
									// the model default.
									if(sqlTypeFactory is ISqlTypeFactoryEx)
									{
										attr.Value = (sqlTypeFactory as ISqlTypeFactoryEx).ToDefaultValue(attr.Model.DefaultValue);
									}
                                }
							}
						}
						catch (Exception e)
						{
							// Any other failure is logged and loading moves on to the next
							// attribute, so one bad column does not stop the row.
							CMSLogger.Logger.ErrorFormat("Problem while loading {0} for {1}: {2}", attr.Model.Name, this.ID, e.Message);
						}
					}
				}
				finally
				{
					// Formatters run only on the first load; later loads end the update without
					// running formatters.
					if (this.runFormattersOnInitialisation)
					{
						EndUpdate();
						this.runFormattersOnInitialisation = false;
					}
					else
					{
						EndUpdate(false);
					}
				}
			}
		}

		public virtual List<SqlCommand> InsertCommands
		{
			get { return EntityUtil.InsertCommands(this); }
		}

		public virtual List<SqlCommand> UpdateCommands
		{
			get{ return EntityUtil.UpdateCommands(this); }
		}

		public virtual List<SqlCommand> DeleteCommands
		{
			get { return EntityUtil.DeleteCommands(this); }
		}

		public virtual Dictionary<string, string> DisplayProperties
		{
			get
			{
				Dictionary<string, string> properties = new Dictionary<string, string>();
				// Only descriptor attributes marked SummaryDisplay are included; a repeated name
				// keeps the last value.
				foreach (IDataDrivenEntityDescriptorAttribute attr in EntityUtil.GetDescriptorAttributes(this))
				{
					if (attr.SummaryDisplay)
					{
						properties[attr.Name] = attr.Value;
					}
				}
				return properties;
			}
		}

		protected void HandleDataDrivenAttributeChanged(DataDrivenAttribute changedAttribute, object oldValue)
		{
			// During an update the change is only recorded, keyed by model name ignoring case, so
			// the last change to an attribute replaces earlier ones. Outside an update the
			// dependants are formatted first, and the hook is called after.
			if (this.updating)
			{
				this.dirty = true;
				if(this.changedAttributes != null)
				{
					this.changedAttributes[changedAttribute.Model.Name] = changedAttribute;

				}
			}
			else
			{
				this.RunFormatters(changedAttribute);
				this.OnDataDrivenAttributeChanged(changedAttribute, oldValue);
			}
		}

		/// <summary>
		/// Empty hook for subclasses. It runs only for changes made outside an update, after the
		/// dependants are formatted.
		/// </summary>
		protected virtual void OnDataDrivenAttributeChanged(DataDrivenAttribute changedAttribute, object oldValue)
		{
		}

		/// <summary>
		/// Marks a database load: formatters skip attributes with a SQL class, and EndUpdate marks
		/// all attributes clean.
		/// </summary>
		public void BeginDbUpdate()
		{
			this.dbUpdating = true;
			this.BeginUpdate();
		}

		/// <summary>
		/// Starts recording in a new map, so calling it again before EndUpdate drops changes
		/// recorded so far.
		/// </summary>
		public void BeginUpdate()
		{
			this.updating = true;
			this.changedAttributes = new ConcurrentDictionary<string, DataDrivenAttribute>(StringComparer.OrdinalIgnoreCase);
		}

		public void EndUpdate()
		{
			EndUpdate(true);
		}

		public void EndUpdate(bool runFormatters)
		{
			// Read before the try because the else branch clears dbUpdating, and the finally block
			// still needs to know whether this was a database load.
			var dbUpdating = this.dbUpdating;
			try
			{
				if (this.updating && this.dirty)
				{
					// The dirty and updating flags are cleared before the formatters run, so values they
					// set go straight through HandleDataDrivenAttributeChanged.
					this.updating = this.dirty = false;
					// dbUpdating is still set here, so formatting skips database-backed
					// attributes. With runFormatters false the recorded changes are dropped in
					// finally without formatting.
					if(runFormatters)
					{
						RunFormatters(this.changedAttributes);
					}
				}
				else
				{
					this.updating = this.dbUpdating = this.dirty = false;
				}
			}
			finally 
			{
				// Values just read from the database are not counted as edits.
				if(dbUpdating)
				{ 
					foreach (IDataDrivenAttribute attribute in this.Attributes)
					{
						attribute.IsDirty = false; // this attribute should be the same as that within the info
					}				
				}
				this.dbUpdating = false; 
				this.changedAttributes = null;
			}				
		}

		public void FormatAttribute(string attributeName)
		{
			// Unknown names are ignored, and only formatters that are IAttributeTextFormatter are
			// applied.
			if (!this.AttributePairs.ContainsKey(attributeName)) return;
			IDataDrivenAttribute attribute = this.AttributePairs[attributeName];
			if (attribute.Model.AttributeFormatter is IAttributeTextFormatter)
			{
				attribute.Value = attribute.Model.AttributeFormatter.Format(this, attribute);
			}
		}

		public void RunFormatters(ConcurrentDictionary<string, DataDrivenAttribute> changedAttributes)
		{
			// Dependants of all recorded attributes are gathered into one set, so an attribute
			// depending on several changed ones is formatted once. For example, changes to Price
			// and Qty that both list Total format Total a single time. The set gives no defined
			// order.
			List<string> attributes = new List<string>(changedAttributes.Keys);
			
			HashSet<string> formatterAttributes = new HashSet<string>();

			// build up dependant variables
			for (int i = 0; i < attributes.Count; i++)
			{
				DataDrivenAttribute attribute;
				if (changedAttributes.TryGetValue(attributes[i], out attribute) && attribute != null)
				{
					List<string> dependants = this.dependencyAttributes.ContainsKey(attribute.Model.Name) ? new List<string>(this.dependencyAttributes[attribute.Model.Name]) : new List<string>(); // reduces exceptions in the next line

					formatterAttributes.UnionWith(dependants);
				}
			}

			foreach (string attrName in formatterAttributes)
			{
				IDataDrivenAttribute attr = this[attrName];
				// During a database load, attributes backed by a SQL class keep the loaded value
				// instead of being reformatted.
				if (attr!=null && attr.Model.AttributeFormatter != null && !(this.dbUpdating && attr.Model.SqlClass != null && !string.IsNullOrEmpty(attr.Model.SqlClass.ClassName)))
				{
					attr.Value = attr.Model.AttributeFormatter.Format(this, attr);
				}
			}
		}

		public void RunFormatters(DataDrivenAttribute changedAttribute)
		{
			if(changedAttribute == null)
			{
				return;
			}

			List<string> dependants = this.dependencyAttributes.ContainsKey(changedAttribute.Model.Name) ? new List<string>(this.dependencyAttributes[changedAttribute.Model.Name]) : new List<string>(); // reduces exceptions in the next line
			
			// In preview, an empty dependency map means the dependants are found by scanning every
			// formatter; a formatter that is not an IAttributeTextFormatter is skipped.
			if (this.IsPreview && dependants.Count == 0)
			{
				foreach (IDataDrivenAttribute attribute in this.Attributes)
				{
					if (attribute.Model != null && attribute.Model.AttributeFormatter != null)
					{
						if (attribute.Model.AttributeFormatter is IAttributeTextFormatter && (attribute.Model.AttributeFormatter as IAttributeTextFormatter).AttributeModelNames.Contains(changedAttribute.Model.Name) && !dependants.Contains(attribute.Model.Name))
							 dependants.Add(attribute.Model.Name);
					}
				}
			}

			foreach (string attrName in dependants)
			{
				IDataDrivenAttribute attr = this[attrName];
				// only format something in memory and not when setting from the database
				if (attr != null && attr.Model.AttributeFormatter != null && 
						!(this.dbUpdating && attr.Model.SqlClass != null && !string.IsNullOrEmpty(attr.Model.SqlClass.ClassName)))
				{
					attr.Value = attr.Model.AttributeFormatter.Format(this, attr);
				}
			}			
		}

		protected object GetValue(string name)
		{
			// name is looked up in the model's AttributeRoles, and the result goes through the
			// indexer, so it may match an attribute name, role or SQL name. No match returns null.
			IDataDrivenAttribute attribute = this[this.Model.AttributeRoles[name]];
			if(attribute == null)
			{
				return null;
			}
			return attribute.Value;
		}

		protected void SetValue(string name, object value)
		{
			// No matching attribute leaves everything unchanged.
			IDataDrivenAttribute attribute = this[this.Model.AttributeRoles[name]];
			if (attribute == null) return;
			attribute.Value = value;
		}

		public virtual IDataDrivenAttribute GetAttributeForRole( string role)
		{
			// Unlike the indexer, this reads only the "role" entry, drops empty parts and returns
			// the first match in AttributePairs order. So for a shared role it can return a
			// different attribute than this[role].
			foreach (IDataDrivenAttribute attribute in this.attributes.Values)
			{
				if (attribute.Model.Attributes.ContainsKey("role"))
				{
					foreach (string attrRole in attribute.Model.Attributes["role"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					{
						if (string.Compare(attrRole, role, true) == 0)
						{
							return attribute;
						}
					}
				}
			}
			return null;
		}
	}

}
