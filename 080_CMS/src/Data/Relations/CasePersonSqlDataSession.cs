/*
 * Stores and reads case_person rows, each linking a case id to a person id under a relation
 * string. Every method opens its own connection, runs one parameterized statement and releases the
 * connection, so calls share no state and need no particular order. Both find methods select the
 * three columns in a fixed order that MakeCasePersonRelations reads by position. Failures come
 * back as CreateException, DeleteException or FindException, carrying the full text of the caught
 * exception.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace CMS.Data.Relations
{
    public class CasePersonSqlDataSession : ICasePersonDataSession
    {
        public CasePersonSqlDataSession()
            : base()
        {
        }

        /// <summary>
        /// Inserts one row, sending relation as NVarChar of size 50. Once the insert has run, it
        /// returns a CasePersonRelationInfo built from the arguments.
        /// </summary>
        public CMS.Business.Relations.CasePersonRelationInfo Create(int caseID, int personID, string relation)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "INSERT INTO [case_person] ([caseid], [personid], [relation]) VALUES (@caseid, @personid, @relation)";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@personid", SqlDbType.Int).Value = personID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 50).Value = relation;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                return new CMS.Business.Relations.CasePersonRelationInfo(caseID, personID, relation);
            }
            catch (ApplicationException e)
            {
                // The ApplicationException handler must come before the general one, since C# does
                // not allow a derived-type catch after a catch for its base type. Only this branch
                // writes to the log.
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.CreateException("Failed to create the Case Person Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.CreateException("Failed to create the Case Person Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Removes only rows that match all three values, so the same case and person under another
        /// relation stay. The relation is sent as NVarChar of size 80. The affected-row count is
        /// not checked, so no match ends quietly.
        /// </summary>
        public void Delete(int caseID, int personID, string relation)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "DELETE FROM [case_person] WHERE [caseid]=@caseid AND [personid]=@personid AND [relation]=@relation";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@personid", SqlDbType.Int).Value = personID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 80).Value = relation;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.DeleteException("Failed to delete the Case Person Relation due to: " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.DeleteException("Failed to delete the Case Person Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns all relations of one case as an ArrayList of CasePersonRelationInfo. No rows
        /// gives an empty list.
        /// </summary>
        public ArrayList FindByCaseID(int caseID)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        // Opening before the command text is set works, because the text and
                        // parameters are needed only when ExecuteReader runs.
                        cmd.Connection.Open();
                        // The column order here must stay caseid, personid, relation, because
                        // MakeCasePersonRelations reads ordinals 0, 1 and 2.
                        cmd.CommandText = "SELECT [caseid], [personid], [relation] FROM [case_person] WHERE [caseid]=@caseid";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList list = MakeCasePersonRelations(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return list;
                    }
                }
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Person Relations for Case " + caseID.ToString() + " due to " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Person Relations for Case " + caseID.ToString() + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Works like FindByCaseID but filters on personid, giving the person's relations across
        /// all cases.
        /// </summary>
        public ArrayList FindByPersonID(int personID)
        {
            try
            {
                using (SqlConnection conn = Business.Util.ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = "SELECT [caseid], [personid], [relation] FROM [case_person] WHERE [personid]=@personid";
                        cmd.Parameters.Add("@personid", SqlDbType.Int).Value = personID;
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList list = MakeCasePersonRelations(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return list;
                    }
                }
            }
            catch (ApplicationException e)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Person Relations for Person " + personID.ToString() + " due to " + e.ToString());
            }
            catch (Exception e)
            {
                throw new CMS.Business.Exceptions.FindException("Failed to find the Case Person Relations for Person " + personID.ToString() + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Reads each column by position with GetInt32 and GetString. A NULL in any column, or a
        /// non-int value in the first or second, throws, and the find methods wrap that in
        /// FindException. The caller closes the reader.
        /// </summary>
        protected ArrayList MakeCasePersonRelations(SqlDataReader reader)
        {
            ArrayList list = new ArrayList();
            while (reader.Read())
            {
                list.Add(new CMS.Business.Relations.CasePersonRelationInfo(reader.GetInt32(0), reader.GetInt32(1), reader.GetString(2)));
            }
            return list;
        }
    }
}
