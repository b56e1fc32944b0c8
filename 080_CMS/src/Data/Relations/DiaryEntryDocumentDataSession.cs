/*
 * Keeps the links between diary entries and documents, and resolves the linked ids to full
 * objects. Command binds only the ids passed as non-null, so each statement gets exactly the
 * parameters it names. Document ids are resolved through
 * DocumentMgmtSessionSingleton.MasterSession, and diary entry ids through DiaryEntryDataSession.
 * The interface form of FindDocumentsByDiaryEntryID reuses the typed lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Data.Diary;

namespace CMS.Data.Relations
{
    /// <summary>
    /// The documents attached to diary entries, in the table diaryentry_document beside
    /// diaryentry_case, diaryentry_client and diaryentry_contact. Lookups turn the stored ids into
    /// document descriptors and diary entries; ids that no longer load are left out.
    /// </summary>
    public class DiaryEntryDocumentDataSession : IDiaryEntryDocumentDataSession
    {
        /// <summary>
        /// Shared instance, built when the type is first used.
        /// </summary>
        private static DiaryEntryDocumentDataSession instance = new DiaryEntryDocumentDataSession();

        public static DiaryEntryDocumentDataSession Instance
        {
            get { return instance; }
        }

        public void Create(int diaryEntryID, int documentID)
        {
            // A link row holds only the two ids.
            Execute("INSERT INTO [diaryentry_document] ([diaryentryid], [documentid]) VALUES (@diaryentryid, @documentid)", diaryEntryID, documentID);
        }

        public void Delete(int diaryEntryID, int documentID)
        {
            Execute("DELETE FROM [diaryentry_document] WHERE [diaryentryid]=@diaryentryid AND [documentid]=@documentid", diaryEntryID, documentID);
        }

        public void DeleteByDiaryEntryID(int diaryEntryID)
        {
            // Passing null for the document id leaves @documentid unbound, and this statement does
            // not name it.
            Execute("DELETE FROM [diaryentry_document] WHERE [diaryentryid]=@diaryentryid", diaryEntryID, null);
        }

        public void DeleteByDocumentID(int documentID)
        {
            // The mirror case: only @documentid is bound.
            Execute("DELETE FROM [diaryentry_document] WHERE [documentid]=@documentid", null, documentID);
        }

        public List<IDocumentInfoDescriptor> FindDocumentsByDiaryEntryID(int diaryEntryID)
        {
            List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();
            // One document lookup per stored id. A descriptor that comes back null is dropped, so
            // the list can be shorter than the number of link rows.
            foreach (int id in Query("SELECT [documentid] FROM [diaryentry_document] WHERE [diaryentryid]=@diaryentryid", diaryEntryID, null))
            {
                IDocumentInfoDescriptor document = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
                if (document != null)
                    documents.Add(document);
            }
            return documents;
        }

        ArrayList IDiaryEntryDocumentDataSession.FindDocumentsByDiaryEntryID(int diaryEntryID)
        {
            // The ArrayList holds the same items as the typed list, so both forms return the same
            // documents.
            return new ArrayList(FindDocumentsByDiaryEntryID(diaryEntryID));
        }

        /// <summary>
        /// The DiaryEntryInfo of each entry the document is attached to.
        /// </summary>
        public ArrayList FindDiaryEntriesByDocumentID(int documentID)
        {
            ArrayList entries = new ArrayList();
            foreach (int id in Query("SELECT [diaryentryid] FROM [diaryentry_document] WHERE [documentid]=@documentid", null, documentID))
            {
                // Each id costs a separate FindByPrimaryKey call; a null result is skipped.
                object entry = DiaryEntryDataSession.Instance.FindByPrimaryKey(id);
                if (entry != null)
                    entries.Add(entry);
            }
            return entries;
        }

        private static SqlCommand Command(SqlConnection connection, string sql, int? diaryEntryID, int? documentID)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            // HasValue decides which parameters exist. A statement that names a parameter passed
            // here as null fails when it runs.
            if (diaryEntryID.HasValue)
                command.Parameters.Add("@diaryentryid", SqlDbType.Int).Value = diaryEntryID.Value;
            if (documentID.HasValue)
                command.Parameters.Add("@documentid", SqlDbType.Int).Value = documentID.Value;
            return command;
        }

        private static void Execute(string sql, int? diaryEntryID, int? documentID)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, diaryEntryID, documentID))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static List<int> Query(string sql, int? diaryEntryID, int? documentID)
        {
            List<int> ids = new List<int>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, diaryEntryID, documentID))
            {
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        ids.Add(reader.GetInt32(0));
                }
            }
            return ids;
        }
    }
}
