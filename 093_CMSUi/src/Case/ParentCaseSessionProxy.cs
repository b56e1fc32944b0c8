#region
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using CMS.Business.Case;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Notification;

#endregion

namespace CMS.Ui.Case
{
    using DataDriven = CMS.Business.DataDriven;

    public class ParentCaseSessionProxy: UiEventSink, IParentCaseMgmtSession
	{
        /// <summary>
        /// Target of the forwarded calls; create, update, delete and the searches go straight to
        /// it.
        /// </summary>
        private IParentCaseMgmtSession remoteSession = null;
        /// <summary>
        /// Data-driven session used to bulk-load descriptors, resolved once in the constructor.
        /// </summary>
        private IDataDrivenCaseMgmtSession ddSession = null;

        /// <summary>
        /// True means every descriptor is loaded, and AddCaseDesToCache creates client lists as
        /// needed. False means only client lists fetched through GetCaseDescriptorsByClientID
        /// exist.
        /// </summary>
        private bool _cachedAll = true;

        /// <summary>
        /// Full ICaseInfo objects keyed by case ID, read and written under rwLock in
        /// GetCaseByCaseID and OnUiEvent.
        /// </summary>
        private Hashtable cache = new Hashtable();
        private ReaderWriterLock rwLock = null;

        private Dictionary<int, DataDriven.ICaseInfoDescriptor> idToCaseDescDict = null;
        /// <summary>
        /// Per-client descriptor lists; a missing key means that client's list has not been loaded,
        /// not that the client has no cases.
        /// </summary>
        private Dictionary<int, List<DataDriven.ICaseInfoDescriptor>> clientIdToCaseDesList = null;

		public ParentCaseSessionProxy(IParentCaseMgmtSession remoteSession, SynchronizationContext context) : base(context)
		{
            rwLock = new ReaderWriterLock();
			this.remoteSession = remoteSession;

            this.idToCaseDescDict = new Dictionary<int, DataDriven.ICaseInfoDescriptor>();
            this.clientIdToCaseDesList = new Dictionary<int, List<DataDriven.ICaseInfoDescriptor>>();

            // Get DD Session to retrieve the case descriptors
            ddSession = (IDataDrivenCaseMgmtSession)SessionResolver.Resolve(typeof(IDataDrivenCaseMgmtSession), "DataDrivenMgmtSession");

            // Defaults to false, so without the setting the descriptor indexes start empty.
            _cachedAll = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.cache.cases", false);
            // pre-cache all case descriptors.
            if (_cachedAll)
            {
                List<DataDriven.ICaseInfoDescriptor> caseDesList = ddSession.GetAllCaseDescriptors();
                foreach (DataDriven.ICaseInfoDescriptor caseDes in caseDesList)
                {
                    AddCaseDesToCache(caseDes);
                }
            }
            // Register for updates to the cache
            Ui.Util.BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.ALL, Priority.Normal);
        }

        /// <summary>
        /// Skips null descriptors and the invalid ID. Dictionary.Add throws on an ID already
        /// present, so a known case must be removed first, as UpdateCaseDesCache does. Example:
        /// with _cachedAll false and no list for client 7, a client-7 descriptor lands only in the
        /// ID index. With _cachedAll true, a list for client 7 is created and the descriptor
        /// appended to it.
        /// </summary>
        private void AddCaseDesToCache(DataDriven.ICaseInfoDescriptor caseDes)
        {
            if (caseDes == null || caseDes.ID == InfoBase.INVALID_ID)
                return;

            idToCaseDescDict.Add(caseDes.ID, caseDes);
            if (_cachedAll == false)
            {
                if (clientIdToCaseDesList.ContainsKey(caseDes.ClientId) == false)
                    return;
            }
            else
            {
                if (clientIdToCaseDesList.ContainsKey(caseDes.ClientId) == false)
                    clientIdToCaseDesList.Add(caseDes.ClientId, new List<DataDriven.ICaseInfoDescriptor>());
            }
            List<DataDriven.ICaseInfoDescriptor> caseDesList = clientIdToCaseDesList[caseDes.ClientId];
            caseDesList.Add(caseDes);

        }

        /// <summary>
        /// Entries are matched by case ID in every client list, so a fresh descriptor for the same
        /// case removes the older one even if the client changed.
        /// </summary>
        private void RemoveCaseDesFromCache(DataDriven.ICaseInfoDescriptor caseDes)
        {
            if (caseDes == null)
                return;

            // Dictionary.Remove on an absent key does nothing, so descriptors that were never
            // cached pass through harmlessly.
            idToCaseDescDict.Remove(caseDes.ID);
            foreach (List<DataDriven.ICaseInfoDescriptor> caseDesList in clientIdToCaseDesList.Values)
                caseDesList.RemoveAll(d => d != null && d.ID == caseDes.ID);
        }

