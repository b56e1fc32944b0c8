/*
 * Passes diary entry calls through to a SQL-backed session that the private constructor creates,
 * and adds logging, error wrapping and enrichment on top. Most write and find methods catch any
 * exception, log it and rethrow it as a CMSException built from the original exception's text.
 * Entries returned by FindByPrimaryKey and the FindAll overloads go through MakeDiaryEntryInfo.
 * That method swaps in full user records from UserDataSession and loads attachments and follow-up
 * data from their own sessions. Delete also removes the follow-up stored under the entry id, and a
 * few pass-through methods have no try block, so their exceptions reach callers unchanged.
 */
using CMS.Business.Diary;
using CMS.Business.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Relations;
using CMS.Data.User;
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Data.FollowUp;
using CMS.Business.DataDriven;

namespace CMS.Data.Diary
{
    /// <summary>
    /// Singleton: the only instance is the static field at the bottom of the class, built by the
    /// private constructor when the class is first used.
    /// </summary>
    public class DiaryEntryDataSession : IDiaryEntryDataSession
    {
        /// <summary>
        /// Returns the one shared instance, so every caller shares the same inner SQL session
        /// object.
        /// </summary>
        public static DiaryEntryDataSession Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// the inner session
        /// </summary>
        private IDiaryEntryDataSession innerSession = null;

        /// <summary>
        /// private constructor for singleton pattern
        /// </summary>
        private DiaryEntryDataSession()
        {
            // The inner session is always the SQL implementation, and every interface call below
            // ends up there.
            innerSession = new DiaryEntrySqlDataSession();
        }

        /// <summary>
        /// Has no try block, so any exception from the inner session reaches the caller unwrapped
        /// and unlogged.
        /// </summary>
        public List<int> GetAllAppointmentIds()
        {
            return innerSession.GetAllAppointmentIds();
        }

        #region IDiaryEntryDataSession Members

