/*
 * Supplies document-based activities to the activity views through the AActivitySource contract,
 * with a small plugin class that hands out the source type. Loading runs in two steps: GetObjects
 * for a descriptor collects permitted activity item IDs with dates, and GetObjects for a list of
 * items fetches the documents and wraps each in an ActivityInfo. The remaining members cover
 * display properties, subject, menu commands, opening a document and follow-up changes. Setting or
 * removing a follow-up publishes a document UPDATE notification when the business call succeeds,
 * the kind of event the event sink's update path handles.
 */
namespace CMS.Ui.Case.Digest
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections;   // to allow the legacy code
    using CMS.Ui.Doc;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Util;

    using CMS.Config;
    using CMS.Util;
    using CMS.Business.DataDriven;
    using CMS.Business.Util;
    using CMS.Business.Doc;
    using CMS.Business.Client;
    using CMS.Business.Case;
    using CMS.Business.FollowUp;
    using CMS.Business.User;
    using CMS.Business.Plugin;
    using CMS.Business.Notification;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Archive;
    using CMS.Ui.Notification;
    using CMS.Ui.Doc.Controller;
    using CMS.Ui.Doc.Images;

	public class ArchiveActivitySourcePlugin : IActivitySourcePlugin
	{
		/// <summary>
		/// Returns an instance of the class managing the Archive System.
		/// </summary>
		public Type PluginInstance
		{
			// Returns the source type rather than an instance, so constructing it falls to the
			// caller.
			get { return typeof(ArchiveActivitySource); }
		}
	}
   
	public class ArchiveActivitySource : AActivitySource
	{
        #region Fields

        /// <summary>
        /// Passed to the base constructor as this source's name.
        /// </summary>
        private static string NAME = "Documents";

        #endregion Fields

        #region Constructor

		public ArchiveActivitySource() : base(NAME, "oe.doc")
		{
		}

        #endregion Constructor

        #region Public Properties

        public override string NotifyClass
        {
            // The notification class is given as the description text of the DOCUMENT enum value,
            // not its member name.
            get { return EnumUtil.GetDescription(NotificationClass.DOCUMENT); }
        }

        #endregion Properties

        #region Public Methods

        public override bool Supports(IDDInfoDescriptor infoDes)
        {
            // Documents are offered for every descriptor kind.
            return true;
        }

        public override bool IsSource(IInfo info)
        {
            return (info is IDocumentInfo);
        }
		
        public override bool HasInfo(IInfo info, int infoId)
        {
            // Non-documents never belong to a descriptor; a document does when its InfoID equals
            // the descriptor ID.
            IDocumentInfo docInfo = info as IDocumentInfo;
            if (docInfo == null)
            {
                return false;
            }

            return (docInfo.InfoID == infoId);
        }


        public override bool Matches(IInfo infoA, IInfo infoB)
        {
            // Identity is decided by ID alone; neither argument may be null.
            return (infoA.ID == infoB.ID);
        }

        public override Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible)
        {
            // The descriptor itself always comes first, so it wins over its cases when an item
            // appears under both.
            List<IDDInfoDescriptor> infoList = new List<IDDInfoDescriptor>();
            infoList.Add(infoDes);

            if (infoDes is IClientInfoDescriptor)
            {
                // For a client, its cases are searched too, but only when matter-view activities
                // are shown.
                if (isMatterViewActivitiesVisible)
                    infoList.AddRange(DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoDes.ID));
            }

            Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> activityItemWithInfo = new Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>>();
                        
            foreach (IDDInfoDescriptor info in infoList)
            {
                // Descriptors the logged-on user has no permission for contribute nothing.
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, info))
                {
                    continue;
                }

                Dictionary<int, DateTime> dic = (DocumentMgmtSessionSingleton.MasterSession as IActivityMgmtSession).GetActivityItems(info);

                // An item ID already collected under an earlier descriptor is skipped, so the
                // first descriptor it was found under is kept.
                dic.Where(x => !activityItemWithInfo.ContainsKey(x.Key)).ToList().ForEach(x => activityItemWithInfo.Add(x.Key, new Tuple<DateTime, IDDInfoDescriptor>(x.Value,info)));
            }

            return activityItemWithInfo;
        }

        public override List<ActivityInfo> GetObjects(List<ActivityItem> ids)
        {
            List<ActivityInfo> infos = new List<ActivityInfo>();
            IActivityMgmtSession session = DocumentMgmtSessionSingleton.MasterSession as IActivityMgmtSession;

            // All documents are fetched in one session call for the requested IDs.
            foreach (IDocumentInfo documentInfo in session.GetActivityItems(ids.Select(x=>x.Id)?.ToList()))
            {
                // Each document is paired with the descriptor recorded in its request item, or
                // null when no request item carries its ID.
                infos.Add(MakeActivity(documentInfo, ids.Where(x => x.Id == documentInfo.ID)
                    .FirstOrDefault()?.ActiveItemDescriptor?.Item2));
            }

            return infos;
        }

        public override ArrayList GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
          
            FollowUpIterator iter = BusinessAdapter.Instance.Document.GetFollowUps(userInfo, start, end);
            // A null iterator yields an empty list instead of null.
            if (iter == null)
            {
                return new ArrayList(0);
            }

            // The documents are read out in one go and the iterator released before conversion.
            ArrayList documents = iter.GetAllAndRelease();

            ArrayList activities = new ArrayList(documents.Count);
            foreach (IDocumentInfo document in documents)
            {
                activities.Add(MakeActivity(document));
            }

            return activities;
        }

        public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
        {
            IDocumentInfo document = info as IDocumentInfo;
            if (document == null)
            {
                return null;
            }

            IUserInfo userInfo = null;
            if (document.Owner == -1 && document.Owner == DocumentHelper.NO_OWNER_ID)
            {
                userInfo = UserInfo.EmptyUser;
            }
            else
            {
                userInfo = BusinessAdapter.Instance.User.GetUserByID(document.Owner);
            }

            // The activity date is the creation time in local time, or the modified time when the
            // cms.activity.doc.modified setting is true, which defaults to false.
            var date = document.Created.ToLocalDt();
            if (CMSConfigurationSettings.GetConfigBoolean("cms.activity.doc.modified",false)) {
                date = document.Modified;
            }

            // The icon index comes from the document's image type, and the owner ID from the
            // looked-up user.
            return new ActivityInfo(document, document.Name,
                date, this, DocumentImageUtil.GetImageIndex(document), userInfo.ID, infoDescriptor);
        }

        public override Dictionary<string, string> GetDisplayProperties(IInfo info)
        {
            IDocumentInfo document = info as IDocumentInfo;
            if (document == null)
            {
                return null;
            }

            // Starts from the document's standard properties; entries added below overwrite keys
            // with the same name.
            Dictionary<string, string> props = DocumentController.GetDisplayProperties(document)     ; 

            // An Owner entry is written only when a user is found with a non-empty friendly name.
            if (document.Owner != -1 || document.Owner != DocumentHelper.NO_OWNER_ID)
            {
                IUserInfo userInfo = BusinessAdapter.Instance.User.GetUserByID(document.Owner);
                if (userInfo != null && userInfo.FriendlyName != string.Empty)
                {
                    props["Owner"] = userInfo.FriendlyName;
                }
            }

            // Descriptor attributes are first read from the session cache for the document's model
            // and info ID.
            var attrs = EntityUtil.Instance.Session.GetDescriptors(document.ModelId, document.InfoID);
            if (attrs == null || attrs.Count == 0)
            {         
                // On a cache miss the info ID is tried as a client, then as a case, and the
                // computed attributes are stored back into the cache.
                IClientInfo cInfo = ClientMgmtSessionSingleton.Session.GetClientByID(document.InfoID);
                if (cInfo != null) {
                    attrs = EntityUtil.GetDescriptorAttributes(cInfo);
                    EntityUtil.Instance.Session.SetDescriptors(cInfo, attrs);
                } else { 
                    var caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(document.InfoID);
                    if (caseInfo != null) {
                        attrs = EntityUtil.GetDescriptorAttributes(caseInfo as IDataDrivenInfo);
                        EntityUtil.Instance.Session.SetDescriptors(caseInfo as IDataDrivenInfo, attrs);
                    }
                }
           }

            if (attrs == null || attrs.Count == 0)
            {
                return props;
            }

            // Only attributes flagged SummaryDisplay are shown, keyed by attribute name.
            foreach (IDataDrivenEntityDescriptorAttribute ddAttr in attrs)
            {
                if (ddAttr.SummaryDisplay)
                {
                    props[ddAttr.Name] = ddAttr.Value;
                }
            }

            return props;
        }

        public override string GetSubject(IInfo info)
        {
            if (!(info is IDocumentInfo))
            {
                return string.Empty;
            }

            return info.Name;
        }

        public override string GetMessage(IInfo info)
        {
            return string.Empty;
        }

        public override CMSMenuCommand GetNewMenuCommand(IDDInfoDescriptor infoDes)
        {
            // Documents offer no command for creating a new activity.
            return null;
        }

        public override ArrayList GetMenuCommands(IInfo info, IDDInfoDescriptor infoDes)
        {
            IDocumentInfo document = info as IDocumentInfo;
            if (document == null)
            {
                return null;
            }

            // The document is wrapped with the current descriptor so the factory returns the
            // commands for the activity context.
            return new ArrayList(DocumentMenuCommandFactory.Instance.GetMenuCommands(new InfoDocument(infoDes, document), DocumentMenuCommandsContext.ACTIVITY));
        }

        public override void OnLaunch(IInfo info, bool readOnly)
        {
            IDocumentInfo document = info as IDocumentInfo;
            if (info == null)
            {
                return;
            }

            ArchiveHelper.OpenDocument(document);
        }

        public override bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            // The UPDATE event is raised only after the business call succeeds, so a failure
            // leaves the view as it was.
            bool successful = BusinessAdapter.Instance.Document.SetFollowUp(followUpInfo, userInfo);
            if (successful)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, 
                    NotificationType.UPDATE, followUpInfo));
            }

            return successful;
        }

        public override bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            // Same pattern as SetFollowUp: notify only on success.
            bool successful = BusinessAdapter.Instance.Document.RemoveFollowUp(followUpInfo, userInfo);
            if (successful)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, 
                    NotificationType.UPDATE, followUpInfo));
            }

            return successful;
        }

        #endregion Public Methods
	}
}