        /// <summary>
        /// Removing before adding lets AddCaseDesToCache use Dictionary.Add without a duplicate-key
        /// exception when a known case changes.
        /// </summary>
        private void UpdateCaseDesCache(DataDriven.ICaseInfoDescriptor caseDes)
        {
            RemoveCaseDesFromCache(caseDes);
            AddCaseDesToCache(caseDes);
        }

#region Overriding interface members

        public bool Create(ref ICaseInfo caseInfo, Business.User.IUserInfo userInfo)
        {
            return remoteSession.Create(ref caseInfo, userInfo);
		}

		public bool Update(ref ICaseInfo caseInfo, Business.User.IUserInfo userInfo)
		{
			return remoteSession.Update(ref caseInfo, userInfo);
		}

		public bool UpdateClosedCase(ref ICaseInfo caseInfo, Business.User.IUserInfo userInfo)
		{
			return remoteSession.UpdateClosedCase(ref caseInfo, userInfo);
		}

        public CMS.DD.Case.Report.Shared.ICaseReport CreateCaseReport(CMS.DD.Case.Report.Shared.ICaseReportQuery query)
		{
			// Report creation is not offered through this proxy; callers get an exception.
			throw new Exception("Not Supported");
		}

        public bool Upgrade(DataDriven.ICaseInfoDescriptor caseDes,
                            DataDriven.Case.IDataDrivenCaseModel newDdModel,
                            out DataDriven.ICaseInfoDescriptor newCaseDes,
                            Business.User.IUserInfo userInfo)
        {
            throw new Exception("Not Supported");
        }

        public bool Upgradable(DataDriven.Case.IDataDrivenCaseModel caseModel)
        {
            return false;
        }

        public ArrayList GetUpgradeTransitions(DataDriven.Case.IDataDrivenCaseModel caseModel)
        {
            return new ArrayList();
        }

        public bool Delete(ICaseInfo caseInfo, Business.User.IUserInfo userInfo, bool deletion = false)
        {
            return remoteSession.Delete(caseInfo, userInfo, false);
        }

        public bool PermanentlyDeleteMatter(ICaseInfo caseInfo, Business.User.IUserInfo userInfo)
        {
            return remoteSession.PermanentlyDeleteMatter(caseInfo, userInfo);
        }

        public void CloseCase(DataDriven.Case.IDataDrivenCaseInfo caseInfo, out DataDriven.Case.IDataDrivenCaseInfo outCase, Business.User.IUserInfo userInfo)
        {
            remoteSession.CloseCase(caseInfo, out outCase, userInfo);
        }

        public bool ReopenCase(DataDriven.ICaseInfoDescriptor caseInfoDes, Business.User.IUserInfo userInfo)
        {
            return remoteSession.ReopenCase(caseInfoDes, userInfo);
        }

