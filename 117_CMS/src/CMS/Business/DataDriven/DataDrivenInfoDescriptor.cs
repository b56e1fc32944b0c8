using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class DataDrivenInfoDescriptor : IDDInfoDescriptor
	{
		public DataDrivenInfoDescriptor(string ddModelId, int id, string name)
			: this(ddModelId, id, name, null)
		{
		}

		protected int id = -1;
		protected string ddModelId = string.Empty;
		/// <summary>
		/// Name starts as null, not empty.
		/// </summary>
		protected string name = null;

		protected Dictionary<string, object> summaryAttributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Create a data driven information portion containing access control
		/// </summary>
		/// <param name="ddModelId"></param>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="acl"></param>
		public DataDrivenInfoDescriptor(string ddModelId, int id, string name, AccessControlList acl)
		{
			this.id = id;
			this.ddModelId = ddModelId;
			this.name = name;
			AccessControlList = acl;
		}

		public DataDrivenInfoDescriptor(IDataDrivenInfo info, bool summaryAttributes = false)
			: this(info.ModelId, info.ID, info.Name, null)
		{
			if (!summaryAttributes)
			{
				return;
			}

			foreach (var attribute in info.Attributes)
			{
				// Only attributes flagged summarydisplay with a non-null value are copied, stored
				// as strings.
				if (attribute.Model.Attributes.GetBoolean("summarydisplay")
					&& attribute.Value != null)
				{
					this.summaryAttributes[attribute.Model.Name] = Convert.ToString(attribute.Value);
				}
			}
		}

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public string ModelId
		{
			get { return ddModelId; }
			set { ddModelId = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// This represents the access control list as well as associated rules for this datadriven info/object.
		/// </summary>
		public AccessControlList AccessControlList { get; private set; }

		/// <summary>
		/// Get or set the summary attributes that are specified in the data driven
		/// </summary>
		public Dictionary<string, object> SummaryAttributes
		{
			get { return summaryAttributes; }
			set
			{
				// Copies into the existing dictionary, so it stays case-insensitive, and null
				// simply clears it.
				if (ReferenceEquals(value, summaryAttributes))
				{
					return;
				}
				summaryAttributes.Clear();
				if (value == null)
				{
					return;
				}

				foreach (string key in value.Keys)
				{
					summaryAttributes[key] = value[key];
				}
			}
		}

		/// <summary>
		/// Equality compares only the id, so the same id under different models compares equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as IDDInfoDescriptor;
			if (other == null)
				return false;

			return other.ID == id;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", name, id);
		}
	}

	/// <summary>
	/// The list of attributes used in the one-to-many collections
	/// </summary>
	public static class OneToManyAttributeRoles
	{
		public static string ID = "ID";
		public static string FKID = "FKID";
	}
}