        /// <summary>
        /// Because the parameter is passed by ref, whatever the inner session does to the reference
        /// (such as setting an ID) is seen by the caller.
        /// </summary>
        public void Create(ref DiaryEntryInfo diaryEntryInfo)
        {
            try
            {
                innerSession.Create(ref diaryEntryInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Only the text of the caught exception (type, message and stack trace) goes into
                // the new CMSException, not the exception object itself.
                throw new CMSException(e.ToString());
            }
        }

        public void CreateForNewRecipient(ref DiaryEntryInfo diaryEntry, int linkID, ArrayList originalIDS, int recipientCount)
        {
            try
            {
                innerSession.CreateForNewRecipient(ref diaryEntry, linkID, originalIDS, recipientCount);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        public void Delete(int id)
        {
            try
            {
                // The entry is deleted before its follow-up; if the follow-up delete throws, the
                // entry is already gone and the caller still gets a CMSException.
                innerSession.Delete(id);

                //Remove the follow up information
                FollowUpDataSession.Instance.Delete(id, "oe.appointment");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        public void DeleteForRecipient(
            int diaryEntryID, int userID, int linkID,
            List<ICaseInfoDescriptor> attachedCases, List<IClientInfoDescriptor> attachedClients,
            List<IDDInfoDescriptor> attachedContacts, List<IDocumentInfoDescriptor> attachedDocuments,
            int loggedOnUserID)
        {
            try
            {
                innerSession.DeleteForRecipient(diaryEntryID, userID, linkID, attachedCases, attachedClients,
                    attachedContacts, attachedDocuments, loggedOnUserID);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        public void Update(ref DiaryEntryInfo diaryEntryInfo)
        {
            try
            {
                innerSession.Update(ref diaryEntryInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        /// <summary>
        /// Unlike the finders below, this returns the inner session's descriptor as is, with no
        /// enrichment or error wrapping.
        /// </summary>
        public IAppointmentInfoDescriptor GetDescriptor(int id)
        {
            return innerSession.GetDescriptor(id);
        }

        public DiaryEntryInfo FindByPrimaryKey(int diaryEntryID)
        {
            try
            {
                // A missing entry comes back as null and skips enrichment, so callers must check
                // for null.
                DiaryEntryInfo info = innerSession.FindByPrimaryKey(diaryEntryID);
                if (info != null)
                {
                    MakeDiaryEntryInfo(ref info);
                }

                return info;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        public ArrayList FindAll(IUserInfo userInfo, DateTime date)
        {
            try
            {
                ArrayList appointmentList = innerSession.FindAll(userInfo, date);
                // Enrichment sets properties on the objects the list already holds, so the
                // returned list shows the changes; elements that are not DiaryEntryInfo are left
                // untouched. Each entry costs several extra lookups, for users, four attachment
                // kinds and its follow-up.
                for (int i = 0; i < appointmentList.Count; i++)
                {
                    DiaryEntryInfo info = appointmentList[i] as DiaryEntryInfo;
                    if (info != null)
                    {
                        MakeDiaryEntryInfo(ref info);
                    }
                }
                return appointmentList;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        public ArrayList FindAll(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                ArrayList appointmentList = innerSession.FindAll(userInfo, start, end);
                for (int i = 0; i < appointmentList.Count; i++)
                {
                    DiaryEntryInfo info = appointmentList[i] as DiaryEntryInfo;
                    if (info != null)
                    {
                        MakeDiaryEntryInfo(ref info);
                    }
                }
                return appointmentList;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        /// <summary>
        /// Same as the user-scoped overload but not limited to one user; results are enriched in
        /// the same way.
        /// </summary>
        public ArrayList FindAll(DateTime start, DateTime end)
        {
            try
            {
                ArrayList appointmentList = innerSession.FindAll(start, end);
                for (int i = 0; i < appointmentList.Count; i++)
                {
                    DiaryEntryInfo info = appointmentList[i] as DiaryEntryInfo;
                    if (info != null)
                    {
                        MakeDiaryEntryInfo(ref info);
                    }
                }
                return appointmentList;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        /// <summary>
        /// Returns only dates, so no enrichment is done here.
        /// </summary>
        public List<DateTime> FindDatesForMonth(IUserInfo userInfo, DateTime date)
        {
            try
            {
                List<DateTime> results = innerSession.FindDatesForMonth(userInfo, date);
                return results;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        public List<DateTime> FindDatesForMonth(DateTime date)
        {
            try
            {
                List<DateTime> results = innerSession.FindDatesForMonth(date);
                return results;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }


        /// <summary>
        /// Entries found here are returned without MakeDiaryEntryInfo, so their user and attachment
        /// fields are as the inner session built them.
        /// </summary>
        public ArrayList FindUnSynchronised(int userId, DateTime fromDate)
        {
            try
            {
                return innerSession.FindUnSynchronised(userId, fromDate);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.ToString());
            }
        }

        #endregion

        /// <summary>
        /// A follow-up of None is reported as successful without anything being stored. Every other
        /// type is written through FollowUpDataSession.
        /// </summary>
        public bool SetFollowUp(IFollowUpInfo followUpInfo)
        {
            if (followUpInfo.FollowUp == FollowUpType.None)
            {
                return true;
            }
            else
            {
                return FollowUpDataSession.Instance.Create(followUpInfo);
            }
        }

        /// <summary>
        /// Requires User and From to be non-null, since their IDs are read. If a user lookup
        /// returns null, the existing User or From object is kept rather than cleared. The four
        /// attachment lists are always replaced by fresh lookups on the entry ID.
        /// </summary>
        private  void MakeDiaryEntryInfo(ref DiaryEntryInfo diaryEntryInfo)
        {
            IUserInfo info = UserDataSession.Instance.FindByPrimaryKey(diaryEntryInfo.User.ID);
            if (info != null)
            {
                diaryEntryInfo.User = info;
            }
            info = UserDataSession.Instance.FindByPrimaryKey(diaryEntryInfo.From.ID);
            if (info != null)
            {
                diaryEntryInfo.From = info;
            }
            diaryEntryInfo.AttachedClients = DiaryEntryClientDataSession.Instance.FindClientsByDiaryEntryID(diaryEntryInfo.ID);
            diaryEntryInfo.AttachedCases = DiaryEntryCaseDataSession.Instance.FindCasesByDiaryEntryID(diaryEntryInfo.ID);
            diaryEntryInfo.AttachedDocuments = DiaryEntryDocumentDataSession.Instance.FindDocumentsByDiaryEntryID(diaryEntryInfo.ID);
            diaryEntryInfo.AttachedContacts = DiaryEntryContactDataSession.Instance.FindContactsByDiaryEntryID(diaryEntryInfo.ID);
            // The follow-up is looked up by the entry ID together with its ModelId and copied into
            // the entry.
            diaryEntryInfo.CopyFollowUp(FollowUpDataSession.Instance.GetFollowUpByID(diaryEntryInfo.ID, diaryEntryInfo.ModelId));
        }

        /// <summary>
        /// Pass-through with no enrichment and no error wrapping.
        /// </summary>
        public ArrayList FindDiaryFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            return innerSession.FindDiaryFollowUps(userInfo, start, end);
        }

        /// <summary>
        /// Pass-through; exceptions from the inner session are not wrapped here.
        /// </summary>
        public List<int> GetAppointmentIDs(int linkID)
        {
            return innerSession.GetAppointmentIDs(linkID);
        }

        public int GetDiaryEntryLinkID(int appointmentID)
        {
            return innerSession.GetDiaryEntryLinkID(appointmentID);
        }

        /// <summary>
        /// instance for the singleton pattern
        /// </summary>
        private static DiaryEntryDataSession instance = new DiaryEntryDataSession();
    }
}
