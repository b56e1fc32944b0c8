/*
 * Fronts the diary-entry-to-case relation with a single instance. It hands writes straight to a
 * DiaryEntryCaseSqlDataSession and turns the IDs that session returns into case descriptors or
 * diary entry objects. CreateException, DeleteException and FindException from the inner session
 * pass through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using CMS.Data.Diary;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Util;

namespace CMS.Data.Relations {
    public class DiaryEntryCaseDataSession {
        private static DiaryEntryCaseDataSession instance = new DiaryEntryCaseDataSession();

        public static DiaryEntryCaseDataSession Instance {
            get { return DiaryEntryCaseDataSession.instance; }
        }

        /// <summary>
        /// Fixed in the private constructor, so every call on the singleton goes through this one
        /// SQL-backed session.
        /// </summary>
        private IDiaryEntryCaseDataSession innerSession = null;

        private DiaryEntryCaseDataSession() {
            innerSession = new DiaryEntryCaseSqlDataSession();
        }

        public void Create(int diaryEntryID, int caseID) {
            innerSession.Create(diaryEntryID, caseID);
        }

        public void Delete(int diaryEntryID, int caseID) {
            innerSession.Delete(diaryEntryID, caseID);
        }

        public void DeleteByDiaryEntryID(int diaryEntryID) {
            innerSession.DeleteByDiaryEntryID(diaryEntryID);
        }

        public void DeleteByCaseID(int caseID) {
            innerSession.DeleteByCaseID(caseID);
        }

        /// <summary>
        /// Looks up each linked case ID through DDCaseMgmtSession and drops IDs whose lookup
        /// returns null, so the list can be shorter than the relation rows. The foreach unboxes
        /// each element to int, so the inner list must hold boxed ints.
        /// </summary>
        public List<ICaseInfoDescriptor> FindCasesByDiaryEntryID(int diaryEntryID) {
            ArrayList ca = innerSession.FindCasesByDiaryEntryID(diaryEntryID);
            List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>(ca.Count);
            foreach (int id in ca) {
                ICaseInfoDescriptor desc = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(id);                
                if (desc != null)
                    cases.Add(desc);
            }
            return cases;
        }

        /// <summary>
        /// Same pattern for diary entries: IDs for which DiaryEntryDataSession finds no entry are
        /// skipped.
        /// </summary>
        public ArrayList FindDiaryEntriesByCaseID(int caseID) {
            ArrayList entries = innerSession.FindDiaryEntriesByCaseID(caseID);
            ArrayList de = new ArrayList(entries.Count);
            foreach (int id in entries) {
                DiaryEntryInfo entry = DiaryEntryDataSession.Instance.FindByPrimaryKey(id);
                if (entry != null)
                    de.Add(entry);
            }
            return de;
        }
    }
}
