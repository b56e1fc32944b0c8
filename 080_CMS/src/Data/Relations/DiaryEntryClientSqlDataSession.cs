/*
 * Runs the SQL for the diaryentry_client link table. It inserts a pair, deletes by pair or by
 * either ID, and lists the IDs on one side for a given ID on the other. Every method takes a fresh
 * connection from ConnectionManager.NewConnection for one parameterized command, and the using
 * blocks dispose it. Failures are logged, then rethrown as CreateException, DeleteException or
 * FindException. Their message embeds the original exception's full ToString text. Without an
 * exception, the find methods return a list, never null.
 */
using System;
using System.Data.SqlClient;
using System.Collections;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.Relations {
    public class DiaryEntryClientSqlDataSession : IDiaryEntryClientDataSession {
        public DiaryEntryClientSqlDataSession() {
        }

        /// <summary>
        /// Inserts one (diary entry, client) pair; no check for an existing identical row is made
        /// here, so duplicates depend on the table's constraints.
        /// </summary>
        public void Create(int diaryEntryID, int clientID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("INSERT INTO [diaryentry_client] ([diaryentryid], [clientid]) VALUES (@diaryentryid, @clientid)", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Parameters.AddWithValue("@clientid", clientID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CreateException("Failed to create the DiaryEntry Client Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Deletes all rows matching both IDs; zero matches changes nothing and raises no
        /// exception.
        /// </summary>
        public void Delete(int diaryEntryID, int clientID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_client] WHERE [diaryentryid]=@diaryentryid AND [clientid]=@clientid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Parameters.AddWithValue("@clientid", clientID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Client Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every client link of one diary entry in one statement.
        /// </summary>
        public void DeleteByDiaryEntryID(int diaryEntryID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_client] WHERE [diaryentryid]=@diaryentryid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Client Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every diary entry link of one client in one statement.
        /// </summary>
        public void DeleteByClientID(int clientID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_client] WHERE [clientid]=@clientid", connection)) {
                        command.Parameters.AddWithValue("@clientid", clientID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Client Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the clientid values as boxed objects in reader order, or an empty list when the
        /// entry has no clients. DiaryEntryClientDataSession unboxes each to int before resolving
        /// it.
        /// </summary>
        public ArrayList FindClientsByDiaryEntryID(int diaryEntryID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("SELECT [clientid] FROM [diaryentry_client] WHERE [diaryentryid]=@diaryentryid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Connection.Open();
                        // The reader is closed explicitly rather than by a using block. Returning
                        // inside the using blocks still disposes the command and the connection.
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList clients = new ArrayList();
                        while (reader.Read()) {
                            clients.Add(reader["clientid"]);
                        }

                        reader.Close();
                        command.Connection.Close();

                        return clients;
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                // Includes the diary entry ID in the message so the failing lookup is identifiable
                // from the exception.
                throw new FindException("Failed to find the DiaryEntry Client Relations for DiaryEntry " + diaryEntryID.ToString() + " due to " + ex.ToString());
            }
        }

        /// <summary>
        /// Reverse lookup: the diary entry IDs linked to one client, with the same empty-list and
        /// exception behaviour.
        /// </summary>
        public ArrayList FindDiaryEntriesByClientID(int clientID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("SELECT [diaryentryid] FROM [diaryentry_client] WHERE [clientid]=@clientid", connection)) {
                        command.Parameters.AddWithValue("@clientid", clientID);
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
                // Includes the client ID in the message so the failing lookup is identifiable from
                // the exception.
                throw new FindException("Failed to find the DiaryEntry Client Relations for Client " + clientID.ToString() + " due to " + ex.ToString());
            }
        }
    }
}
