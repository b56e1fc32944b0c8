/*
 * Stores and reads rows of the case_client table, which links a case id to a client id under a
 * relation string. Each public method opens its own connection from ConnectionManager, runs one
 * parameterized statement and then closes it. Calls therefore share no connection or state and can
 * come in any order. The find methods pass their reader to MakeCaseClientRelations, which turns
 * each row into a CaseClientRelationInfo inside an ArrayList. Failures are rethrown as CMS
 * exception types whose message holds the full text of the caught exception.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace CMS.Data.Relations
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls without carrying anything from
    /// one call to the next.
    /// </summary>
    public class CaseClientSqlDataSession : ICaseClientDataSession
    {
        public CaseClientSqlDataSession()
            : base()
        {
        }

        /// <summary>
        /// Inserts one case_client row and returns a CaseClientRelationInfo built from the
        /// arguments rather than read back from the table, so the result is exactly what was passed
        /// in.
        /// </summary>
        public CMS.Business.Relations.CaseClientRelationInfo Create(int caseID, int clientID, string constraint)
        {
            try
            {
                // The using blocks dispose the command and the connection even when
                // ExecuteNonQuery throws, so the explicit Close below is reached only on success.
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "INSERT INTO [case_client] ([caseid], [clientid], [relation]) VALUES (@caseid, @clientid, @relation)";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = clientID;
                        // The relation value is sent as an NVarChar parameter of size 20.
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 20).Value = constraint;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                // Reached only after the insert ran without throwing.
                return new CMS.Business.Relations.CaseClientRelationInfo(caseID, clientID, constraint);
            }
            catch (ApplicationException e)
            {
                // ApplicationException is caught ahead of Exception because C# rejects a catch for
                // a derived type placed after a catch for its base type. This branch logs the
                // stack trace together with the exception before wrapping it in a CreateException.
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.CreateException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                // Any other failure, such as a SqlException from opening the connection or from
                // the insert, is logged and then wrapped, so callers only ever see a
                // CreateException.
                Business.Util.CMSLogger.Logger.Error(e);
                throw new CMS.Business.Exceptions.CreateException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Removes every case_client row that matches both ids. The affected-row count from
        /// ExecuteNonQuery is ignored, so a pair with no row finishes quietly and still writes the
        /// debug line.
        /// </summary>
        public void Delete(int caseID, int clientID)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "DELETE FROM [case_client] WHERE [caseid]=@caseid AND [clientid]=@clientid";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = clientID;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                // Written whether zero rows or many rows were removed.
                Business.Util.CMSLogger.Logger.Debug("Case Client Relations Deleted");
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.DeleteException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                // Unlike the ApplicationException branch, this path rethrows without logging.
                throw new CMS.Business.Exceptions.DeleteException("Failed to delete the Case Client Relations due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Removes every row of the case that carries the given relation, whatever the client. For
        /// example, if case 7 is linked under relation X to clients 3 and 4, both rows go in one
        /// call.
        /// </summary>
        public void Delete(int caseID, string constraint)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "DELETE FROM [case_client] WHERE [caseid]=@caseid AND [relation]=@relation";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 20).Value = constraint;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                Business.Util.CMSLogger.Logger.Debug("Case Client Relations Deleted");
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.DeleteException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.DeleteException("Failed to delete the Case Client Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns the relations of one case, limited to one relation value, as an ArrayList of
        /// CaseClientRelationInfo. An empty list means nothing matched and is not an error.
        /// </summary>
        public ArrayList FindByCaseID(int caseID, string constraint)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "SELECT * FROM [case_client] WHERE [caseid]=@caseid AND [relation]=@relation";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 20).Value = constraint;
                        cmd.Connection.Open();
                        // The reader has to be consumed before the connection closes, so
                        // MakeCaseClientRelations runs while both are still open.
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList list = MakeCaseClientRelations(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return list;
                    }
                }
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.DeleteException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Client Relations for Case " + caseID.ToString() + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Returns every relation of one client across all cases and all relation values.
        /// </summary>
        public ArrayList FindByClientID(int clientID)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "SELECT * FROM [case_client] WHERE [clientid]=@clientid";
                        cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = clientID;
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList list = MakeCaseClientRelations(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return list;
                    }
                }
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.FindException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Client Relations for Client " + clientID.ToString() + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Counts the client's rows by stepping through each one on the client side instead of
        /// using a SQL COUNT. A client linked to the same case under two relations therefore counts
        /// as 2, not 1. A client with no rows gives 0.
        /// </summary>
        public int GetCaseCount(int clientID)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "SELECT [caseid] FROM [case_client] WHERE [clientid]=@clientid";
                        cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = clientID;
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        int list = 0;
                        while (reader.Read())
                        {
                            list++;
                        }
                        reader.Close();
                        cmd.Connection.Close();
                        return list;
                    }
                }
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.FindException("Failed to create the Case Client Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Count Relations for Client " + clientID.ToString() + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Reads the reader to its end and builds one CaseClientRelationInfo per row from the
        /// caseID, clientid and relation columns. The casts need non-null int, int and string
        /// values. A NULL in any of them throws InvalidCastException, which the find methods wrap
        /// in FindException. The reader is left open for the caller to close.
        /// </summary>
        protected ArrayList MakeCaseClientRelations(SqlDataReader reader)
        {
            ArrayList list = new ArrayList();
            while (reader.Read())
            {
                list.Add(new CMS.Business.Relations.CaseClientRelationInfo((int)reader["caseID"], (int)reader["clientid"], (string)reader["relation"]));
            }

            return list;
        }        
    }
}
