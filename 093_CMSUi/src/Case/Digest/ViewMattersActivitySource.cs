/*
 * Presents history entries as a digest source that applies only to client descriptors. Descriptor
 * and id lookups both return empty collections. Its entries therefore reach the digest through
 * GetFollowUps, which reads case-history follow-ups and wraps them as activities titled by their
 * action. Setting and clearing follow-ups go through the client-history layer and announce an
 * attention change on success. The context menu is empty and launch does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.Case.Digest
{
	/// <summary>
	/// Plugin
	/// </summary>
	public class ViewMattersActivitySourcePlugin : IActivitySourcePlugin
	{
		#region Properties

		/// <summary>
		/// Instance to plugin
		/// </summary>
		public Type PluginInstance
		{
			get
			{
				return typeof( ViewMattersActivitySource );
			}
		}

		#endregion
	}

	/// <summary>
	/// Activity source
	/// </summary>
	public class ViewMattersActivitySource : AActivitySource
	{
		#region Members

		private static string NAME = "View Matter Activity";

		#endregion

		#region Constructors
		public ViewMattersActivitySource()
			: base( NAME, "oe.caseactivity" )
		{
		}

		#endregion

		#region Properties
		public override string NotifyClass { get { return EnumUtil.GetDescription( NotificationClass.CASE ); } }

		#endregion

		#region AActivitySource Members

		/// <summary>
		/// Only client descriptors get this source.
		/// </summary>
		public override bool Supports( CMS.Business.DataDriven.IDDInfoDescriptor infoDes )
		{
			return ( infoDes is IClientInfoDescriptor );
		}

		/// <summary>
		/// The type test is IClientHistoryInfo; the display members below read CaseHistoryInfo and
		/// give null for anything else.
		/// </summary>
		public override bool IsSource( IInfo info )
		{
			return info is IClientHistoryInfo;
		}

		/// <summary>
		/// An entry whose ClientId is INVALID_ID never matches, even when infoId is INVALID_ID too.
		/// </summary>
		public override bool HasInfo( IInfo info, int infoId )
		{
			IClientHistoryInfo historyInfo = info as IClientHistoryInfo;
			
			if( historyInfo == null || historyInfo.ClientId == InfoBase.INVALID_ID )
			{
				return false;
			}

			return historyInfo.ClientId == infoId;
		}

		public override bool Matches( IInfo infoA, IInfo infoB )
		{
			return infoA.ID == infoB.ID;
		}

		/// <summary>
		/// Always empty, so no items come from descriptor lookup.
		/// </summary>
		public override Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects( IDDInfoDescriptor infoDes, 
            bool isMatterViewActivitiesVisible)
		{
			Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> ret = new Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>>();

			return ret;
		}

		/// <summary>
		/// Returns an empty list whatever ids are asked for.
		/// </summary>
		public override List<ActivityInfo> GetObjects( List<ActivityItem> ids )
		{
			List<ActivityInfo> all = new List<ActivityInfo>();

			return all;
		}

		/// <summary>
		/// Follow-ups come from case history; each element must be a CaseHistoryInfo or the foreach
		/// cast throws.
		/// </summary>
		public override ArrayList GetFollowUps( IUserInfo userInfo, DateTime start, DateTime end )
		{
			ArrayList followUps =
				IteratorUtil.GetAllAndRelease(
					BusinessAdapter.Instance.CaseHistory.GetFollowUps( userInfo, start, end ) );

			ArrayList items = new ArrayList( followUps.Count );

			foreach (CaseHistoryInfo fInfo in followUps)
			{
				items.Add(MakeActivity(fInfo));
			}

			return items;
		}

		public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
		{
			CaseHistoryInfo historyInfo = info as CaseHistoryInfo;

			if( historyInfo == null )
			{
				return null;
			}

			// The title is the action and the time is the Timestamp, and the entry is credited to
			// the history's user.
			return new ActivityInfo( historyInfo, historyInfo.Action, historyInfo.Timestamp, this, CMSImageList.Instance.ShowHistory, historyInfo.User.ID, infoDescriptor );
		}

		public override Dictionary<string, string> GetDisplayProperties( IInfo info )
		{
			CaseHistoryInfo historyInfo = info as CaseHistoryInfo;

			if( historyInfo == null )
			{
				return null;
			}

			return historyInfo.DisplayProperties;
		}

		/// <summary>
		/// Other info types give null here, not an empty string; GetMessage below behaves the same
		/// and returns Notes.
		/// </summary>
		public override string GetSubject( IInfo info )
		{
			CaseHistoryInfo historyInfo = info as CaseHistoryInfo;

			if( historyInfo == null )
			{
				return null;
			}

			return historyInfo.Action;
		}

		public override string GetMessage( IInfo info )
		{
			CaseHistoryInfo historyInfo = info as CaseHistoryInfo;

			if( historyInfo == null )
			{
				return null;
			}

			return historyInfo.Notes;
		}

		/// <summary>
		/// Only a case descriptor gets an add-history command; client and other descriptors get
		/// null.
		/// </summary>
		public override CMSMenuCommand GetNewMenuCommand( IDDInfoDescriptor infoDes )
		{
			if( !( infoDes is ICaseInfoDescriptor ) )
			{
				return null;
			}

			return new AddCaseHistoryMenuCommand( (ICaseInfoDescriptor)infoDes );
		}

		/// <summary>
		/// History entries have no context menu.
		/// </summary>
		public override ArrayList GetMenuCommands( IInfo info, IDDInfoDescriptor infoDes )
		{
			return new ArrayList(0);
		}

		public override void OnLaunch( IInfo info, bool readOnly )
		{
		}

		/// <summary>
		/// Writes through ClientHistory and raises the CASE-class attention change only when the
		/// write succeeds; RemoveFollowUp does the same.
		/// </summary>
		public override bool SetFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo )
		{
			bool result = BusinessAdapter.Instance.ClientHistory.SetFollowUp( followUpInfo, userInfo );
			if( result )
			{
				EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotifyClass,
					NotificationType.AttentionChange, followUpInfo ) );
			}
			return result;
		}

		public override bool RemoveFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo )
		{
			bool result = BusinessAdapter.Instance.ClientHistory.RemoveFollowUp( followUpInfo, userInfo );
			if( result )
			{
				EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotifyClass,
					NotificationType.AttentionChange, followUpInfo ) );
			}

			return result;
		}

		#endregion
	}
}
