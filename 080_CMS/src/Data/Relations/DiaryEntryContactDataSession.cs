/*
 * Fronts the diary-entry-to-contact relation with a single instance over a
 * DiaryEntryContactSqlDataSession. It forwards writes and turns the IDs that session returns into
 * contact descriptors or diary entries. Exceptions from the inner session pass through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using CMS.Data.Diary;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Data.Relations {
    public class DiaryEntryContactDataSession {
        private static DiaryEntryContactDataSession instance = new DiaryEntryContactDataSession();

        public static DiaryEntryContactDataSession Instance {
            get { return DiaryEntryContactDataSession.instance; }
        }

        /// <summary>
        /// Set once in the private constructor; every call on the singleton uses this SQL-backed
        /// session.
        /// </summary>
        private IDiaryEntryContactDataSession innerSession = null;

        private DiaryEntryContactDataSession() {
            innerSession = new DiaryEntryContactSqlDataSession();
        }

        public void Create(int diaryEntryID, int contactID) {
            innerSession.Create(diaryEntryID, contactID);
        }

        public void Delete(int diaryEntryID, int contactID) {
            innerSession.Delete(diaryEntryID, contactID);
        }

        public void DeleteByDiaryEntryID(int diaryEntryID) {
            innerSession.DeleteByDiaryEntryID(diaryEntryID);
        }

        public void DeleteByContactID(int contactID) {
            innerSession.DeleteByContactID(contactID);
        }

        /// <summary>
        /// Contacts are loaded generically through EntityUtil as KnownDataDrivenEntities.CONTACT
        /// records. IDs with no record are skipped, and each found record is wrapped in a new
        /// DataDrivenInfoDescriptor. Example: linked IDs 4, 9 and 11, where 9 has no record, give
        /// two descriptors, for 4 and 11.
        /// </summary>
        public List<IDDInfoDescriptor> FindContactsByDiaryEntryID(int diaryEntryID) {
            ArrayList ca = innerSession.FindContactsByDiaryEntryID(diaryEntryID);
            List<IDDInfoDescriptor> contacts = new List<IDDInfoDescriptor>();
            foreach (int id in ca) {
                IDataDrivenInfo contactInfo = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, id);
                if (contactInfo == null)
                    continue;
                IDDInfoDescriptor desc = new DataDrivenInfoDescriptor(contactInfo,false);
                if (desc == null)
                    continue;

                contacts.Add(desc);
            }

            return contacts;
        }

        /// <summary>
        /// Unlike the contact lookup, each DiaryEntryDataSession result is added as returned, so
        /// the list keeps one element per linked diary entry ID.
        /// </summary>
        public ArrayList FindDiaryEntriesByContactID(int contactID) {
            ArrayList entries = innerSession.FindDiaryEntriesByContactID(contactID);
            ArrayList de = new ArrayList(entries.Count);
            foreach (int id in entries) {
                de.Add(DiaryEntryDataSession.Instance.FindByPrimaryKey(id));
            }

            return de;
        }
    }
}
