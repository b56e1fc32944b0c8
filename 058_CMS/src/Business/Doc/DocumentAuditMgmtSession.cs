using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Audit;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Doc;
using CMS.Shared;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Mgmt Session for DocumentHistory.
    /// </summary>
    public class DocumentAuditMgmtSession : AMgmtSession, IDocumentAuditMgmtSession
	{
        #region Constructors

        public DocumentAuditMgmtSession() : base() { }

        #endregion

        #region Properties

        public override string Name
        {
            get { return "DocumentAuditMgmtSession"; }
        }

        #endregion

        #region IComponentStartup methods

        /// <summary>
        /// Only reads the data tier instance so that its storage is set up during phase one; the
        /// local variable is otherwise unused.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            // Ensure that the DataTier has its IStorage available.
            DocumentAuditDataTier dummyDocumentHistoryDataTier = DocumentAuditDataTier.Instance;

            return true;
        }

        #endregion

        #region IDocumentAuditMgmtSession Methods

        /// <summary>
        /// Add a given Document History info to the database.
        /// </summary>
        /// <param name="documentHistory"></param>
        public void AddDocumentHistory(IDocumentAuditInfo documentHistory)
        {
            // A null record is logged and ignored rather than thrown, and store failures are
            // logged and swallowed, so callers never see an error from this method.
            if (documentHistory == null)
                CMSLogger.Logger.Warn("DocumentHistoryMgmtSession: A valid Document History reference must be supplied.");
            else
            {
                try
                {
                    DocumentAuditDataTier.Instance.Create(documentHistory);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }
        }
    
        /// <summary>
        /// Get a List of all Document History records for the given Document.
        /// </summary>
        /// <param name="documentId"></param>
        public List<IDocumentAuditInfo> GetDocumentHistory(Int32 documentId)
        {
            // Only -1 is treated as no document; other invalid ids go on to the store.
            if (documentId == -1)
            {
                CMSLogger.Logger.Warn("DocumentHistoryMgmtSession: The Document reference is null.");
                return null;
            }

            // On any store failure null is returned, so callers must handle null as well as an
            // empty list.
            try
            {
                List<IDocumentAuditInfo> documentHistory = DocumentAuditDataTier.Instance.FindByDocumentID(documentId);
                // The result is sorted in place with DocumentHistoryComparer before it is
                // returned, so callers get it already ordered.
                documentHistory.Sort(new DocumentHistoryComparer());

                return documentHistory;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }
        /// <summary>
        /// Get a List of all Document History records for the given User, the given Time Period.
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public List<IDocumentAuditInfo> GetDocumentHistory(IUserInfo userInfo,  DateTime from, DateTime to)
        {
           // A null user gives null, the same result as a store failure.
           if (userInfo == null)
            {
                CMSLogger.Logger.Warn("DocumentHistoryMgmtSession: The User reference is null.");
                return null;
            }

            try
            {
                List<IDocumentAuditInfo> documentHistory = DocumentAuditDataTier.Instance.FindByUserID(userInfo.ID, from, to);
                documentHistory.Sort(new DocumentHistoryComparer());

                return documentHistory;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }
        /// <summary>
        /// Get a Dictionary with key UserId and Value = COunt of Documents prepared by that User
        /// </summary>
        /// <param name="infoDes"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="theseUsersOnly"></param>
        /// <returns></returns>
        public Dictionary<Int32, Int32> GetUserDocumentCounts(IDDInfoDescriptor infoDes, DateTime from, DateTime to, List<IUserInfo> theseUsersOnly)
        {
            // The from and to range and the user filter go to the data tier unchecked; only a null
            // descriptor is rejected, and failures return null.
            if (infoDes == null)
            {
                CMSLogger.Logger.Warn("DocumentHistoryMgmtSession: The Case reference is null.");
                return null;
            }

            try
            {
                return DocumentAuditDataTier.Instance.GetUserDocumentCounts ( infoDes,  from,  to, theseUsersOnly);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }
        #endregion
    }
}
