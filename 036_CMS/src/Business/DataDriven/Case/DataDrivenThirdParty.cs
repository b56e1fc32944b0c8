/*
 * Holds third-party data at three levels. DataDrivenThirdPartyModel describes a kind of third
 * party: its name, alias, replacement, UI control, SQL class and attributes. DataDrivenThirdParty
 * pairs one such model with an untyped value and exposes person details only when that value is a
 * PersonInfo. DataDrivenThirdPartyCollection gathers these values under a fixed name alongside a
 * contact collection. It merges both into a single replacement table keyed by name.
 */
using System;
using System.Collections;

using CMS.Business.Person;

namespace CMS.Business.DataDriven.Case
{
	/// <summary>
	/// Model container for a single ThirdParty.
	/// </summary>
	[Serializable]
	public class DataDrivenThirdPartyModel : IDataDrivenThirdPartyModel
	{
		/// <summary>
		/// Starts at -1 until a caller assigns a position.
		/// </summary>
		private int index = -1;
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
		private string name = String.Empty;
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		private string description = String.Empty;
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}
		private string replacement = String.Empty;
		public string Replacement
		{
			get
			{
				return this.replacement;
			}
			set
			{
				this.replacement = value;
			}
		}
		private string alias = String.Empty;
		public string Alias
		{
			get
			{
				return this.alias;
			}
			set
			{
				this.alias = value;
			}
		}
		private string uiControl = String.Empty;
		public string UiControl
		{
			get
			{
				return this.uiControl;
			}
			set
			{
				this.uiControl = value;
			}
		}
		/// <summary>
		/// SqlClass and Attributes start as new empty objects, so they are never null unless a
		/// caller assigns null.
		/// </summary>
		private IIDString sqlClass = new IDString();
		public IIDString SqlClass
		{
			get
			{
				return this.sqlClass;
			}
			set
			{
				this.sqlClass = value;
			}
		}
		private AttributeProperties attributes = new AttributeProperties();
		public AttributeProperties Attributes
		{
			get
			{
				return this.attributes;
			}
			set
			{
				this.attributes = value;
			}
		}
		private string relation = String.Empty;
		public string Relation
		{
			get
			{
				return this.relation;
			}
			set
			{
				this.relation = value;
			}
		}
	}

	/// <summary>
	/// Value container for a single third party linked to a specific entity.
	/// </summary>
	[Serializable]
	public class DataDrivenThirdParty : IDataDrivenThirdParty
	{
		/// <summary>
		/// Set only by the constructor, since Model has no setter.
		/// </summary>
		private IDataDrivenThirdPartyModel thirdPartyModel = null;
		public IDataDrivenThirdPartyModel Model
		{
			get
			{
				return this.thirdPartyModel;
			}
		}
		/// <summary>
		/// Can hold any object, but the ID, Reference, ThirdPartyName, ShortAddress and Phone
		/// getters read it only when it is a PersonInfo.
		/// </summary>
		private object value = null;

		public int ID
		{
			get
			{
				// For null or for any non-PersonInfo value, ID gives -1 and the string getters
				// give an empty string, so -1 here means no person is linked.
				if(this.value == null || !(this.value is PersonInfo))
					return -1;

				return (this.value as PersonInfo).ID;
			}
		}
		
		public string Reference
		{
			get
			{
				if(this.value == null || !(this.value is PersonInfo))
					return string.Empty;

				return (this.value as PersonInfo).Reference;
			}
		}

		public string ThirdPartyName
		{
			get
			{
				if(this.value == null || !(this.value is PersonInfo))
					return string.Empty;

				return (this.value as PersonInfo).Name;
			}
		}
		
		public string ShortAddress
		{
			get
			{
				if(this.value == null || !(this.value is PersonInfo))
					return string.Empty;

				return (this.value as PersonInfo).ShortAddress;
			}
		}

		public string Phone
		{
			get
			{
				if(this.value == null || !(this.value is PersonInfo))
					return string.Empty;

				return (this.value as PersonInfo).Phone;
			}
		}

		public object Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		private string sqlName = string.Empty;
		public string SqlName
		{
			get
			{
				return this.sqlName;
			}
			set
			{
				this.sqlName = value;
			}
		}

		private string sqlSize = string.Empty;
		public string SqlSize
		{
			get
			{
				return this.sqlSize;
			}
			set
			{
				this.sqlSize = value;
			}
		}

		public DataDrivenThirdParty(IDataDrivenThirdPartyModel thirdPartyModel)
		{
			this.thirdPartyModel = thirdPartyModel;
		}
	}

	/// <summary>
	/// Collection container for the values of a collection of third parties linked to a specific entity.
	/// </summary>
	[Serializable]
	public class DataDrivenThirdPartyCollection : IDataDrivenThirdPartyCollection
	{
		private string name = string.Empty;
		public string Name
		{
			get
			{
				return this.name;
			}
		}

		private ArrayList collection = new ArrayList();
		/// <summary>
		/// The setter swaps the whole list. Add, Count, CopyTo and enumeration then work on the new
		/// list, and Replacements reads it too.
		/// </summary>
		public ArrayList ThirdParties
		{
			get
			{
				return this.collection;
			}
			set
			{
				this.collection = value;
			}
		}
		
		/// <summary>
		/// The field initializer runs before the constructor body, so the constructor can set Alias
		/// and Replacement on this instance.
		/// </summary>
		private IContactCollection contacts = new ContactCollection();
		public IContactCollection Contacts
		{
			get
			{
				return this.contacts;
			}
			set
			{
				this.contacts = value;
			}
		}

		/// <summary>
		/// Example: with Name "Owners" and two third parties, the table gets "Owners" mapped to a
		/// list of their two Value objects. Then each contact key is copied in, so a contact key
		/// equal to Name replaces that list. The loop casts every item to DataDrivenThirdParty, so
		/// the list must hold only that class.
		/// </summary>
		public Hashtable Replacements
		{
			get
			{
				Hashtable replacements = new Hashtable();
				ArrayList userValues = new ArrayList();
				
				foreach(DataDrivenThirdParty thirdParty in this.collection)
				{
					userValues.Add(thirdParty.Value);
				}

				replacements[this.Name] = userValues;
				
				Hashtable contactReplacements = this.contacts.Replacements;

				foreach(string key in contactReplacements.Keys)
				{
					replacements[key] = contactReplacements[key];
				}
				
				return replacements;
			}
		}

		/// <summary>
		/// Name is fixed here because it has no setter. Alias and replacement are stored on the
		/// contact collection, not on this object.
		/// </summary>
		public DataDrivenThirdPartyCollection(string name, string alias, string replacement)
		{
			this.name = name;
			this.contacts.Alias = alias;
			this.contacts.Replacement = replacement;
		}
		
		public void Add(IDataDrivenThirdParty thirdParty)
		{
			this.collection.Add(thirdParty);
		}

		/// <summary>
		/// CopyTo, Count, IsSynchronized, SyncRoot and GetEnumerator all pass straight through to
		/// the underlying ArrayList.
		/// </summary>
		public void CopyTo(Array array, Int32 index)
		{
			this.collection.CopyTo(array, index);
		}
		
		public Int32 Count
		{
			get
			{
				return this.collection.Count;
			}
		}
		
		public Boolean IsSynchronized
		{
			get
			{
				return this.collection.IsSynchronized;
			}
		}
		
		public Object SyncRoot
		{
			get
			{
				return this.collection.SyncRoot;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.collection.GetEnumerator();
		}
	}
}
