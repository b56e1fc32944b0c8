/*
 * Runs the SQL for the diaryentry_case link table. It inserts a pair, deletes by pair or by either
 * ID, and lists the IDs on one side for a given ID on the other. Each method opens a fresh
 * connection from ConnectionManager.NewConnection for one parameterized command and lets the using
 * blocks dispose it. Any failure is logged, then rethrown as CreateException, DeleteException or
 * FindException. The new exception's message embeds the original exception's ToString text, stack
 * trace included. Without an exception, the find methods return a list, never null.
 */
using System;
using System.Data.SqlClient;
using System.Collections;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.Relations {
    public class DiaryEntryCaseSqlDataSession : IDiaryEntryCaseDataSession {
        public DiaryEntryCaseSqlDataSession() {
        }

        /// <summary>
        /// Nothing here checks for an existing identical row; whether a repeated pair is rejected
        /// depends on the table's own constraints.
        /// </summary>
        public void Create(int diaryEntryID, int caseID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("INSERT INTO [diaryentry_case] ([diaryentryid], [caseid]) VALUES (@diaryentryid, @caseid)", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Parameters.AddWithValue("@caseid", caseID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CreateException("Failed to create the DiaryEntry Case Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes all rows matching both IDs; when none match, nothing changes and no exception is
        /// raised.
        /// </summary>
        public void Delete(int diaryEntryID, int caseID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_case] WHERE [diaryentryid]=@diaryentryid AND [caseid]=@caseid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Parameters.AddWithValue("@caseid", caseID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Case Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every case link of one diary entry in a single statement; zero matches is not an
        /// error.
        /// </summary>
        public void DeleteByDiaryEntryID(int diaryEntryID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_case] WHERE [diaryentryid]=@diaryentryid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Case Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every diary entry link of one case; zero matches is not an error.
        /// </summary>
        public void DeleteByCaseID(int caseID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_case] WHERE [caseid]=@caseid", connection)) {
                        command.Parameters.AddWithValue("@caseid", caseID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Case Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Collects the caseid values as boxed objects in reader order; an entry with no links
        /// gives an empty list. DiaryEntryCaseDataSession unboxes them to int, so the column must
        /// hold ints.
        /// </summary>
        public ArrayList FindCasesByDiaryEntryID(int diaryEntryID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("SELECT [caseid] FROM [diaryentry_case] WHERE [diaryentryid]=@diaryentryid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Connection.Open();
                        // The reader is not in a using block and is closed explicitly after the
                        // loop. The return inside the using blocks still disposes the command and
                        // the connection.
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList cases = new ArrayList();
                        while (reader.Read()) {
                            cases.Add(reader["caseid"]);
                        }

                        reader.Close();
                        command.Connection.Close();

                        return cases;
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                // The message includes the diary entry ID, so the failing lookup can be identified
                // from the exception alone.
                throw new FindException("Failed to find the DiaryEntry Case Relations for DiaryEntry " + diaryEntryID.ToString() + " due to " + ex.ToString());
            }
        }

        /// <summary>
        /// Reverse lookup: the diary entry IDs linked to one case, with the same empty-list and
        /// exception behaviour as FindCasesByDiaryEntryID.
        /// </summary>
        public ArrayList FindDiaryEntriesByCaseID(int caseID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("SELECT [diaryentryid] FROM [diaryentry_case] WHERE [caseid]=@caseid", connection)) {
                        command.Parameters.AddWithValue("@caseid", caseID);
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList entries = new ArrayList();
                        while (reader.Read()) {
                            entries.Add(reader["diaryentryid"]);
                        }

                        reader.Close();
                        command.Connection.Close();

                        return entries;
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new FindException("Failed to find the DiaryEntry Case Relations for Case " + caseID.ToString() + " due to " + ex.ToString());
            }
        }
    }
}
