/*
 * Presents case notes and audit history entries as digest activities, and lets the user open,
 * edit, delete and follow up on them. The plugin class hands the CaseNotesActivitySource type to
 * the plugin host. The source says which descriptors and infos it handles, gathers activity ids
 * and dates for a case or client, and turns stored CaseHistoryInfo records into ActivityInfo items
 * through MakeActivity. It also offers menu commands and dialogs for each entry. Reads and
 * follow-up writes go through the shared BusinessAdapter.Instance.CaseHistory session, and each
 * successful follow-up change is broadcast as a case update notification.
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
using CMS.Ui.MenuCommands;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Case.Forms;
using CMS.Ui.Case.Wizards;
using CMS.Util;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Business.Plugin;

namespace CMS.Ui.Case.Digest
{
    /// <summary>
    /// <para>Case notes.</para>
    /// </summary>
    public class CaseNotesActivitySourcePlugin : IActivitySourcePlugin
    {
        /// <summary>
        /// Returns a type, not an instance, so creating the source is left to the code that reads
        /// this property.
        /// </summary>
        public Type PluginInstance
        {
            get
            {
                return typeof(CaseNotesActivitySource);
            }
        }
    }
    public class CaseNotesActivitySource : AActivitySource
    {
        /// <summary>
        /// Static, so the domain's singular case term is read once, when the class is first used;
        /// if CaseSingular were "Matter", the name would be "Matter Notes".
        /// </summary>
        private static string NAME = DomainManager.Instance.CaseSingular + " Notes";

        public CaseNotesActivitySource() : base(NAME, "oe.casenote") { }

        public override string NotifyClass
        {
            get
            {
                return NotificationClass.CASE.GetDescription();
            }
        }

        /// <summary>
        /// Returns false for client descriptors, even though the keyed GetObjects below can expand
        /// a client descriptor into its cases.
        /// </summary>
        public override bool Supports(IDDInfoDescriptor infoDes)
        {
            return infoDes is ICaseInfoDescriptor;
        }

        public override bool IsSource(IInfo info)
        {
            return (info is CaseHistoryInfo);
        }

        /// <summary>
        /// An entry with no case (CaseId equal to InfoBase.INVALID_ID) never matches, so passing
        /// INVALID_ID as infoId cannot select unattached entries.
        /// </summary>
        public override bool HasInfo(IInfo info, int infoId)
        {
            CaseHistoryInfo revision = info as CaseHistoryInfo;
            if (revision == null || revision.CaseId == InfoBase.INVALID_ID)
                return false;
            return revision.CaseId == infoId;
        }

        /// <summary>
        /// Identity is by ID alone; both arguments are dereferenced, so neither may be null.
        /// </summary>
        public override bool Matches(IInfo infoA, IInfo infoB)
        {
            return (infoA.ID == infoB.ID);
        }

        /// <summary>
        /// Collects activity keys and timestamps for the descriptor itself. When it is a client and
        /// matter-view activities are visible, it also collects them for each of that client's
        /// cases, with the original descriptor processed first.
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
                // Descriptors the logged-on user may not see are skipped without notice; for a
                // client with three cases where one is restricted, only the client and two cases
                // contribute items.
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, info))
                    continue;
                var activityItems = (BusinessAdapter.Instance.CaseHistory as IActivityMgmtSession).GetActivityItems(info);
                // Keys already gathered from an earlier descriptor keep their first timestamp, so
                // an item reached through both the client and a case appears once. The descriptor
                // slot is stored as null, so MakeActivity later gets no source descriptor.
                activityItems.Where(x => !activityItemWithInfo.ContainsKey(x.Key)).ToList()
                    .ForEach(x => activityItemWithInfo.Add(key: x.Key, value: new Tuple<DateTime, IDDInfoDescriptor>(x.Value, item2: null)));
            }
            return activityItemWithInfo;
        }

        /// <summary>
        /// Loads the full history records for the requested ids in one session call, then pairs
        /// each record with the descriptor stored for its id; the keyed GetObjects in this class
        /// stores null there.
        /// </summary>
        public override List<ActivityInfo> GetObjects(List<ActivityItem> ids)
        {
            List<ActivityInfo> list = new List<ActivityInfo>();
            CaseHistoryMgmtSession history = BusinessAdapter.Instance.CaseHistory;
            // Each returned record is cast to CaseHistoryInfo by the foreach, and the matching id
            // is found by a linear search of the request list for every record.
            foreach (CaseHistoryInfo info in (history as IActivityMgmtSession).GetActivityItems(ids.Select(x => x.Id).ToList()))
                list.Add(MakeActivity(info, ids.Where(x => x.Id == info.ID)?.FirstOrDefault()?.ActiveItemDescriptor?.Item2));
            return list;
        }

        /// <summary>
        /// Reads every follow-up for userInfo between start and end from the case history session
        /// into a list, releasing the iterator, then wraps each one as an activity.
        /// </summary>
        public override ArrayList GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            ArrayList notes = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.CaseHistory.GetFollowUps(userInfo, start, end));
            ArrayList list = new ArrayList(notes.Count);
            // The foreach casts each element, so an item that is not a CaseHistoryInfo throws
            // InvalidCastException rather than being skipped.
            foreach (CaseHistoryInfo note in notes)
            {
                list.Add(MakeActivity(note));
            }
            return list;
        }

        /// <summary>
        /// The descriptor argument is ignored and sourceInfo is always null; any info that is not a
        /// CaseHistoryInfo yields null.
        /// </summary>
        public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
        {
            CaseHistoryInfo historyInfo = info as CaseHistoryInfo;
            if (historyInfo == null)
                return null;
            // Description comes from Action and the owner from the note's User, which must be
            // non-null or the User.ID read throws.
            return new ActivityInfo(
                info: historyInfo,
                description: historyInfo.Action,
                dateTime: historyInfo.Timestamp,
                source: this,
                icon: CMSImageList.Instance.ShowHistory,
                ownerInfoId: historyInfo.User.ID,
                sourceInfo: null);
        }

        public override Dictionary<string, string> GetDisplayProperties(IInfo info)
        {
            CaseHistoryInfo revision = info as CaseHistoryInfo;
            if (revision == null)
                return null;
            return revision.DisplayProperties;
        }

        public override string GetSubject(IInfo info)
        {
            CaseHistoryInfo revision = info as CaseHistoryInfo;
            if (revision == null)
                return null;
            return revision.Action;
        }

        public override string GetMessage(IInfo info)
        {
            CaseHistoryInfo revision = info as CaseHistoryInfo;
            if (revision == null)
                return null;
            return revision.Notes;
        }

        /// <summary>
        /// Offers the add-note command only for case descriptors; any other descriptor gets null.
        /// </summary>
        public override CMSMenuCommand GetNewMenuCommand(IDDInfoDescriptor infoDes)
        {
            if (!(infoDes is ICaseInfoDescriptor))
                return null;
            return new AddCaseHistoryMenuCommand(infoDes as ICaseInfoDescriptor);
        }

        /// <summary>
        /// Returns an empty list unless the info is a case history record and the descriptor is a
        /// case descriptor; otherwise Open is always the first command.
        /// </summary>
        public override ArrayList GetMenuCommands(IInfo info, IDDInfoDescriptor infoDes)
        {
            CaseHistoryInfo revision = info as CaseHistoryInfo;
            if (revision == null)
                return new ArrayList(0);
            ICaseInfoDescriptor infoDescriptor = infoDes as ICaseInfoDescriptor;
            if (infoDescriptor == null)
                return new ArrayList(0);
            ArrayList list = new ArrayList();
            list.Add(new OpenCaseHistoryMenuCommand(infoDescriptor, revision));
            // Only allow deletion of notes and not system generated audits
            if (!revision.IsAudit)
            {
                // Modification is limited to user-written notes in the same way as deletion.
                list.Add(new ModifyCaseHistoryMenuCommand(infoDescriptor, revision));
                list.Add(new DeleteCaseHistoryMenuCommand(infoDescriptor, revision));
            }
            return list;
        }

        /// <summary>
        /// Audit entries can only be viewed: a launch that is not read-only returns at once for an
        /// audit without showing anything.
        /// </summary>
        public override void OnLaunch(IInfo info, bool readOnly)
        {
            System.Windows.Forms.Form form = null;

            CaseHistoryInfo revision = info as CaseHistoryInfo;
            if (revision == null || (revision.IsAudit && !readOnly))
                return;

            // Read-only launches use the plain note form. Editing uses the wizard, which needs the
            // owning case looked up by CaseId.
            if (readOnly)
            {
                CaseNoteForm caseNoteForm = new CaseNoteForm();
                caseNoteForm.Note = revision;
                form = caseNoteForm;
            }
            else
            {
                CaseNoteWizard noteWizard = new CaseNoteWizard();
                noteWizard.CaseDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(revision.CaseId);
                noteWizard.Note = revision;
                form = noteWizard;
            }
            // Both paths end in one modal dialog centred on its parent, and the call blocks until
            // that dialog closes.
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            form.ShowDialog();
        }

        /// <summary>
        /// Saves the follow-up through the case history session and broadcasts a case UPDATE
        /// notification only when the save reports success; the session's result is returned
        /// unchanged.
        /// </summary>
        public override bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            bool retVal = BusinessAdapter.Instance.CaseHistory.SetFollowUp(followUpInfo, userInfo);
            if (retVal)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
            }

            return retVal;
        }

        /// <summary>
        /// Counterpart of SetFollowUp for removal, with the same notification sent only on success.
        /// </summary>
        public override bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            bool retVal = BusinessAdapter.Instance.CaseHistory.RemoveFollowUp(followUpInfo, userInfo);
            if (retVal)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
            }

            return retVal;
        }
    }
}
