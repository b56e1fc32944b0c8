/*
 * Runs the SQL for the diaryentry_contact link table. It inserts a pair, deletes by pair or by
 * either ID, and lists the IDs on one side for a given ID on the other. Each method opens a fresh
 * connection from ConnectionManager.NewConnection for one parameterized command, disposed by the
 * using blocks. Errors are logged, then rethrown as CreateException, DeleteException or
 * FindException. Their message embeds the original exception's full ToString text, stack trace
 * included. Without an exception, the find methods return a list, never null.
 */
using System;
using System.Data.SqlClient;
using System.Collections;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.Relations {
    public class DiaryEntryContactSqlDataSession : IDiaryEntryContactDataSession {
        public DiaryEntryContactSqlDataSession() {
        }

        /// <summary>
        /// Inserts one (diary entry, contact) pair; no check for an existing identical row is made,
        /// so duplicates depend on the table's constraints.
        /// </summary>
        public void Create(int diaryEntryID, int contactID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("INSERT INTO [diaryentry_contact] ([diaryentryid], [contactid]) VALUES (@diaryentryid, @contactid)", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Parameters.AddWithValue("@contactid", contactID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CreateException("Failed to create the DiaryEntry Contact Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Deletes all rows matching both IDs; zero matches changes nothing and raises no
        /// exception.
        /// </summary>
        public void Delete(int diaryEntryID, int contactID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_contact] WHERE [diaryentryid]=@diaryentryid AND [contactid]=@contactid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Parameters.AddWithValue("@contactid", contactID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Contact Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every contact link of one diary entry in one statement.
        /// </summary>
        public void DeleteByDiaryEntryID(int diaryEntryID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_contact] WHERE [diaryentryid]=@diaryentryid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Contact Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every diary entry link of one contact in one statement.
        /// </summary>
        public void DeleteByContactID(int contactID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [diaryentry_contact] WHERE [contactid]=@contactid", connection)) {
                        command.Parameters.AddWithValue("@contactid", contactID);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new DeleteException("Failed to delete the DiaryEntry Contact Relation due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the contactid values as boxed objects in reader order, or an empty list when the
        /// entry has no contacts. DiaryEntryContactDataSession unboxes each to int and looks it up
        /// as a CONTACT entity.
        /// </summary>
        public ArrayList FindContactsByDiaryEntryID(int diaryEntryID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("SELECT [contactid] FROM [diaryentry_contact] WHERE [diaryentryid]=@diaryentryid", connection)) {
                        command.Parameters.AddWithValue("@diaryentryid", diaryEntryID);
                        command.Connection.Open();
                        // The reader is closed explicitly after the loop rather than by a using
                        // block. The return inside the using blocks still disposes the command and
                        // the connection.
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList contacts = new ArrayList();
                        while (reader.Read()) {
                            contacts.Add(reader["contactid"]);
                        }

                        reader.Close();
                        command.Connection.Close();

                        return contacts;
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                // Includes the diary entry ID in the message so the failing lookup is identifiable
                // from the exception.
                throw new FindException("Failed to find the DiaryEntry Contact Relations for DiaryEntry " + diaryEntryID.ToString() + " due to " + ex.ToString());
            }
        }

        /// <summary>
        /// Reverse lookup: the diary entry IDs linked to one contact, with the same empty-list and
        /// exception behaviour.
        /// </summary>
        public ArrayList FindDiaryEntriesByContactID(int contactID) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("SELECT [diaryentryid] FROM [diaryentry_contact] WHERE [contactid]=@contactid", connection)) {
                        command.Parameters.AddWithValue("@contactid", contactID);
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
                // Includes the contact ID in the message so the failing lookup is identifiable
                // from the exception.
                throw new FindException("Failed to find the DiaryEntry Contact Relations for Contact " + contactID.ToString() + " due to " + ex.ToString());
            }
        }
    }
}
