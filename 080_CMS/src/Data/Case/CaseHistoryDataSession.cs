/*
 * Wraps CaseHistorySqlDataSession so each stored history note also drives notifications and
 * follow-ups. Create, Update and each Delete fire a CASEAUDIT notification carrying the note's
 * user id after the inner call, and the deletes also remove the follow-up stored for each note.
 * Every finder that returns an ArrayList passes its notes through MakeCaseHistory, which swaps in
 * the loaded user record and copies the note's follow-up onto it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.FollowUp;
using CMS.Data.User;

namespace CMS.Data.Case
{
    public class CaseHistoryDataSession : ICaseHistoryDataSession
    {
        private static CaseHistoryDataSession instance = new CaseHistoryDataSession();

        public static CaseHistoryDataSession Instance
        {
            get { return instance; }
        }
        private CaseHistorySqlDataSession innerSession = null;

        private CaseHistoryDataSession()
        {
            innerSession = new CaseHistorySqlDataSession();
        }

        public int Create(CaseHistoryInfo noteInfo)
        {
            int result = innerSession.Create(noteInfo);
            // The notification fires only after the inner create returns, so a create that throws
            // raises no event; the inner result is returned unchanged.
            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASEAUDIT, NotificationType.CREATE, noteInfo, noteInfo.User.ID));
            return result;
        }

        public void Update(CaseHistoryInfo noteInfo)
        {
            innerSession.Update(noteInfo);
            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASEAUDIT, NotificationType.UPDATE, noteInfo, noteInfo.User.ID));
        }

        public void Delete(CaseHistoryInfo noteInfo)
        {
            innerSession.Delete(noteInfo);

            FollowUpDataSession.Instance.Delete(noteInfo.ID, noteInfo.ModelId);

            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASEAUDIT, NotificationType.DELETE, noteInfo, noteInfo.User.ID));
        }
        public void Delete(ICaseInfo caseInfo)
        {
            // Notes are read before the inner delete so the follow-up clean-up and notifications
            // below still have each note to work from. Because they come through FindByCaseID,
            // each note's user has already been replaced by the loaded record.
            ArrayList noteInfoList = FindByCaseID(caseInfo.ID);

            innerSession.Delete(caseInfo);

            foreach (CaseHistoryInfo noteInfo in noteInfoList)
            {
                //Delete FollowUpInfo
                FollowUpDataSession.Instance.Delete(noteInfo.ID, noteInfo.ModelId);

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASEAUDIT, NotificationType.DELETE, noteInfo, noteInfo.User.ID));
            }
        }

        public void Delete(IUserInfo userInfo)
        {
            ArrayList noteInfoList = FindByUserID(userInfo.ID);

            innerSession.Delete(userInfo);

            foreach (CaseHistoryInfo noteInfo in noteInfoList)
            {
                //Delete FollowUpInfo
                FollowUpDataSession.Instance.Delete(noteInfo.ID, "oe.casehistory");

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASEAUDIT, NotificationType.DELETE, noteInfo, noteInfo.User.ID));
            }
        }

        public ICaseHistoryInfo FindByHistoryId(int historyId)
        {
            return innerSession.FindByHistoryId(historyId);
        }
        public Dictionary<int, DateTime> GetCaseHistoryActivities(IDDInfoDescriptor infoDes)
        {
            return innerSession.GetCaseHistoryActivities(infoDes);
        }

        public List<ICaseHistoryInfo> FindByHistoryIds(List<int> historyIds)
        {
            return innerSession.FindByHistoryIds(historyIds);
        }

        public ArrayList FindByCaseID(int caseID)
        {
            ArrayList list = innerSession.FindByCaseID(caseID);
            // The loop changes each note in place: CaseHistoryInfo is a reference type, so the
            // changes made through the ref argument show up in the object the list already holds.
            for (int i = 0; i < list.Count; i++)
            {
                CaseHistoryInfo noteInfo = list[i] as CaseHistoryInfo;
                MakeCaseHistory(ref noteInfo);
            }
            return list;
        }

        public ArrayList FindByUserID(int userID)
        {
            ArrayList list = innerSession.FindByUserID(userID);
            for (int i = 0; i < list.Count; i++)
            {
                CaseHistoryInfo noteInfo = list[i] as CaseHistoryInfo;
                MakeCaseHistory(ref noteInfo);
            }
            return list;
        }

        public ArrayList FindByUserID(int userID, DateTime from, DateTime to)
        {
            // Both bounds are passed through DateTimeUtil.StartOfDay and EndOfDay before the inner
            // query; FindByDate and FindOperationAfterDate treat their dates the same way.
            ArrayList list = innerSession.FindByUserID(userID, DateTimeUtil.StartOfDay(from), DateTimeUtil.EndOfDay(to));
            for (int i = 0; i < list.Count; i++)
            {
                CaseHistoryInfo noteInfo = list[i] as CaseHistoryInfo;
                MakeCaseHistory(ref noteInfo);
            }
            return list;
        }

        public ArrayList FindByDate(DateTime start, DateTime end)
        {
            ArrayList list = innerSession.FindByDate(DateTimeUtil.StartOfDay(start), DateTimeUtil.EndOfDay(end));
            for (int i = 0; i < list.Count; i++)
            {
                CaseHistoryInfo noteInfo = list[i] as CaseHistoryInfo;
                MakeCaseHistory(ref noteInfo);
            }
            return list;
        }

        public ArrayList FindOperationAfterDate(DateTime start, string operationType)
        {
            ArrayList list = innerSession.FindOperationAfterDate(DateTimeUtil.StartOfDay(start), operationType);
            for (int i = 0; i < list.Count; i++)
            {
                CaseHistoryInfo noteInfo = list[i] as CaseHistoryInfo;
                MakeCaseHistory(ref noteInfo);
            }
            return list;
        }

        /// <summary>
        /// Creates the follow-up through FollowUpDataSession and fires no notification, unlike the
        /// note writes above.
        /// </summary>
        public bool SetFollowUp(IFollowUpInfo followUpInfo)
        {
            return FollowUpDataSession.Instance.Create(followUpInfo);
        }

        #region helper methods

        /// <summary>
        /// A user id of -1 leaves the note's user as it is; any other id is replaced by the loaded
        /// user, or by UserInfo.EmptyUser when no user is found, so a failed lookup never leaves
        /// the note with a null user. The follow-up found by note id and ModelId is then copied
        /// onto the note.
        /// </summary>
        protected void MakeCaseHistory(ref CaseHistoryInfo noteInfo)
        {
            if (noteInfo.User.ID != -1)
            {
                noteInfo.User = UserDataSession.Instance.FindByPrimaryKey(noteInfo.User.ID);
                if (noteInfo.User == null) noteInfo.User = UserInfo.EmptyUser;
            }

            noteInfo.CopyFollowUp(FollowUpDataSession.Instance.GetFollowUpByID(noteInfo.ID, noteInfo.ModelId));
        }
        #endregion
    }
}
