/*
 * Wraps a SQL-backed dictation store behind one shared instance and fills in the related records
 * that the store leaves as ID-only placeholders. Writes go straight through to the inner session
 * unchanged. Every find passes its result through MakeDictation, which swaps the creator and user
 * placeholders for full user records and the document placeholder for the document loaded from the
 * master document session. List finds reuse the list the inner session returns and replace its
 * items in place.
 */
using System;
using System.Collections;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Data.Case;
using CMS.Data.User;

namespace CMS.Data.Dictation
{
    public class DictationDataSession : IDictationDataSession
    {
        /// <summary>
        /// Created once when the type is first used; the private constructor keeps it the only
        /// instance, so every caller shares one inner SQL session.
        /// </summary>
        static DictationDataSession instance = new DictationDataSession();
        public static DictationDataSession Instance
        {
            get { return instance; }
        }

        private IDictationDataSession innerSession = null;
        private CaseDataSession caseDataSession = null;

        private DictationDataSession()
        {
            innerSession = new DictationSqlDataSession();
        }

        #region IDictationDataSession Members

        /// <summary>
        /// Writes pass the caller's object by reference without loading related records, so it
        /// keeps whatever the inner session leaves in it.
        /// </summary>
        public void Create(ref DictationInfo dictationInfo)
        {
            innerSession.Create(ref dictationInfo);
        }

        public void Update(ref DictationInfo dictationInfo)
        {
            innerSession.Update(ref dictationInfo);
        }

        public void Delete(ref DictationInfo dictationInfo)
        {
            innerSession.Delete(ref dictationInfo);
        }

        public DictationInfo FindByPrimaryKey(int id)
        {
            var dictation = innerSession.FindByPrimaryKey(id);
            return MakeDictation(dictation);
        }

        public ArrayList FindByCreatorID(int creatorID)
        {
            var dictations = innerSession.FindByCreatorID(creatorID);
            return MakeDictations(dictations);
        }

        public ArrayList FindByUserID(int userID)
        {
            var dictations = innerSession.FindByUserID(userID);
            return MakeDictations(dictations);
        }

        public ArrayList FindCompletedByUserID(int userID)
        {
            var dictations = innerSession.FindCompletedByUserID(userID);
            return MakeDictations(dictations);
        }

        public ArrayList GetAllCompletedDictationsOlderThan(DateTime cutOffDate)
        {
            var dictations = innerSession.GetAllCompletedDictationsOlderThan(cutOffDate);
            return MakeDictations(dictations);
        }

        public ArrayList FindAll()
        {
            var dictations = innerSession.FindAll();
            return MakeDictations(dictations);
        }

        #endregion

        /// <summary>
        /// Overwrites each item of the given list with its filled-in version and returns that same
        /// list; an empty list comes back unchanged.
        /// </summary>
        private ArrayList MakeDictations(ArrayList dictations)
        {
            for (var index = 0; index < dictations.Count; index++)
                dictations[index] = MakeDictation(dictations[index] as DictationInfo);
            return dictations;
        }

        private DictationInfo MakeDictation(DictationInfo dictation)
        {
            if (dictation == null) return null;

            // An ID of -1 marks a dictation with no creator and is left as is; for any other ID,
            // whatever the user lookup returns replaces the placeholder.
            if (dictation.Creator.ID != -1)
                dictation.Creator = UserDataSession.Instance.FindByPrimaryKey(dictation.Creator.ID);

            if (dictation.User.ID != -1)
                dictation.User = UserDataSession.Instance.FindByPrimaryKey(dictation.User.ID);

            // The placeholder document is kept when the ID is invalid or the master session
            // returns null, so Document still carries at least its ID.
            if (dictation.Document.ID != DocumentHelper.INVALID_DOCUMENT_ID)
            {
                var doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(dictation.Document.ID);
                if (doc != null)
                    dictation.Document = doc;
            }

            return dictation;
        }
    }
}
