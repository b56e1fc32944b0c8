using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Builds "Surname, Firstname" for people and just the company name for organisations, picked
	/// by the attribute with the etype role.
	/// </summary>
	[Serializable]
	public class DeprecatedEntityNameFormatter : AttributeFormatter, IAttributeTextFormatter, IAttributeFormatter, IClassInitialiser
	{
		protected List<IAttribute> attributeList = null;

		// Methods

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

		/// <summary>
		/// Formats the entity name.
		/// </summary>
		/// <param name="ddInfo">The dd info.</param>
		/// <param name="ddAttr"></param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			StringBuilder name = new StringBuilder();
			// The model must map the etype, company, firstname and surname roles; a missing role
			// fails in the lookup.
			IDataDrivenAttribute etypeAttr = ddInfo[ddInfo.Model.AttributeRoles["etype"]];

			// no entity type set
			if (etypeAttr.Value == null || string.IsNullOrEmpty(etypeAttr.Value.ToString()))
			{
				return string.Empty;
			}

			// if this is an org, evaluate the org name only
			if (string.Compare("Organisation", etypeAttr.Value.ToString(), true) == 0)
			{
				return ddInfo[ddInfo.Model.AttributeRoles["company"]].Value as string;
			}
			else
			{
				// append first and surname
				string firstName = ddInfo[ddInfo.Model.AttributeRoles["firstname"]].Value as string;
				string surname = ddInfo[ddInfo.Model.AttributeRoles["surname"]].Value as string;

				if (!string.IsNullOrEmpty(surname))
				{
					name.Append(surname.Trim());
				}

				if (firstName != null)
					firstName = firstName.Trim();

				// The comma appears only when both parts exist, so a lone first name or surname
				// has no separator.
				if (name.Length > 0 && !string.IsNullOrEmpty(firstName))
				{
					name.Append(", ");
				}

				if (!string.IsNullOrEmpty(firstName))
					name.Append(firstName);

				return name.ToString();
			}
		}

		/// <summary>
		/// Formats the entity name.
		/// </summary>
		/// <param name="ddInfo">The dd info.</param>
		/// <param name="ddAttr"></param>
		/// <param name="formatTag">Deprecated. Please pass empty string. All entity name format hints are in UI metadata and do not use top level format tags.</param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
		{
			return Format(ddInfo, ddAttr);
		}
	}
}
