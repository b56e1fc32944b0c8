/*
 * Defines keyed collections of attribute properties, roles, replacement tags, groups, attribute
 * values and attribute models. Each is backed by a concurrent dictionary whose keys compare
 * ordinally and case-insensitively, so "Name" and "NAME" reach the same entry. The copy
 * constructors first run the parameterless constructor to create that store, then add each source
 * entry through Add. AttributeProperties also reads entries as strings or booleans with fallbacks,
 * and it removes entries directly from the store.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class AttributeProperties : ANullableDictionary<string, string>
	{
		/// <summary>
		/// The backing store must exist before any Add, which is why every copy constructor chains
		/// to this one.
		/// </summary>
		public AttributeProperties()
		{
			values = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		}

		public AttributeProperties(Dictionary<string, string> dictionary)
			: this()
		{
			// Source keys that differ only by case map to the same slot in the case-insensitive
			// store, so they collide here.
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}

		public AttributeProperties(ANullableDictionary<string, string> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}

		public string GetString(string key)
		{
			// An absent key yields an empty string rather than null.
			return GetString(key, string.Empty);
		}

		public string GetString(string key, string defaultValue)
		{
			return !ContainsKey(key) ? defaultValue : this[key];
		}

		public bool GetBoolean(string key)
		{
			return GetBoolean(key, false);
		}

		public bool GetBoolean(string key, bool defaultValue)
		{
			// Only a stored value equal to "True", ignoring case, counts as true: "TRUE" gives
			// true, while "yes" or "1" gives false. The fallback is used only when the key is
			// absent.
			return !ContainsKey(key) ? defaultValue : string.Compare(this[key], bool.TrueString, true) == 0;
		}

		public bool Remove(string key)
		{
			string valueIgnore = string.Empty;
			// Works on the concurrent store directly and discards the removed value. It returns
			// false when the key was not present.
			return values.TryRemove(key, out valueIgnore);
		}
	}

	[Serializable]
	public class AttributeRoles : ANullableDictionary<string, string>
	{
		public AttributeRoles()
		{
			values = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		}

		public AttributeRoles(Dictionary<string, string> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}
	}

	[Serializable]
	public class AttributeReplacements : ANullableDictionary<string, IReplacementTag>
	{
		public AttributeReplacements()
		{
			values = new ConcurrentDictionary<string, IReplacementTag>(StringComparer.OrdinalIgnoreCase);
		}

		public AttributeReplacements(Dictionary<string, IReplacementTag> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}

		public AttributeReplacements(ANullableDictionary<string, IReplacementTag> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}
	}

	[Serializable]
	public class AttributeGroupPairs : ANullableDictionary<string, IDataDrivenAttributeGroup>
	{
		public AttributeGroupPairs()
		{
			values = new ConcurrentDictionary<string, IDataDrivenAttributeGroup>(StringComparer.OrdinalIgnoreCase);
		}

		public AttributeGroupPairs(Dictionary<string, IDataDrivenAttributeGroup> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}
	}

	[Serializable]
	public class AttributePairs : ANullableDictionary<string, IDataDrivenAttribute>
	{
		public AttributePairs()
		{
			values = new ConcurrentDictionary<string, IDataDrivenAttribute>(StringComparer.OrdinalIgnoreCase);
		}

		public AttributePairs(Dictionary<string, IDataDrivenAttribute> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}
	}

	[Serializable]
	public class AttributeModels : ANullableDictionary<string, IDataDrivenAttributeModel>
	{
		public AttributeModels()
		{
			values = new ConcurrentDictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);
		}

		public AttributeModels(Dictionary<string, IDataDrivenAttributeModel> dictionary)
			: this()
		{
			foreach (string key in dictionary.Keys)
			{
				Add(key, dictionary[key]);
			}
		}
	}
}
