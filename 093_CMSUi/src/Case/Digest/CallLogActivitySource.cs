/*
 * Feeds call logs into the activity digest. The plugin class returns the source type. The source
 * gathers call-log ids for a client or case, and for the client's cases when asked, then loads
 * them by id and wraps each as an ActivityInfo. It also answers type checks, subject and message
 * text, and the context menu. It opens a log in a form or wizard on the UI thread, and it sets or
 * clears follow-ups, raising an attention-change notification when that succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.FollowUp;
using CMS.Business.InternalEmail;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.CallLog.Forms;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Images;
using CMS.Ui.Desktop;
using CMS.Ui.FollowUp;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Util;
using ComponentGo.Calendars;
using CMS.Business.Case;
using DevExpress.XtraEditors;

namespace CMS.Ui.Case.Digest
{
    /// <summary>
    /// Plugin
    /// </summary>
    public class CallLogActivitySourcePlugin : IActivitySourcePlugin
    {
        #region Properties

        /// <summary>
        /// Instance to plugin
        /// </summary>
        public Type PluginInstance { get { return typeof( CallLogActivitySource ); } }

        #endregion
    }


    /// <summary>
    /// Activity source
    /// </summary>
    public class CallLogActivitySource : AActivitySource
    {
        #region Members

        /// <summary>
        /// Name handed to the base constructor together with the key string.
        /// </summary>
        private static string NAME = "Call Logs";

        #endregion

        #region Constructors
        public CallLogActivitySource()
            : base( NAME, "oe.calllog" )
        {
        }

        #endregion

        #region Properties
    
        /// <summary>
        /// Notification class text used by the follow-up events below; it is the description of the
        /// CALLLOG enum value.
        /// </summary>
        public override string NotifyClass { get { return EnumUtil.GetDescription(NotificationClass.CALLLOG); } }

        #endregion

        #region AActivitySource Members

        /// <summary>
        /// Call logs are offered for every descriptor type.
        /// </summary>
        public override bool Supports( IDDInfoDescriptor infoDes )
        {
           return true;
        }

        public override bool IsSource( IInfo info )
        {
            return info is CallLogInfo;
        }

        /// <summary>
        /// True only for a CallLogInfo whose descriptor ID equals infoId; a log with no descriptor
        /// never matches.
        /// </summary>
        public override bool HasInfo( IInfo info, int infoId )
        {
            CallLogInfo callLogInfo = info as CallLogInfo;

            if( callLogInfo == null || callLogInfo.InfoDescriptor == null )
            {
                return false;
            }

            return callLogInfo.InfoDescriptor.ID == infoId;
        }

        /// <summary>
        /// Identity is the ID alone; the types of the two infos are not compared.
        /// </summary>
        public override bool Matches( IInfo infoA, IInfo infoB )
        {
            return infoA.ID == infoB.ID;
        }

        /// <summary>
        /// Maps each call-log id to its activity time and the descriptor it was found under. The
        /// list starts with infoDes itself. For a client descriptor, and only when
        /// isMatterViewActivitiesVisible is set, the client's case descriptors are appended after
        /// it.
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
            // Descriptors the logged-on user has no permission on are skipped. Because infoDes
            // comes first, a log listed under both a client and one of its cases, say id 42, is
            // stored with the client descriptor.
            foreach( IDDInfoDescriptor info in infoDescriptors )
            {
                if( !BusinessAdapter.Instance.Security.HasPermission( Authentication.Instance.LoggedOnUser.ID, info ) )
                {
                    continue;
                }

                Dictionary<int, DateTime> activityItems = BusinessAdapter.Instance.CallLog.GetActivityItems( info );
                // A call-log id already collected under an earlier descriptor is skipped, so the
                // first descriptor it was found under is kept.
                activityItems.Where(x => !activityItemWithInfo.ContainsKey(x.Key)).ToList().ForEach(x => activityItemWithInfo.Add(x.Key, new Tuple<DateTime, IDDInfoDescriptor>(x.Value, info)));
            }

            return activityItemWithInfo;
        }

        /// <summary>
        /// Loads the call logs for all requested ids in one call, then pairs each with the
        /// descriptor from its matching ActivityItem; an id with no matching item or no descriptor
        /// gets null.
        /// </summary>
        public override List<ActivityInfo> GetObjects( List<ActivityItem> ids )
        {
            List<ActivityInfo> all = new List<ActivityInfo>();

            foreach( CallLogInfo callLogInfo in
                BusinessAdapter.Instance.CallLog.GetActivityItems( ids.Select( x => x.Id )?.ToList() ) )
            {
                all.Add( MakeActivity( callLogInfo, ids.Where( x=> x.Id == callLogInfo.ID ).FirstOrDefault()?.ActiveItemDescriptor?.Item2 ) );
            }

            return all;
        }

        /// <summary>
        /// Follow-ups for the user between start and end are collected into a list, and each is
        /// wrapped without a descriptor; every element must be a CallLogInfo or the foreach cast
        /// throws.
        /// </summary>
        public override ArrayList GetFollowUps( IUserInfo userInfo, DateTime start, DateTime end )
        {
            ArrayList followUps =
                IteratorUtil.GetAllAndRelease(
                    BusinessAdapter.Instance.CallLog.GetFollowUps( userInfo, start, end ) );

            ArrayList items = new ArrayList( followUps.Count );

            foreach (CallLogInfo fInfo in followUps)
            {
                items.Add(MakeActivity(fInfo));
            }

            return items;
        }

        /// <summary>
        /// Non-call-log input yields null. The activity takes the subject as its title, When as its
        /// time, the call-log image, and the To user's ID.
        /// </summary>
        public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
        {
            CallLogInfo callLogInfo = info as CallLogInfo;

            if( callLogInfo == null )
            {
                return null;
            }

            return new ActivityInfo( callLogInfo, callLogInfo.Subject, callLogInfo.When, this, CMSImageList.Instance.CallLog, callLogInfo.To.ID, infoDescriptor );
        }

        public override Dictionary<string, string> GetDisplayProperties( IInfo info )
        {
            CallLogInfo callLogInfo = info as CallLogInfo;

            if( callLogInfo == null )
            {
                return null;
            }

            return callLogInfo.DisplayProperties;
        }

        /// <summary>
        /// Other info types give an empty string here and in GetMessage, where the text is
        /// MessageBody.
        /// </summary>
        public override string GetSubject( IInfo info )
        {
            CallLogInfo callLogInfo = info as CallLogInfo;

            if( callLogInfo == null )
            {
                return string.Empty;
            }

            return callLogInfo.Subject;
        }

        public override string GetMessage( IInfo info )
        {
            CallLogInfo callLogInfo = info as CallLogInfo;

            if( callLogInfo == null )
            {
                return string.Empty;
            }

            return callLogInfo.MessageBody;
        }

        /// <summary>
        /// A create command is built for any descriptor.
        /// </summary>
        public override CMSMenuCommand GetNewMenuCommand( IDDInfoDescriptor infoDes )
        {
            return new CreateCallLogMenuCommand(infoDes);
        }

        /// <summary>
        /// Other info types get an empty list. For a call log the order is reply, a separator, then
        /// open, modify and delete.
        /// </summary>
        public override ArrayList GetMenuCommands( IInfo info, IDDInfoDescriptor infoDes )
        {
            if( !( info is CallLogInfo callLog ) )
            {
                return new ArrayList(0);
            }

            ArrayList commands = new ArrayList();
            commands.Add( new ReplyToCallLogMenuCommand( callLog ) );
            commands.Add( new SeparatorMenuCommand() );
            commands.Add( new OpenCallLogMenuCommand( callLog ) );
            commands.Add( new ModifyCallLogMenuCommand( callLog ) );
            commands.Add(new DeleteCallLogMenuCommand(callLog));
          
            return commands;
        }

        /// <summary>
        /// Forms must be created on the thread that owns the MDI parent, so a call from another
        /// thread is marshalled there with Invoke, which waits until the launch returns.
        /// </summary>
        public override void OnLaunch( IInfo info, bool readOnly )
        {
            if (DesktopMdiParent.Instance.MdiParent.InvokeRequired == true)
                DesktopMdiParent.Instance.MdiParent.Invoke(new ThreadSafeLaunchMethod(ThreadSafeLaunch), new object[] { info, readOnly });
            else
                ThreadSafeLaunch(info, readOnly);
        }

        /// <summary>
        /// Signature used to marshal ThreadSafeLaunch through Invoke.
        /// </summary>
        private delegate void ThreadSafeLaunchMethod(IInfo info, bool readOnly);


        /// <summary>
        /// Streamlined inBox call log window.
        /// </summary>
       private void ThreadSafeLaunch( IInfo info, bool readOnly )
        {
            CallLogInfo callLogInfo = info as CallLogInfo;

            if( callLogInfo == null )
            {
                return;
            }

            Form form=null;

            // Read-only opens the plain form with the log assigned; otherwise the log is passed to
            // the wizard for editing.
            if (readOnly)
            {
                form = new CallLogForm()
                {
                    CallLog = callLogInfo
                };
            }
            else
            {
                form = new CallLogWizard( callLogInfo );
            }
        
            form.StartPosition = FormStartPosition.CenterScreen;
            
            // While the reminder notification form is shown, the window opens modeless and
            // topmost, so this call returns at once; otherwise ShowDialog blocks until the user
            // closes it.
            if (ReminderNotificationForm.Instance.IsShown)
            {
                form.Focus();
                form.BringToFront();
                form.TopMost = true;
                form.Show();
            }
            else
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The notification is raised only when the business layer reports success, so listeners
        /// hear nothing about a follow-up that was not stored.
        /// </summary>
        public override bool SetFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo )
        {
            bool result = BusinessAdapter.Instance.CallLog.SetFollowUp( followUpInfo, userInfo );
            if( result )
            {
                EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotifyClass,
                    NotificationType.AttentionChange, followUpInfo ) );
            }
            return result;
        }

        /// <summary>
        /// Mirrors SetFollowUp: remove first, then announce the attention change only on success.
        /// </summary>
        public override bool RemoveFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo )
        {
            bool result = BusinessAdapter.Instance.CallLog.RemoveFollowUp( followUpInfo, userInfo );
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