        public List<Business.DataDriven.IClientInfoDescriptor> GetClientsOfClosedCases(string category)
        {
            return remoteSession.GetClientsOfClosedCases(category);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetClosedCases(Business.User.IUserInfo userInfo)
        {
            return remoteSession.GetClosedCases(userInfo);
        }

        /// <summary>
        /// The writer lock is taken even on a hit because a miss writes into the Hashtable; the
        /// wait is 360000 ms, six minutes. A remote error or null result returns null and caches
        /// nothing, so the next call asks the remote session again.
        /// </summary>
        public ICaseInfo GetCaseByCaseID(int caseID)
        {
            try
            {
                rwLock.AcquireWriterLock(360000);
                ICaseInfo caseInfo = cache[caseID] as ICaseInfo;
                if (caseInfo == null)
                {
                    caseInfo = remoteSession.GetCaseByCaseID(caseID);
                    if (caseInfo != null)
                        cache[caseInfo.ID] = caseInfo;
                }
                return caseInfo;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to get case by ID - " + caseID, ex);
                return null;
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Not cached; remote errors are logged and turned into null.
        /// </summary>
        public DataDriven.ICaseInfoDescriptor GetCaseByReference(string caseReference)
        {
            try
            {
                return remoteSession.GetCaseByReference(caseReference);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to get case by reference - " + caseReference, ex);
                return null;
            }
        }

        public CaseIterator GetCasesByClientID(int clientID)
        {
            return remoteSession.GetCasesByClientID(clientID);
        }

        /// <summary>
        /// The first request for a client fetches its descriptors from the data-driven session and
        /// stores the list. The stored list instance itself is returned, so later AddCaseDesToCache
        /// and RemoveCaseDesFromCache calls change the same list the caller holds.
        /// </summary>
        public List<DataDriven.ICaseInfoDescriptor> GetCaseDescriptorsByClientID(int clientID)
        {
            if (clientIdToCaseDesList.ContainsKey(clientID) == false)
            {
                clientIdToCaseDesList[clientID] = DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(clientID);
            }
            return clientIdToCaseDesList[clientID];
        }

        /// <summary>
        /// With _cachedAll false, this reloads every descriptor and discards the partial indexes.
        /// The flag is set before the loop so AddCaseDesToCache creates each client list instead of
        /// dropping descriptors for unloaded clients. The result is a new list of the ID index
        /// values, so changing it leaves the cache untouched.
        /// </summary>
        public List<DataDriven.ICaseInfoDescriptor> GetAllCaseDescriptors()
        {
            if (_cachedAll == false)
            {
                List<DataDriven.ICaseInfoDescriptor> caseDesList = ddSession.GetAllCaseDescriptors();
                idToCaseDescDict.Clear();
                clientIdToCaseDesList.Clear();
                _cachedAll = true;
                foreach (DataDriven.ICaseInfoDescriptor caseDes in caseDesList)
                {
                    AddCaseDesToCache(caseDes);
                }
            }

            return new List<DataDriven.ICaseInfoDescriptor>(idToCaseDescDict.Values);
        }

        /// <summary>
        /// A fetched descriptor goes only into the ID index, not into any client list. A null
        /// result is not stored, so an unknown ID is fetched again on every call.
        /// </summary>
        public DataDriven.ICaseInfoDescriptor GetCaseDescriptorById(int caseId)
        {
            if (idToCaseDescDict.ContainsKey(caseId) == false)
            {
                DataDriven.ICaseInfoDescriptor caseDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(caseId);
                if (caseDes != null)
                {
                    idToCaseDescDict[caseId] = caseDes;
                }
                return caseDes;
            }
            else
                return idToCaseDescDict[caseId];
        }

        /// <summary>
        /// Answers only from the ID index, in the order of caseIds; IDs not yet cached are left out
        /// and nothing is fetched.
        /// </summary>
        public List<DataDriven.ICaseInfoDescriptor> GetCaseDescriptors(List<int> caseIds)
        {
            List<DataDriven.ICaseInfoDescriptor> caseDesList = new List<DataDriven.ICaseInfoDescriptor>();
            foreach (int id in caseIds)
            {
                if (idToCaseDescDict.ContainsKey(id))
                    caseDesList.Add(idToCaseDescDict[id]);
            }
            return caseDesList;
        }

        /// <summary>
        /// Always returns an empty list here.
        /// </summary>
        public List<DataDriven.ICaseInfoDescriptor> GetCasesForUser(int userId)
        {
            return new List<DataDriven.ICaseInfoDescriptor>();
        }

        public int GetCaseCount(int clientID)
        {
            return remoteSession.GetCaseCount(clientID);
        }

        public bool UpdateUndertaking(ICaseInfo caseInfo, CMS.Business.Case.Undertakings undertaking)
        {
            return remoteSession.UpdateUndertaking(caseInfo, undertaking);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetCasesByName(string name)
        {
            return remoteSession.GetCasesByName(name);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetCasesByDate(System.DateTime date)
        {
            return remoteSession.GetCasesByDate(date);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetCasesByReference(string reference)
        {
            return remoteSession.GetCasesByReference(reference);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetCasesByLastActivity(System.DateTime lastActivityDate,
                                                                        int? clientID,
                                                                        bool includeClosedCases)
        {
            return remoteSession.GetCasesByLastActivity(lastActivityDate, clientID, includeClosedCases);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetCasesBefore(System.DateTime beforeDate)
        {
            return remoteSession.GetCasesBefore(beforeDate);
        }

        public List<DataDriven.ICaseInfoDescriptor> GetCasesAfter(System.DateTime afterDate)
        {
            return remoteSession.GetCasesAfter(afterDate);
        }

        public CaseIterator GetAllCases()
        {
            return remoteSession.GetAllCases();
        }
#endregion

        /// <summary>
        /// Any case notification drops that case's full object, so the next GetCaseByCaseID reloads
        /// it. CREATE and UPDATE replace the cached descriptor. Every other type, such as DELETE,
        /// removes it from the ID index and from all client lists. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        public override void OnUiEvent(ObjectEventArgs e)
        {
            DataDriven.ICaseInfoDescriptor caseDes = e.EventObject as DataDriven.ICaseInfoDescriptor;

            try
            {
                // Same writer lock as GetCaseByCaseID, so an eviction cannot interleave with a
                // lookup that is filling the Hashtable.
                rwLock.AcquireWriterLock(360000);
                if (cache.ContainsKey(caseDes.ID))
                    cache.Remove(caseDes.ID);

                switch (e.EventType)
                {
                    case NotificationType.CREATE:
                    case NotificationType.UPDATE:
                        UpdateCaseDesCache(caseDes);
                        break;
                    default:
                        RemoveCaseDesFromCache(caseDes);
                        break;
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to update case cache", ex);
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }


        #region IParentCaseMgmtSession Members


        public bool MoveChildMatter(int parentId, ref ICaseInfo childCaseInfo, Business.User.IUserInfo userInfo)
        {
            return remoteSession.MoveChildMatter(parentId, ref childCaseInfo, userInfo);
        }
		#endregion
	}
}
