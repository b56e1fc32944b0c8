/*
 * Keeps a parent-to-child link table between client IDs in SQL Server and answers lookups over it
 * in both directions. A single eagerly built instance runs ValidateDatabase once, creating the
 * client_client table when sysobjects has no object of that name. After that, each SQL-running
 * method opens its own short-lived connection from ConnectionManager. Create(IClientInfo) turns a
 * client's "toClient" client associations into rows through Create(int, int), and the Delete and
 * Find methods filter on one or both columns. The public methods that run SQL log failures and
 * return false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.DataDriven;

namespace CMS.Data.Relations {
    /// <summary>
    /// The data session for the parent/child link between client records.
    /// </summary>
    public class ClientClientDataSession: IClientClientDataSession {
        /// <summary>
        /// Built by the static initializer, so ValidateDatabase runs the first time the class is
        /// touched. An exception it throws surfaces as a TypeInitializationException and leaves the
        /// class unusable for the rest of the AppDomain.
        /// </summary>
        private static ClientClientDataSession instance = new ClientClientDataSession();

        public static ClientClientDataSession Instance {
            get { return instance; }
        }

        /// <summary>
        /// Validation reporting false only produces a log entry; construction still succeeds, and
        /// later queries run against whatever table state exists.
        /// </summary>
        private ClientClientDataSession() {
            if (!ValidateDatabase()) {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// Returns true at once when sysobjects already holds an object named client_client.
        /// Otherwise it issues CREATE TABLE for two non-null int columns and runs the same
        /// existence query again, so the result says whether the table is now visible. A null
        /// connection yields false without touching the database. Exceptions are not caught here.
        /// </summary>
        private bool ValidateDatabase() {
            bool exists = false;
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                if (connection == null) {
                    return false;
                }
                connection.Open();
                // The command is bound to the connection object rather than to one open session,
                // so it can still run after the connection is closed and reopened.
                SqlCommand existsCommand = new SqlCommand(null, connection);
                existsCommand.CommandText = "SELECT * FROM sysobjects WHERE name='client_client'";
                connection.Close();
                connection.Open();
                // Any row at all counts as existence; the row's contents are not inspected.
                SqlDataReader reader = existsCommand.ExecuteReader();
                exists = reader.Read();
                reader.Close();
                connection.Close();

                if (exists)
                    return true;

                connection.Open();
                SqlCommand createCommand = new SqlCommand(null, connection);
                // No key or unique constraint is declared, so a table created here accepts the
                // same (parent, child) pair more than once.
                createCommand.CommandText = "CREATE TABLE CLIENT_CLIENT (parentclientid int not null, clientid int not null)";
                connection.Close();
                connection.Open();
                createCommand.ExecuteNonQuery();
                connection.Close();

                connection.Open();
                reader = existsCommand.ExecuteReader();
                exists = reader.Read();
                reader.Close();
                connection.Close();
            }

            return exists;
        }

        /// <summary>
        /// Inserts one row per "toClient" association whose descriptor is an IClientInfoDescriptor,
        /// with this client's ID as the parent. Example: client 7 associated with client
        /// descriptors 12 and 15 plus one non-client descriptor yields rows (7,12) and (7,15). It
        /// returns false at the first failed insert: rows already written stay, and later ones are
        /// not attempted. An empty association list returns true.
        /// </summary>
        public bool Create(IClientInfo clientInfo) {
            List<IDDInfoDescriptor> assocs = clientInfo.GetAssocations("toClient");
            foreach (IDDInfoDescriptor info in assocs) {
                if (!(info is IClientInfoDescriptor))
                    continue;
                if (!Create(clientInfo.ID, info.ID))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts a single link row. Returns true on success and false after logging any
        /// exception, including the NullReferenceException raised at Open when MakeSqlConnection
        /// gives null.
        /// </summary>
        public bool Create(int parentClientID, int clientID) {
            try {
                SqlCommand command = new SqlCommand();
                command.CommandText = "INSERT INTO client_client (parentclientid, clientid) VALUES (@parentclientid, @clientid)";
                // The parameters are read back by position just below, so the order of these Add
                // calls must match indexes 0 and 1.
                command.Parameters.Add("@parentclientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;
                command.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

                command.Parameters[0].Value = parentClientID;
                command.Parameters[1].Value = clientID;

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    // Nesting the command's using inside the connection's disposes both even when
                    // ExecuteNonQuery throws; the catch then logs and returns false.
                    using (command) {
                        command.Connection = connection;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Removes every row matching both IDs, so all stored copies of a duplicated pair go
        /// together. No match still returns true.
        /// </summary>
        public bool Delete(int parentClientID, int clientID) {
            try {
                SqlCommand command = new SqlCommand();
                command.CommandText = "DELETE FROM client_client WHERE parentclientid=@parentclientid AND clientid=@clientid";
                command.Parameters.Add("@parentclientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;
                command.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

                command.Parameters[0].Value = parentClientID;
                command.Parameters[1].Value = clientID;

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (command) {
                        command.Connection = connection;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Clears every link where the given ID is the parent, that is, all of its children.
        /// Returns true even when none existed.
        /// </summary>
        public bool DeleteWhereParent(int clientID) {
            try {
                SqlCommand command = new SqlCommand();
                command.CommandText = "DELETE FROM client_client WHERE parentclientid=@parentclientid";
                command.Parameters.Add("@parentclientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

                command.Parameters[0].Value = clientID;

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (command) {
                        command.Connection = connection;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Clears every link where the given ID is the child, detaching it from all of its parents.
        /// </summary>
        public bool DeleteWhereAssociate(int clientID) {
            try {
                SqlCommand command = new SqlCommand();
                command.CommandText = "DELETE FROM client_client WHERE clientid=@clientid";
                command.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

                command.Parameters[0].Value = clientID;

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (command) {
                        command.Connection = connection;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the child IDs of the given parent in reader order, with repeated IDs for
        /// duplicate rows. The result is an empty list when there are none and null on any error,
        /// so callers must tell null from empty.
        /// </summary>
        public List<int> FindAssociateIDsWhereParent(int clientID) {
            try {
                List<int> clientIDs = new List<int>();

                SqlCommand command = new SqlCommand();
                command.CommandText = "SELECT * FROM client_client WHERE parentclientid=@parentclientid";
                command.Parameters.Add("@parentclientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

                command.Parameters[0].Value = clientID;

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (command) {
                        command.Connection = connection;
                        command.Connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader()) {
                            while (reader.Read()) {
                                // The unboxing cast requires the column to hold a SQL int; any
                                // other type throws and ends in the null return.
                                clientIDs.Add((int)reader["clientid"]);
                            }
                        }
                    }
                }
                return clientIDs;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Reverse of FindAssociateIDsWhereParent: returns the parent IDs linked to the given
        /// child, with the same empty-versus-null contract.
        /// </summary>
        public List<int> FindParentIDsWhereAssociate(int clientID) {
            try {
                List<int> clientIDs = new List<int>();

                SqlCommand command = new SqlCommand();
                command.CommandText = "SELECT parentclientid FROM client_client WHERE clientid=@clientid";
                command.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

                command.Parameters[0].Value = clientID;

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (command) {
                        command.Connection = connection;
                        command.Connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader()) {
                            while (reader.Read()) {
                                clientIDs.Add((int)reader["parentclientid"]);
                            }
                        }
                    }
                }
                return clientIDs;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }
    }
}
