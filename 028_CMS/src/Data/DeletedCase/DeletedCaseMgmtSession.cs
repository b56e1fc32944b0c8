using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Data.DeletedCase
{
    /// <summary>
    /// Singleton class for holding reference to shared DeletedCaseMgmtSession
    /// </summary>
    public class DeletedCaseMgmtSessionSingleton
    {
        /// <summary>
        /// static holding the shared DeletedCaseMgmtSession
        /// </summary>
        private static DeletedCaseMgmtSession _instance = null;

        /// <summary>
        /// Hiding the internal reference to shared DeletedCaseMgmtSession.
        /// </summary>
        public static DeletedCaseMgmtSession Session
        {
            get
            {
                if (_instance == null)
                {
                    // The check and the assignment are not locked, so concurrent first calls can
                    // each resolve a session; the last assignment wins.
                    _instance = (DeletedCaseMgmtSession)SessionResolver.Resolve(typeof(DeletedCaseMgmtSession), "DeletedCaseMgmtSession");
                }

                return _instance;
            }
        }
    }

    /// <summary>
    /// Manages deleted Cases
    /// </summary>
    public class DeletedCaseMgmtSession : AMgmtSession
    {
        #region Methods

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeletedCaseMgmtSession()
        {
        }

        /// <summary>
        /// Name of the MgmtSession component
        /// </summary>
        public override string Name
        {
            get { return "DeletedCaseMgmtSession"; }
        }

        /// <summary>
        /// Performs load configuration at startup, phase 2. During this phase, the system is functional and all 
        /// the componments are also functional
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        public override bool ComponentStartupPhase2()
        {
            // The data session is attached in phase 2, so Delete and GetAllDeletedCases depend on
            // startup having reached this phase.
            this.dataSession = DeletedCaseDataSession.Instance;

            return true;
        }

        /// <summary>
        /// Permanently Delete a Case and its Archives
        /// </summary>
        /// <param name="caseInfo">the Case to delete</param>
        /// <param name="userInfo">the user performing the action</param>
        /// <returns>true if the operation succeeded, false otherwise</returns>
        public bool Delete(CaseInfo caseInfo, IUserInfo userInfo)
        {
            if (caseInfo == null)
            {
                CMSLogger.Logger.Warn("A valid will object must be passed for Delete");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }

            try
            {
                // When caseInfo is not a DataDrivenCaseInfo, the as cast gives null and the next
                // line throws; the catch below turns that into a false result.
                var casenfo = caseInfo as CMS.Business.DataDriven.Case.DataDrivenCaseInfo;
                // Database rows are deleted before the folders, so a folder failure leaves the
                // rows already gone and the method returns false.
                this.dataSession.Delete(caseInfo.ID, casenfo.CaseModel.SqlName);

                List<string> archivepaths = ServerDocumentHelper.MakeArchivePaths(caseInfo.ClientId, caseInfo.ID);
                foreach (string path in archivepaths)
                {
                    if (Directory.Exists(path) == true)
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(path);
                        // Read-only and other attributes are cleared first, because
                        // Directory.Delete fails on read-only entries.
                        directoryInfo.Attributes = FileAttributes.Normal;
                        // The search covers every subfolder and file, so nested read-only items
                        // are cleared as well before the recursive delete.
                        foreach (FileSystemInfo fInfo in directoryInfo.GetFileSystemInfos("*", SearchOption.AllDirectories))
                        {
                            fInfo.Attributes = FileAttributes.Normal;
                        }
                        Directory.Delete(path, true);
                    }
                }

                // History is recorded only once the rows and folders are gone, so a failure
                // earlier in the method leaves no history entry.
                CaseHistoryMgmtSession caseHistoryMgmtSession =
                        (CaseHistoryMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(CaseHistoryMgmtSession),
                                                                                          "CaseHistoryMgmtSession");

                // The reference is added to the notes only when it is not empty, e.g. "Case
                // Name:Smith; Reference:R1".
                string notes = caseInfo.Reference.Length > 0
                                   ? string.Format("Case Name:{0}; Reference:{1}", caseInfo.Name, caseInfo.Reference)
                                   : string.Format("Case Name:{0}", caseInfo.Name);

                var history = new CMS.Business.DataDriven.Case.CaseHistoryInfo()
                                  {
                                      CaseId = caseInfo.ID,
                                      User = userInfo,
                                      Action = "Permanently Deleted",
                                      Notes = notes
                                  };
                caseHistoryMgmtSession.AddCaseHistory(history);

                return true;
            }
            catch (Exception ex)
            {
                // Every failure is logged at warn level and reported only as false, so callers
                // cannot see which step failed.
                CMS.Business.Util.CMSLogger.Logger.Warn(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Find all the Deleted Cases.
        /// </summary>
        /// <returns></returns>
        public CaseIterator GetAllDeletedCases()
        {
            try
            {
                return (new CaseIterator(this.dataSession.FindAll()));
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                // When the query fails an empty iterator is returned, so callers see no deleted
                // cases rather than an error.
                return (new CaseIterator(new ArrayList(0)));
            }
        }

        #endregion

        #region Attributes

        /// <summary>
        /// The deleted case data session 
        /// </summary>
        private DeletedCaseDataSession dataSession = null;

        #endregion
    }
}
