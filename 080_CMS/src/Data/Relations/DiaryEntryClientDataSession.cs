/*
 * Fronts the diary-entry-to-client relation with a single instance. It passes writes to a
 * DiaryEntryClientSqlDataSession and resolves the IDs it returns into client descriptors or diary
 * entries. Exceptions from the inner session pass through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using CMS.Data.Diary;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Data.Relations {
    public class DiaryEntryClientDataSession {
        private static DiaryEntryClientDataSession instance = new DiaryEntryClientDataSession();

        public static DiaryEntryClientDataSession Instance {
            get { return DiaryEntryClientDataSession.instance; }
        }

        /// <summary>
        /// Set once in the private constructor; every call on the singleton goes through this
        /// SQL-backed session.
        /// </summary>
        private IDiaryEntryClientDataSession innerSession = null;

        private DiaryEntryClientDataSession() {
            innerSession = new DiaryEntryClientSqlDataSession();
        }

        public void Create(int diaryEntryID, int clientID) {
            innerSession.Create(diaryEntryID, clientID);
        }

        public void Delete(int diaryEntryID, int clientID) {
            innerSession.Delete(diaryEntryID, clientID);
        }

        public void DeleteByDiaryEntryID(int diaryEntryID) {
            innerSession.DeleteByDiaryEntryID(diaryEntryID);
        }

        public void DeleteByClientID(int clientID) {
            innerSession.DeleteByClientID(clientID);
        }

        /// <summary>
        /// Adds whatever ClientMgmtSession returns for each ID without filtering, so the list has
        /// exactly one element per relation row, in row order. Each element is unboxed to int by
        /// the foreach.
        /// </summary>
        public List<IClientInfoDescriptor> FindClientsByDiaryEntryID(int diaryEntryID) {
            ArrayList ca = innerSession.FindClientsByDiaryEntryID(diaryEntryID);
            List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>(ca.Count);
            foreach (int id in ca) {
                clients.Add(ClientMgmtSession.Session.GetClientDescriptor(id));
            }

            return clients;
        }

        /// <summary>
        /// Likewise adds each DiaryEntryDataSession lookup result as returned, keeping one element
        /// per linked diary entry ID.
        /// </summary>
        public ArrayList FindDiaryEntriesByClientID(int clientID) {
            ArrayList entries = innerSession.FindDiaryEntriesByClientID(clientID);
            ArrayList de = new ArrayList(entries.Count);
            foreach (int id in entries) {
                de.Add(DiaryEntryDataSession.Instance.FindByPrimaryKey(id));
            }

            return de;
        }
    }
}
