/*
 * Orders case-contact relation entries by the name of the case each entry belongs to. Compare does
 * the ordering, and the protected helpers each compare two items by their Name using string
 * CompareTo.
 */
using System;
using System.Collections;

using CMS.Business.Case;
using CMS.Business.Relations;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.Util
{
	public class ContactCaseInvolvementComparer : IComparer
	{
		#region Constructor
		public ContactCaseInvolvementComparer()
		{}
		#endregion

		#region Public Methods
		public int Compare(object a, object b)
		{
			// A null on either side counts as equal, so null entries get no fixed place in the
			// sorted order.
			if((null == a) || (null == b))
			{
				CMSLogger.Logger.Debug("Null found");
				return(0);
			}

			CaseContactRelationInfo contactRelInfoA = a as CaseContactRelationInfo;
			CaseContactRelationInfo contactRelInfoB = b as CaseContactRelationInfo;

			// Both branches order by case name. Entries for different cases go through
			// CompareCase, and entries that share a case ID compare the same names and give 0. For
			// cases named "Alpha" and "Beta" the result is negative.
			if(contactRelInfoA.Case.ID != contactRelInfoB.Case.ID)
				return(CompareCase(contactRelInfoA.Case, contactRelInfoB.Case));
			else
				return(contactRelInfoA.Case.Name.CompareTo(contactRelInfoB.Case.Name));
		}
		#endregion

		#region Protected
		protected int CompareClient(CMS.Business.Client.IClientInfo aClient, CMS.Business.Client.IClientInfo bClient)
		{
			return(aClient.Name.CompareTo(bClient.Name));
		}

		protected int CompareClient(CMS.Business.DataDriven.IClientInfoDescriptor aClient, CMS.Business.DataDriven.IClientInfoDescriptor bClient)
		{
			return(aClient.Name.CompareTo(bClient.Name));
		}

		protected int CompareCase(CaseInfo aCase, CaseInfo bCase)
		{
			return(aCase.Name.CompareTo(bCase.Name));
		}

		protected int CompareCase(ICaseInfo aCase, ICaseInfo bCase)
		{
			return(aCase.Name.CompareTo(bCase.Name));
		}
		#endregion
	}
}
