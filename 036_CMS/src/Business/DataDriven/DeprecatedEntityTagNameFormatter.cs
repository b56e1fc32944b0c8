using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;


namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Builds "Firstname Surname" for people and the company name for organisations.
	/// </summary>
	[Serializable]
	public class DeprecatedEntityTagNameFormatter : AttributeFormatter, IAttributeTextFormatter, IAttributeFormatter, IClassInitialiser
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
		/// Formats the entity tag name.
		/// info required are first name and surname or company
		/// </summary>
		/// <param name="ddInfo">The dd info.</param>
		/// <param name="ddAttr"></param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			StringBuilder name = new StringBuilder();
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
				if (!string.IsNullOrEmpty(firstName))
				{
					name.Append(firstName.Trim());
				}

				if (surname != null)
					surname = surname.Trim();

				// The space appears only when both parts are nonempty after trimming.
				if (name.Length > 0 && !string.IsNullOrEmpty(surname))
				{
					name.Append(" ");
				}
				if (!string.IsNullOrEmpty(surname))
					name.Append(surname);

				return name.ToString();
			}
		}


		/// <summary>
		/// Formats the entity tag name.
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
