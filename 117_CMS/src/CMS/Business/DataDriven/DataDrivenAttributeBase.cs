using System;

using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Cache;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// One attribute value bound to its model, with a dirty flag raised on every assignment.
	/// </summary>
	[Serializable]
	public class DataDrivenAttributeBase : IDataDrivenAttribute
	{
		/// <summary>
		/// Get the attribute model
		/// </summary>
		public IDataDrivenAttributeModel Model
		{
			get { return attributeModel; }
		}

		/// <summary>
		/// Get or Set the value
		/// </summary>
		public object Value
		{
			get { return value; }
			set
			{
				this.value = value;
				// Any assignment marks the attribute dirty, even when the value is unchanged.
				IsDirty = true;
			}
		}

		/// <summary>
		/// Get or Set whether it's modified
		/// </summary>
		public bool IsDirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		/// <summary>
		/// The model is not serialized, so after deserialization Model is null until it is set
		/// again.
		/// </summary>
		[NonSerialized]
		protected IDataDrivenAttributeModel attributeModel = null;

		/// <summary>
		/// Starts as a plain object rather than null, so a value never assigned is not null.
		/// </summary>
		protected object value = new object();
		protected bool dirty = false;

		public DataDrivenAttributeBase(IDataDrivenAttributeModel attributeModel, bool setDefault = false)
		{
			this.attributeModel = attributeModel;

			// The model must be non-null here; a default is applied only when the model has a SQL
			// class and its factory supports defaults.
			if (setDefault && this.attributeModel.SqlClass != null)
			{
				ISqlTypeFactoryEx sqlTypeFactory = SqlTypeFactoryCache.Instance[this.attributeModel] as ISqlTypeFactoryEx;
				if (sqlTypeFactory != null)
				{
					// Goes through the Value setter, so a newly defaulted attribute starts out
					// dirty.
					Value = sqlTypeFactory.ToDefaultValue(this.attributeModel.DefaultValue);
				}
			}
		}
	}

	/// <summary>
	/// Represents an entity being involved in a DD object. This is used for masking
	/// sensitive information in a context-sensitive manner.
	/// </summary>
	[Serializable]
	public class EntityInvolvement
	{
		/// <summary>
		/// (model, id) pair of the entity referenced
		/// </summary>
		public string ModelName
		{
			get { return modelName; }
			set { modelName = value; }
		}

		public string DisplayName
		{
			// Masking applies only to the getter; the real name stays stored and ToString still
			// returns it.
			get {
                if (RequiresMasking)
                {
                    return "[Restricted]";
                }
                return displayName;
            }
			set { displayName = value; }
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public int EntityId
		{
			get { return entityId; }
			set { entityId = value; }
		}

		/// <summary>
		/// This is the datadriven attributemodel name. See attributemodel type, e.g. person
		/// </summary>
		public string ContextType
		{
			get { return contextType; }
			set { contextType = value; }
		}

		/// <summary>
		/// This is the contexttype this entity came from, e.g. person1 where person1 was dynamically derived
		/// from elsewhere
		/// </summary>
		public string SourceContextType
		{
			// Falls back to ContextType when no source context was set.
			get { return string.IsNullOrEmpty(sourceContextType) ? contextType : sourceContextType; }
			set { sourceContextType = value; }
		}

		/// <summary>
		/// This is the decorated of the DD within which this entity involvement has been derived. E.g. A/12
		/// </summary>
		public string Decorator
		{
			get { return this.decorator; }
			set { this.decorator = value; }
		}

		public bool RequiresMasking { get; set; }

		private int entityId = InfoBase.INVALID_ID;
		private string modelName = string.Empty;
		private string displayName = string.Empty;
		private int id = InfoBase.INVALID_ID;
		private string contextType = string.Empty;
		private string sourceContextType = string.Empty;
		private string decorator = string.Empty;

		public EntityInvolvement()
		{
		}
		/// <summary>
		/// Returns the unmasked name, unlike DisplayName.
		/// </summary>
		public override string ToString()
		{
			return displayName;
		}
	}
}
