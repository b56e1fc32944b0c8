/*
 * Builds a display string of the names of clients associated with a client record, joined by "; ".
 * The formatter needs no attribute list: it reports no model names and ignores any list passed in.
 * A record that is not a client, or has no associations, gives an empty string.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Util;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class ClientAssociationTextFormatter : AttributeFormatter, IAttributeTextFormatter, IAttributeFormatter, IClassInitialiser
	{
		#region IAttributeTextFormatter Members

		public List<string> AttributeModelNames
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new List<string>();
			}
		}

		public bool AddAttributes(System.Collections.ArrayList attributes)
		{
			return true;
		}
		#endregion

		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			if (ddInfo == null || (!(ddInfo is IClientInfo)))
			{
				return string.Empty;
			}


			IClientInfo client = ddInfo as IClientInfo;
			List<IDDInfoDescriptor> assocList = client.GetAssocations("toClient");
			if (assocList == null || assocList.Count == 0)
			{
				return string.Empty;
			}
			StringBuilder assoc = new StringBuilder();
			for (int i = 0; i < assocList.Count; ++i)
			{
				IClientInfoDescriptor c = assocList[i] as IClientInfoDescriptor;

				// Skips descriptors that are not client descriptors, and skips the client's own
				// entry so it never lists itself.
				if (c == null || c.ID == client.ID)
				{
					continue;
				}
				// The separator goes before every name but the first, so names A and B give "A;
				// B".
				if (assoc.Length > 0)
				{
					assoc.Append("; ");
				}
				assoc.Append(c.Name);
			}
			return assoc.ToString();
		}

		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
		{
			return Format(ddInfo, ddAttr);
		}
	}
}
