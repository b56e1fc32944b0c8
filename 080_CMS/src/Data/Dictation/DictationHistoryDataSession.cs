/*
 * Wraps the SQL dictation history store in one shared instance and, after each find, replaces
 * every history entry's user placeholder with the full user record. Create and Delete go straight
 * through, and Delete removes by user ID rather than by dictation. Finds by dictation return a
 * list sorted by timestamp. Finds by user return the inner session's list in the order it was
 * given.
 */
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Dictation;
using CMS.Data.User;
using System.Linq;
using System;

namespace CMS.Data.Dictation
{
    public class DictationHistoryDataSession : IDictationHistoryDataSession
    {
        static DictationHistoryDataSession instance = new DictationHistoryDataSession();
        public static DictationHistoryDataSession Instance
        {
            get { return instance; }
        }

        private IDictationHistoryDataSession innerSession = null;
        private DictationDataSession dictationDataSession = null;

        private DictationHistoryDataSession()
        {
            innerSession = new DictationHistorySqlDataSession();
        }

        #region IDictationHistoryDataSession Members

        public void Create(DictationHistoryInfo dictationHistory)
        {
            innerSession.Create(dictationHistory);
        }

        public void Delete(int userID)
        {
            innerSession.Delete(userID);
        }

        public List<DictationHistoryInfo> FindByDictationID(int dictationId)
        {
            var histories = innerSession.FindByDictationID(dictationId);

            // The entries are objects, so filling in the user through the local variable changes
            // the items held in the list itself.
            for (var index = 0; index < histories.Count; index++)
            {
                var dictationHistory = histories[index];
                MakeDictationHistory(ref dictationHistory);
            }

            // OrderBy sorts oldest first and keeps the query's order for equal timestamps; the
            // result is a new list.
            histories = histories.OrderBy(x => x.Timestamp).ToList();
            return histories;
        }

        public ArrayList FindByUserID(int userID)
        {
            var arrayListResuls = innerSession.FindByUserID(userID);

            for (var index = 0; index < arrayListResuls.Count; index++)
            {
                var dictationHistory = arrayListResuls[index] as DictationHistoryInfo;
                MakeDictationHistory(ref dictationHistory);
            }
            return arrayListResuls;
        }

        public ArrayList FindByUserID(int userID, DateTime from, DateTime to)
        {
            var arrayListResuls = innerSession.FindByUserID(userID, from, to);

            for (var index = 0; index < arrayListResuls.Count; index++)
            {
                var dictationHistory = arrayListResuls[index] as DictationHistoryInfo;
                MakeDictationHistory(ref dictationHistory);
            }
            return arrayListResuls;
        }

        protected void MakeDictationHistory(ref DictationHistoryInfo dictationHistory)
        {
            // A user ID of -1 is left untouched; for any other ID an unknown user becomes an empty
            // UserInfo, so this step never sets User to null.
            if (dictationHistory.User.ID != -1)
            {
                dictationHistory.User = UserDataSession.Instance.FindByPrimaryKey(dictationHistory.User.ID);
                if (dictationHistory.User == null)
                    dictationHistory.User = new CMS.Business.User.UserInfo();
            }
        }

        #endregion
    }
}
