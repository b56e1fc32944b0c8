/*
 * Front for case storage that hands each call to a CaseSqlDataSession created in the constructor
 * and reached through the shared Instance. The write methods wrap the inner call so any exception
 * is logged and rethrown, while the finders, the count and the report call pass straight through.
 * Create gives new cases an id first, and Delete chains the clean-up of access rows, template-user
 * rows, the delete hook and user-case links after the case itself is removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Data.Relations;
using CMS.DD.Case.Report.Shared;

namespace CMS.Data.Case
{
    public class CaseDataSession : ICaseDataSession
    {
        private static CaseDataSession instance = new CaseDataSession();

        public static CaseDataSession Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Always a CaseSqlDataSession, set once in the constructor; UpdateUndertaking depends on
        /// that when it casts.
        /// </summary>
        private ICaseDataSession innerSession = null;

        protected CaseDataSession()
        {
            innerSession = new CaseSqlDataSession();
        }

        public ICaseReportQueryResult CreateCaseReport(ICaseReportDataQuery dataQuery)
        {
            return innerSession.CreateCaseReport(dataQuery);
        }

        public ICaseInfo Create(ICaseInfo caseInfo, IUserInfo userInfo)
        {
            try
            {
                // A case marked invalid or unpersisted gets a fresh id from UidGenerater before
                // the inner create, so the inner session receives a real id.
                if (caseInfo.ID == CaseInfo.INVALID_CASE_ID || caseInfo.ID == CaseInfo.UNPERSISTED_CASE_ID)
                {
                    caseInfo.ID = UidGenerater.Instance.GetUid();
                }
                caseInfo = innerSession.Create(caseInfo, userInfo);
                // The trim to NAME_LENGTH runs after the inner call and applies to the object
                // returned: if NAME_LENGTH were 50, a 60-character name would come back as its
                // first 50 characters.
                if (caseInfo.Name.Length > CaseSqlDataSession.NAME_LENGTH)
                {
                    caseInfo.Name = caseInfo.Name.Substring(0, CaseSqlDataSession.NAME_LENGTH);
                }
                return caseInfo;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to create data driven case.", e);
                throw;
            }
        }

        public void Delete(int caseID)
        {
            try
            {
                innerSession.Delete(caseID);
                // Access rows are cleared only after the inner delete succeeds. A false return
                // from Clear is logged as a warning and the rest of the clean-up still runs, but
                // an exception from any later step is logged and rethrown with the earlier steps
                // already done.
                if (!ACLAuthorisationDataSession.Instance.Clear(caseID))
                {
                    CMSLogger.Logger.Warn("Failed to remove the Authorisation for the Case: " + caseID.ToString());
                }
                TemplateUserDataSession.Instance.Delete(caseID);
                CaseDeleteHook.Instance.OnDelete(caseID);
                UserCaseDataSession.Instance.DeleteByCaseID(caseID);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }


        // Update the general case data
        // caseInfo - Case data object
        public void Update(ref ICaseInfo caseInfo)
        {
            try
            {
                innerSession.Update(ref caseInfo);
                if (caseInfo.Name.Length > CaseSqlDataSession.NAME_LENGTH)
                {
                    caseInfo.Name = caseInfo.Name.Substring(0, CaseSqlDataSession.NAME_LENGTH);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        public void UpdateClosedCase(ref ICaseInfo caseInfo)
        {
            try
            {
                innerSession.UpdateClosedCase(ref caseInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        public bool UpdateUndertaking(int caseID, Undertakings undertaking)
        {
            try
            {
                // The if/else returns the inner result unchanged; exceptions are logged and
                // rethrown as in the other writes.
                bool result = (innerSession as CaseSqlDataSession).UpdateUndertaking(caseID, undertaking);
                if (!result)
                {
                    return false;
                }
                return true;

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// storageLocation defaults to an empty string and is passed on as given.
        /// </summary>
        public void Close(int id, string storageLocation = "")
        {
            try
            {
                innerSession.Close(id, storageLocation);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        public void Reopen(int id)
        {
            try
            {
                innerSession.Reopen(id);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        public int GetCaseCount(int clientID)
        {
            return innerSession.GetCaseCount(clientID);
        }

        public CaseInfo FindByPrimaryKey(int caseID, bool includeDeleted = false)
        {
            return innerSession.FindByPrimaryKey(caseID, includeDeleted);
        }

        public ArrayList FindByClientID(int clientID)
        {
            return innerSession.FindByClientID(clientID);
        }

        public ArrayList FindByName(string name)
        {
            return innerSession.FindByName(name);
        }

        public ArrayList FindAll()
        {
            return innerSession.FindAll();
        }

        public ICaseInfoDescriptor GetCaseByReference(string reference)
        {
            return innerSession.GetCaseByReference(reference);
        }

        public List<ICaseInfoDescriptor> FindCasesBefore(DateTime beforeDate)
        {
            return innerSession.FindCasesBefore(beforeDate);
        }

        public ArrayList FindCaseContactIDs()
        {
            return innerSession.FindCaseContactIDs();
        }

        public ArrayList FindAllCasesForModels(List<IDataDrivenCaseModel> modelList)
        {
            return innerSession.FindAllCasesForModels(modelList);
        }
    }
}
