/*
 * Activity lookup: the first call maps int ids to dates for an object, and the second call turns
 * int ids into info objects.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.FollowUp
{
	public interface IActivityMgmtSession
	{
		Dictionary<int, DateTime> GetActivityItems(IDDInfoDescriptor infoDes);

		List<IInfo> GetActivityItems(List<int> ids);
	}
}
