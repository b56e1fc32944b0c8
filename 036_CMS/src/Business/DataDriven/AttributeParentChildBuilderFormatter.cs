using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

using CMS.Business.Case;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Class that performs value formatting using text string concatenation
	/// i.e.: "Title" " " "Initials" " " "Surname"
	/// </summary>
	[Serializable]
	public class AttributeParentChildBuilderFormatter : AttributeFormatter, IAttributeTextFormatter, IAttributeFormatter, IClassInitialiser
	{
		/// <summary>
		/// Last built value and when it was built; a repeat call within 15 seconds returns it
		/// when the same record is passed.
		/// </summary>
		long timestamp = -1;
		string cachedValue = string.Empty;
		object cachedInfo = null;
		private static string PARENT = "parent";
		private static string SEPERATOR = "seperator";
		private static string APPEND_NEW_LINE = "appendnewline";
		private List<IAttribute> attributeList;

		#region IAttributeTextFormatter Members

		public List<string> AttributeModelNames
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				List<string> l = new List<string>();
				foreach (IAttribute attr in attributeList)
				{
					l.Add(attr.Name);
				}
				return l;
			}
		}

		public bool AddAttributes(System.Collections.ArrayList attributes)
		{
			attributeList = new List<IAttribute>();
			foreach (IAttribute attr in attributes)
			{
				attributeList.Add(attr);
			}
			return true;
		}
		#endregion

		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			long now = DateTime.Now.Ticks;
			// cache this for a period to save time, this logic is only used for the roi record.
			if (timestamp != -1 && object.ReferenceEquals(cachedInfo, ddInfo) && new TimeSpan(now - timestamp).TotalSeconds < 15)
			{
				return cachedValue;
			}

			StringBuilder sb = new StringBuilder();
			try
			{
				IRelationshipMgmtSession session = (IRelationshipMgmtSession)SessionResolver.Resolve(typeof(IRelationshipMgmtSession), "RelationshipMgmtSession");
				IDataDrivenCaseMgmtSession ddSession = (IDataDrivenCaseMgmtSession)SessionResolver.Resolve(typeof(IDataDrivenCaseMgmtSession), "DataDrivenMgmtSession");

				if (session == null)
				{
					CMSLogger.Logger.Warn("AttributeParentChildBuilderFormatter: Failed to resolve the RelationshipMgmtSession");
					return string.Empty;
				}

				if (ddSession == null)
				{
					CMSLogger.Logger.Warn("AttributeParentChildBuilderFormatter: Failed to resolve the DataDrivenMgmtSession");
					return string.Empty;
				}

				// appendnewline must be present and parse as a boolean, or the whole build ends in
				// the catch with an empty result.
				bool newline = bool.Parse(Attributes[APPEND_NEW_LINE] as string);
				string seperator = Attributes[SEPERATOR] as string;
				bool first = true;
				string value = null;

				foreach (IAttribute attr in attributeList)
				{
					if (attr == null)
						continue;

					if (attr.Attributes.ContainsKey(PARENT))
					{
						string parentName = attr.Attributes[PARENT].ToString();
						IDataDrivenModel m = ddInfo.Model;
						IDataDrivenInfo cd = ddInfo;

						int parentId = -1;

						// Walks up the model chain until the named parent model is found; the id
						// is looked up level by level from the starting record's ID.
						while (m.ParentModel != null)
						{
							parentId = (m == ddInfo.Model) ? session.GetParentId(ddInfo.ID) : session.GetParentId(parentId);
							m = m.ParentModel;
							if (m.ModelName == parentName)
							{
								break;
							}
						}
						if (m != null && m.ModelName == parentName)
						{
							if (cd != null)
							{
								if (cd is CaseInfo)
								{
									// Only case records are swapped for the parent case; other
									// records read the attribute from themselves.
									cd = ddSession.GetCaseByCaseID(parentId) as IDataDrivenInfo;
								}
								IDataDrivenAttribute val = cd.AttributePairs[attr.Name];
								value = val.Value.ToString();
							}
						}
					}
					else
					{
						IDataDrivenAttribute ddAttribute = ddInfo[attr.Name];

						if (ddAttribute == null)
							continue;

						value = ddAttribute.Value.ToString();
					}

					if (!string.IsNullOrEmpty(seperator) && !first)
					{
						sb.Append(seperator);
					}

					if (newline && !first)
					{
						// Lines are split with a bare carriage return, added after the separator.
						sb.Append("\r");
					}

					sb.Append(value);

					first = false;
				}
			}
			catch (Exception e)
			{
				// On failure the partial text built so far is still cached and returned.
				CMSLogger.Logger.Error("Failed to format attribute.", e);
			}

			cachedValue = sb.ToString();
			cachedInfo = ddInfo;
			timestamp = DateTime.Now.Ticks;
			return sb.ToString();
		}

		/// <summary>
		/// formats the text builder attribute
		/// used for custom and additional attributes (type:9)
		/// allows concatenation of strings and other attribute values
		/// e.g. "Title" " " "Initials" " " "Surname"
		/// using para use different seperator
		/// only apply when the value is not null (e.g. not abbreviated then dont add)
		/// default seperator seperator
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="ddAttr"></param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
		{
			return Format(ddInfo, ddAttr);
		}
	}
}
