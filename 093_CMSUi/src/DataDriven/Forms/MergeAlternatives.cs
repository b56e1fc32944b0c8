/*
 * Gathers, for a primary record and the redundant records to be merged into it, the differing
 * values each attribute could take instead. Values are compared through a temporary
 * DataDrivenAttribute's IsDirty flag rather than by direct equality. One-to-many values keep only
 * rows not already in the primary's collection. For non-ENTITY models it also lists which
 * attribute names to offer, leaving out attributes whose UI control refers to the ENTITY model.
 */
using System.Collections.Generic;

using CMS.Business.DataDriven;

using CMS.Business.Util;

namespace CMS.Ui.DataDriven.Forms
{
	public class MergeAlternatives
	{
		private IDataDrivenInfo primaryInfo = null;

		private List<IDataDrivenInfo> redundantInfos = null;

		/// <summary>
		/// Maps each attribute name to a list of distinct alternative values; attributes with no
		/// alternatives have no entry.
		/// </summary>
		private Dictionary<string, List<object>> values = new Dictionary<string, List<object>>();

		/// <summary>
		/// Stays empty when the primary is an ENTITY record.
		/// </summary>
		private List<string> attributeSubset = new List<string>();

		public IDataDrivenInfo Primary
		{
			get { return primaryInfo; }
			set { primaryInfo = value; }
		}

		public List<IDataDrivenInfo> Redundants
		{
			get { return redundantInfos; }
			set { redundantInfos = value; }
		}

		public Dictionary<string, List<object>> Values
		{
			get { return values; }
			set { values = value; }
		}

		public List<string> AttributeSubset
		{
			get { return attributeSubset; }
			set { attributeSubset = value; }
		}

		public MergeAlternatives()
		{
		}

		/// <summary>
		/// Values are computed right away, so Primary and redundantInfos must not be null.
		/// </summary>
		public MergeAlternatives(IDataDrivenInfo primaryInfo, List<IDataDrivenInfo> redundantInfos)
		{
			this.primaryInfo = primaryInfo;
			this.redundantInfos = redundantInfos;
			this.values = this.Alternatives(this.primaryInfo, this.redundantInfos);
			if (string.Compare(this.primaryInfo.ModelId, KnownDataDrivenEntities.ENTITY, true) != 0)
			{
				this.attributeSubset = new List<string>();
				foreach (IDataDrivenAttribute current in primaryInfo.Attributes)
				{
					if (current.Model.UiControl != null && current.Model.UiControl.Attributes.ContainsKey("model") && string.Compare(current.Model.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) == 0)
					{
						continue;
					}
					this.attributeSubset.Add(current.Model.Name);
				}
			}
		}

		/// <summary>
		/// Returns attribute name to alternative values. For example, if the primary Phone is "111"
		/// and the redundants hold "222", "111" and "222", the result is Phone mapped to ["222"].
		/// </summary>
		public Dictionary<string, List<object>> Alternatives(IDataDrivenInfo primaryInfo, List<IDataDrivenInfo> redundants)
		{
			Dictionary<string, List<object>> dictionary = new Dictionary<string, List<object>>();
			foreach (IDataDrivenInfo current in redundants)
			{
				foreach (IDataDrivenAttribute redundantAttribute in current.Attributes)
				{
					if (!dictionary.ContainsKey(redundantAttribute.Model.Name))
					{
						dictionary[redundantAttribute.Model.Name] = new List<object>();
					}
					bool skipValue = false;
					IDataDrivenAttribute attribute = EntityUtil.GetAttribute(redundantAttribute.Model.Name, primaryInfo);
					object value = redundantAttribute.Value;
					if (!(value is OneToManyCollection))
					{
						// Assigns the primary value, clears IsDirty, then assigns the redundant
						// value. IsDirty stays false when the attribute treats the two as equal,
						// so that value is dropped.
						DataDrivenAttribute dataDrivenAttribute = new DataDrivenAttribute(primaryInfo.ModelId, redundantAttribute.Model);
						dataDrivenAttribute.Value = attribute.Value;
						dataDrivenAttribute.IsDirty = false;
						dataDrivenAttribute.Value = value;
						if (!dataDrivenAttribute.IsDirty)
						{
							continue;
						}
						// The same test against each value already collected stops duplicates from
						// entering the list.
						foreach (object obj in dictionary[redundantAttribute.Model.Name])
						{
							dataDrivenAttribute.Value = value;
							dataDrivenAttribute.IsDirty = false;
							dataDrivenAttribute.Value = obj;
							if (!dataDrivenAttribute.IsDirty)
							{
								skipValue = true;
								break;
							}
						}
					}
					else
					{
						// Keeps only rows that do not match a row in the primary's collection. If
						// none are left, the attribute gets nothing from this record.
						skipValue = ((value as OneToManyCollection).Count == 0);
						OneToManyCollection oneToManyCollection = new OneToManyCollection(InfoBase.INVALID_ID);
						foreach (IDataDrivenOneToManyInfo info in (value as OneToManyCollection))
						{
							if (!this.IsInCollection(info, attribute.Value as OneToManyCollection))
							{
								oneToManyCollection.Add(info);
							}
						}
						if (oneToManyCollection.Count == 0)
						{
							continue;
						}
						value = oneToManyCollection;
					}
					if (!skipValue)
					{
						dictionary[redundantAttribute.Model.Name].Add(value);
					}
				}
			}
			// Keys found on redundants but with no surviving alternative are removed before
			// returning.
			List<string> list = new List<string>();
			foreach (string attributeName in dictionary.Keys)
			{
				if (dictionary[attributeName].Count == 0)
				{
					list.Add(attributeName);
				}
			}
			foreach (string attributeName in list)
			{
				dictionary.Remove(attributeName);
			}
			return dictionary;
		}

		/// <summary>
		/// Returns true as soon as any row in the collection matches info, and false for an empty
		/// collection.
		/// </summary>
		private bool IsInCollection(IDataDrivenInfo info, OneToManyCollection collection)
		{
			foreach (IDataDrivenInfo iDataDrivenInfo in collection)
			{
				bool rowsMatch = true;
				foreach (IDataDrivenAttribute current in iDataDrivenInfo.Attributes)
				{
					IDataDrivenAttribute attribute = EntityUtil.GetAttribute(current.Model.Name, info);
					// Only attributes that are present in info, have a value in the row, have a UI
					// control with a class name and belong to an attribute group are compared. A
					// row with none of these counts as a match.
					if (attribute == null || current.Value == null || current.Model.UiControl == null || string.IsNullOrEmpty(current.Model.UiControl.ClassName) || string.IsNullOrEmpty(current.Model.AttributeGroup))
					{
						continue;
					}
					if (!object.Equals(attribute.Value, current.Value))
					{
						rowsMatch = false;
						break;
					}
				}
				if (rowsMatch)
				{
					return true;
				}
			}
			return false;
		}
	}
}
