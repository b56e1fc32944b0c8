/*
 * Defines a source of case activities. It identifies itself by model id, name and notify class,
 * tests which descriptors and records belong to it, and lists and builds activity entries. It also
 * supplies their subject, message, display properties and menu commands, launches a record, and
 * sets, removes and lists follow-ups for a user.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Common;
using CMS.Business.Document;
using CMS.Business.Diary;
using CMS.Business.Folder;
using CMS.Business.Timesheet;
using CMS.Business.Case;
using CMS.Business.DataDriven;

using CMS.Ui.MenuCommands;

namespace CMS.Ui.Case.Digest
{
	public interface IActivitySource
	{
		string ModelId
		{
			get;
		}

		string Name
		{
			get;
		}

		bool IsVisible
		{
			get;
			set; // allowws us to stop showing followups.
		}

		string NotifyClass
		{
			get;
		}

		 bool Supports(IDDInfoDescriptor infoDes);

		 bool IsSource(IInfo info);

		 bool HasInfo(IInfo info, int infoID);

		 bool Matches(IInfo infoA, IInfo infoB);

		/// <summary>
		/// Keyed by an int id, each entry pairs a DateTime with a descriptor. The flag passes on
		/// whether matter-view activities are visible.
		/// </summary>
		Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible);
		 
		 List<ActivityInfo> GetObjects(List<ActivityItem> ids);

		 /// <summary>
		 /// infoDescriptor is optional and defaults to null.
		 /// </summary>
		 ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null);

		 string GetSubject(IInfo info);

		 string GetMessage(IInfo info);

		 Dictionary<string,string> GetDisplayProperties(IInfo info);

		 CMSMenuCommand GetNewMenuCommand(IDDInfoDescriptor infoDes);
		 ArrayList GetMenuCommands(IInfo info, IDDInfoDescriptor infoDes);

		 void OnLaunch(IInfo info, bool readOnly);

		 bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo);

		 bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo);

		 ArrayList GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end);
	}
}
