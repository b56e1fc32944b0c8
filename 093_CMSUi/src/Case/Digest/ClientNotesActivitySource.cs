/*
 * Presents client notes as digest activities, and, for a client whose matter-view activities are
 * shown, also folds in the notes of that client's cases. The keyed GetObjects gathers activity
 * keys and timestamps from the client or case history session, chosen by each descriptor's type,
 * and stores that descriptor beside every key. GetObjects with ids later uses the stored
 * descriptor to fetch each id from the matching session. MakeActivity then picks the record type
 * from the same descriptor. Unlike case notes, this source offers no commands or dialogs, and
 * follow-ups are written through the client history session with client update notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CMS.Business.Case;
using CMS.Business.FollowUp;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Client;
using CMS.Ui.MenuCommands;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Client;
using CMS.Util;
using CMS.Business.Notification;
using CMS.Business.Domain;

namespace CMS.Ui.Case.Digest
{
    /// <summary>
    /// <para>Client notes.</para>
    /// </summary>
    public class ClientNotesActivitySource : AActivitySource
    {
        /// <summary>
        /// A fixed display name, unlike the case source's name, which depends on the domain.
        /// </summary>
        private static string NAME = "Notes";

        public ClientNotesActivitySource() : base(NAME, "oe.clientnote") { }

        public override string NotifyClass
        {
            get
            {
                return NotificationClass.CLIENT.GetDescription();
            }
        }

        /// <summary>
        /// Only client descriptors qualify; case notes show up here only when GetObjects expands a
        /// client into its cases.
        /// </summary>
        public override bool Supports(IDDInfoDescriptor infoDes)
        {
            return infoDes is IClientInfoDescriptor;
        }

        public override bool IsSource(IInfo info)
        {
            return (info is IClientHistoryInfo);
        }

        /// <summary>
        /// A record with ClientId equal to InfoBase.INVALID_ID never matches any infoId.
        /// </summary>
        public override bool HasInfo(IInfo info, int infoId)
        {
            IClientHistoryInfo revision = info as IClientHistoryInfo;
            if (revision == null || revision.ClientId == InfoBase.INVALID_ID)
                return false;
            return revision.ClientId == infoId;
        }

        public override bool Matches(IInfo infoA, IInfo infoB)
        {
            return (infoA.ID == infoB.ID);
        }

        /// <summary>
        /// Builds the same descriptor list as the case source: the descriptor itself, plus the
        /// client's cases when the flag is set. No permission check is made here.
        /// </summary>
        public override Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible)
        {
            List<IDDInfoDescriptor> infoDesList = new List<IDDInfoDescriptor>();

            infoDesList.Add(infoDes);
            if (infoDes is IClientInfoDescriptor)
            {
                if (isMatterViewActivitiesVisible)
                    infoDesList.AddRange(DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoDes.ID));
            }

            Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> activityItemWithInfo = new Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>>();
            foreach (var info in infoDesList)
            {
                // Case descriptors read from the case history session; every other descriptor
                // reads from the client history session.
                if (info is ICaseInfoDescriptor)
                {
                    var activityItems = (BusinessAdapter.Instance.CaseHistory as IActivityMgmtSession).GetActivityItems(info);
                    // Each key is stored with its own descriptor, which later routes it back to
                    // the right session. Dictionary.Add throws ArgumentException if another
                    // descriptor's batch already added the same key.
                    activityItems.ToList()
                        .ForEach(x => activityItemWithInfo.Add(key: x.Key, value: new Tuple<DateTime, IDDInfoDescriptor>(x.Value, item2: info)));
                }
                else
                {
                    var activityItems = (BusinessAdapter.Instance.ClientHistory as IActivityMgmtSession).GetActivityItems(info);
                    activityItems.ToList()
                        .ForEach(x => activityItemWithInfo.Add(key: x.Key, value: new Tuple<DateTime, IDDInfoDescriptor>(x.Value, item2: info)));
                }

            }
            return activityItemWithInfo;
        }

        /// <summary>
        /// Splits the requested ids by the descriptor stored with each. Client-descriptor ids are
        /// loaded from the client history session first, then case-descriptor ids from the case
        /// history session. An id whose stored descriptor is neither kind is left out of the
        /// result.
        /// </summary>
        public override List<ActivityInfo> GetObjects(List<ActivityItem> ids)
        {
            List<ActivityInfo> list = new List<ActivityInfo>();

            ClientHistoryMgmtSession historySession = BusinessAdapter.Instance.ClientHistory;
            // ActiveItemDescriptor is read without a null check in this filter, so every requested
            // item must carry one.
            foreach (ClientHistoryInfo info in (historySession as IActivityMgmtSession).GetActivityItems(ids.Where(x => x.ActiveItemDescriptor.Item2 is IClientInfoDescriptor)?.Select(x => x.Id)?.ToList()))
                list.Add(MakeActivity(info, ids.Where(x => x.Id == info.ID)?.FirstOrDefault()?.ActiveItemDescriptor?.Item2));

            CaseHistoryMgmtSession history = BusinessAdapter.Instance.CaseHistory;
            // Case note ids go to the case history session; for example, an id stored with a case
            // descriptor is built by MakeActivity's case branch, with that descriptor as
            // sourceInfo.
            foreach (CaseHistoryInfo info in (history as IActivityMgmtSession).GetActivityItems(ids.Where(x => x.ActiveItemDescriptor.Item2 is ICaseInfoDescriptor)?.Select(x => x.Id)?.ToList()))
                list.Add(MakeActivity(info, ids.Where(x => x.Id == info.ID)?.FirstOrDefault()?.ActiveItemDescriptor?.Item2));
            
            return list;
        }

        /// <summary>
        /// Reads follow-ups only from the client history session. Each element is cast to
        /// ClientHistoryInfo and wrapped without a descriptor, so it takes MakeActivity's final
        /// branch.
        /// </summary>
        public override ArrayList GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            ArrayList notes = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.ClientHistory.GetFollowUps(userInfo, start, end));
            ArrayList list = new ArrayList(notes.Count);
            foreach (ClientHistoryInfo note in notes)
            {
                list.Add(MakeActivity(note));
            }
            return list;
        }

        /// <summary>
        /// Chooses the record type from the descriptor. A case descriptor means a CaseHistoryInfo
        /// whose owner comes from User.ID; otherwise, including null, the info is read as a
        /// ClientHistoryInfo with owner UserId. The first and last branches build the same
        /// activity, and a record of the wrong type yields null.
        /// </summary>
        public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
        {
            if (infoDescriptor != null && infoDescriptor is IClientHistoryInfo) {
                ClientHistoryInfo historyInfo = info as ClientHistoryInfo;
                if (historyInfo == null)
                    return null;
                return new ActivityInfo(
                    info: historyInfo,
                    description: historyInfo.Action,
                    dateTime: historyInfo.Timestamp,
                    source: this,
                    icon: CMSImageList.Instance.ShowHistory,
                    ownerInfoId: historyInfo.UserId,
                    sourceInfo: infoDescriptor);
            }
            else if (infoDescriptor != null && infoDescriptor is ICaseInfoDescriptor)
            {
                CaseHistoryInfo historyInfo = info as CaseHistoryInfo;
                if (historyInfo == null)
                    return null;
                return new ActivityInfo(
                    info: historyInfo,
                    description: historyInfo.Action,
                    dateTime: historyInfo.Timestamp,
                    source: this,
                    icon: CMSImageList.Instance.ShowHistory,
                    ownerInfoId: historyInfo.User.ID,
                    sourceInfo: infoDescriptor);
            }
            else
            {
                ClientHistoryInfo historyInfo = info as ClientHistoryInfo;
                if (historyInfo == null)
                    return null;
                return new ActivityInfo(
                    info: historyInfo,
                    description: historyInfo.Action,
                    dateTime: historyInfo.Timestamp,
                    source: this,
                    icon: CMSImageList.Instance.ShowHistory,
                    ownerInfoId: historyInfo.UserId,
                    sourceInfo: infoDescriptor);
            }
        
        }

        /// <summary>
        /// Casts to the concrete ClientHistoryInfo, so a CaseHistoryInfo passed here yields null
        /// rather than its properties.
        /// </summary>
        public override Dictionary<string, string> GetDisplayProperties(IInfo info)
        {
            ClientHistoryInfo revision = info as ClientHistoryInfo;
            if (revision == null)
                return null;
            return revision.DisplayProperties;
        }

        public override string GetSubject(IInfo info)
        {
            IClientHistoryInfo revision = info as IClientHistoryInfo;
            if (revision == null)
                return null;
            return revision.Action;
        }

        /// <summary>
        /// The message is the Action text, the same string GetSubject returns.
        /// </summary>
        public override string GetMessage(IInfo info)
        {
            IClientHistoryInfo revision = info as IClientHistoryInfo;
            if (revision == null)
                return null;
            return revision.Action;
        }

        /// <summary>
        /// No create command is offered for any descriptor.
        /// </summary>
        public override CMSMenuCommand GetNewMenuCommand(IDDInfoDescriptor infoDes)
        {
            return null;
        }

        /// <summary>
        /// No per-entry commands, so a client note has nothing to open, edit or delete.
        /// </summary>
        public override ArrayList GetMenuCommands(IInfo info, IDDInfoDescriptor infoDes)
        {
            return new ArrayList(0);
        }

        /// <summary>
        /// Launching a client note opens no dialog.
        /// </summary>
        public override void OnLaunch(IInfo info, bool readOnly)
        {
        }

        /// <summary>
        /// Writes through the client history session and, on success, broadcasts a client UPDATE
        /// notification; the session's result is returned as is.
        /// </summary>
        public override bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            bool retVal = BusinessAdapter.Instance.ClientHistory.SetFollowUp(followUpInfo, userInfo);
            if (retVal)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
            }

            return retVal;
        }

        /// <summary>
        /// Removal counterpart of SetFollowUp, with the same notification sent only on success.
        /// </summary>
        public override bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            bool retVal = BusinessAdapter.Instance.ClientHistory.RemoveFollowUp(followUpInfo, userInfo);
            if (retVal)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
            }

            return retVal;
        }
    }
}
