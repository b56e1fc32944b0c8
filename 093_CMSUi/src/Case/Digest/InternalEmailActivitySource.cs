/*
 * Supplies internal mail to the activity digest. Ids are gathered for each permitted descriptor,
 * loaded in bulk, and wrapped as ActivityInfo entries titled by the mail name, with an icon chosen
 * from that name. Each mail carries an archive document. That document decides which record the
 * mail belongs to, which owner the activity is credited to, which document menu commands appear,
 * and what opens on launch. Follow-up changes go through the internal-mail business layer and
 * announce an attention change when they succeed.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.FollowUp;
using CMS.Business.InternalEmail;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Images;
using CMS.Ui.FollowUp;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Ui.Case.Digest
{
	/// <summary>
	/// Plugin
	/// </summary>
	public class InternalEmailActivitySourcePlugin : IActivitySourcePlugin
	{
		#region Properties
		/// <summary>
		/// Instance to plugin
		/// </summary>
		public Type PluginInstance
		{
			get
			{
				return typeof( InternalEmailActivitySource );
			}
		}

		#endregion
	}

	/// <summary>
	/// Activity source
	/// </summary>
	public class InternalEmailActivitySource : AActivitySource
	{
		#region Members

		/// <summary>
		/// Name handed to the base constructor together with the key string.
		/// </summary>
		private static string NAME = "Internal Mail";

		#endregion

		#region Constructors
		public InternalEmailActivitySource()
			: base( NAME, "oe.internalemail" )
		{
		}

		#endregion

		#region Properties
		public override string NotifyClass { get { return EnumUtil.GetDescription( NotificationClass.INTERNALEMAIL ); } }

		#endregion

		#region AActivitySource Members

		public override bool Supports( IDDInfoDescriptor infoDes )
		{
			return true;
		}

		public override bool IsSource( IInfo info )
		{
			return info is InternalEmailInfo;
		}

		/// <summary>
		/// Membership is decided by the InfoID of the mail's document, not by a descriptor on the
		/// mail itself.
		/// </summary>
		public override bool HasInfo( IInfo info, int infoId )
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return false;
			}

			return emailInfo.Document.InfoID == infoId;
		}

		/// <summary>
		/// Compared by ID only; the types are not checked.
		/// </summary>
		public override bool Matches( IInfo infoA, IInfo infoB )
		{
			return infoA.ID == infoB.ID;
		}

		/// <summary>
		/// Same gathering as the call-log source: infoDes first, then the client's cases when the
		/// flag is set. Descriptors the user has no permission on are skipped.
		/// </summary>
		public override Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects( IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible )
		{
			List<IDDInfoDescriptor> infoDescriptors = new List<IDDInfoDescriptor>();
			infoDescriptors.Add(infoDes);

			if (infoDes is IClientInfoDescriptor)
			{
				if (isMatterViewActivitiesVisible)
					infoDescriptors.AddRange(DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoDes.ID));
			}

			Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> activityItemWithInfo = new Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>>();

			foreach( IDDInfoDescriptor info in infoDescriptors )
			{
				if( !BusinessAdapter.Instance.Security.HasPermission( Authentication.Instance.LoggedOnUser.ID, info ) )
				{
					continue;
				}

				Dictionary<int, DateTime> activityItems =
					BusinessAdapter.Instance.InternalEmail.GetActivityItems( info );

                // A mail id already collected under an earlier descriptor is skipped, so the
                // first descriptor it was found under is kept.
                activityItems.Where(x => !activityItemWithInfo.ContainsKey(x.Key)).ToList().ForEach(x => activityItemWithInfo.Add(x.Key, new Tuple<DateTime, IDDInfoDescriptor>(x.Value, info)));
			}

			return activityItemWithInfo;
		}

        /// <summary>
        /// Bulk-loads mails by id and attaches each one's descriptor from the matching
        /// ActivityItem, or null when none matches.
        /// </summary>
        public override List<ActivityInfo> GetObjects( List<ActivityItem> ids )
		{
			List<ActivityInfo> all = new List<ActivityInfo>();

			foreach( InternalEmailInfo info in BusinessAdapter.Instance.InternalEmail.GetActivityItems( ids.Select(x=>x.Id)?.ToList() ) )
			{
				all.Add( MakeActivity( info, ids.Where( x => x.Id == info.ID ).FirstOrDefault()?.ActiveItemDescriptor?.Item2 ) );
			}

			return all;
		}

		/// <summary>
		/// Each follow-up in the range must be an InternalEmailInfo; each is wrapped by
		/// MakeActivity without a descriptor.
		/// </summary>
		public override ArrayList GetFollowUps( IUserInfo userInfo, DateTime start, DateTime end )
		{
			ArrayList followUps =
				IteratorUtil.GetAllAndRelease(
					BusinessAdapter.Instance.InternalEmail.GetFollowUps( userInfo, start, end ) );

			ArrayList items = new ArrayList( followUps.Count );

			foreach (InternalEmailInfo fInfo in followUps)
			{
				items.Add(MakeActivity(fInfo));
			}

			return items;
		}

		public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return null;
			}

			// User the activity is credited to.
			IUserInfo le;

			// Only an owner that is -1 and also equals NO_OWNER_ID is shown as the empty user; any
			// other owner id is looked up through the user service.
			if( emailInfo.Document.Owner == -1 && emailInfo.Document.Owner == DocumentHelper.NO_OWNER_ID )
			{
				IUserInfo ue=UserInfo.EmptyUser;
				le = ue;
			}
			else
			{
				le = BusinessAdapter.Instance.User.GetUserByID( emailInfo.Document.Owner );
			}

			IUserInfo leData = le;

			// The icon index is derived from the mail's name, and Day supplies the activity time.
			return new ActivityInfo( emailInfo, emailInfo.Name, emailInfo.Day, this, DocumentImageUtil.GetImageIndex( emailInfo.Name ), leData.ID, infoDescriptor );
		}

		public override Dictionary<string, string> GetDisplayProperties( IInfo info )
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return null;
			}

			return emailInfo.DisplayProperties;
		}

		/// <summary>
		/// The subject is the mail name; GetMessage below returns the Memo, and both give an empty
		/// string for other types.
		/// </summary>
		public override string GetSubject( IInfo info )
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return string.Empty;
			}

			return emailInfo.Name;
		}

		public override string GetMessage( IInfo info )
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return string.Empty;
			}

			return emailInfo.Memo;
		}

		/// <summary>
		/// Internal mail offers no create command for any descriptor.
		/// </summary>
		public override CMSMenuCommand GetNewMenuCommand( IDDInfoDescriptor infoDes )
		{
			return null;
		}

		/// <summary>
		/// Non-mail input returns null rather than an empty list. A mail reuses the document menu
		/// for the activity context, built on its document paired with the given descriptor.
		/// </summary>
		public override ArrayList GetMenuCommands( IInfo info, IDDInfoDescriptor infoDes )
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return null;
			}

			return
				new ArrayList(
					DocumentMenuCommandFactory.Instance.GetMenuCommands(
						new InfoDocument( infoDes, emailInfo.Document ), DocumentMenuCommandsContext.ACTIVITY ) );
		}

		/// <summary>
		/// Launch opens the mail's archive document; readOnly is not consulted.
		/// </summary>
		public override void OnLaunch( IInfo info, bool readOnly )
		{
			InternalEmailInfo emailInfo = info as InternalEmailInfo;

			if( emailInfo == null )
			{
				return;
			}
			
			ArchiveHelper.OpenDocument( emailInfo.Document );
		}

		/// <summary>
		/// Notifies with the INTERNALEMAIL enum value itself rather than NotifyClass, and only on
		/// success.
		/// </summary>
		public override bool SetFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo )
		{
			bool result = BusinessAdapter.Instance.InternalEmail.SetFollowUp( followUpInfo, userInfo );
			if( result )
			{
				EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotificationClass.INTERNALEMAIL,
					NotificationType.AttentionChange, followUpInfo ) );
			}
			return result;
		}

		/// <summary>
		/// Mirrors SetFollowUp: remove first, then notify only on success.
		/// </summary>
		public override bool RemoveFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo )
		{
			bool result = BusinessAdapter.Instance.InternalEmail.RemoveFollowUp( followUpInfo, userInfo );
			if( result )
			{
				EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotificationClass.INTERNALEMAIL,
					NotificationType.AttentionChange, followUpInfo ) );
			}

			return result;
		}

		#endregion
	}
}
