/*
 * Maintains case_contact rows, which link a case to a contact together with a relation, a case
 * reference and a comment, through one shared instance. That instance is built when the type
 * initializes, and its constructor needs the Contact data-driven model from DDMdlCache, so that
 * model must be loaded before the class is first used. Create and the two Delete overloads each
 * write through one short-lived connection. FindRelationByCaseID reads rows through
 * MakeCaseContactRelations, and FindByCaseID builds on it by loading each related contact entity
 * and copying the row's reference and comment into that entity's attributes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Relations;
using CMS.Business.Util;

namespace CMS.Data.Relations
{
    /// <summary>
    /// CaseContactSqlDataSession SQL implementation
    /// </summary>
    public class CaseContactSqlDataSession : ASqlDataTier, ICaseContactDataSession
    {
        #region singleton
        /// <summary>
        /// really this needs to be a session object gotten from a factory
        /// </summary>
        public static CaseContactSqlDataSession Instance
        {
            get
            {
                // Returns the eagerly created object, so every caller shares the same one.
                return instance;
            }
        }
        /// <summary>
        /// really this needs to be a session object gotten from a factory
        /// </summary>
        public static CaseContactSqlDataSession instance = new CaseContactSqlDataSession();
        #endregion

        #region member fields
        /// <summary>
        /// Matches the width of the comment column in the ALTER TABLE statement, NVarChar(400), and
        /// is used as the comment parameter size in Create.
        /// </summary>
        private const int MAX_COMMENT_LENGTH = 400;
        /// <summary>
        /// Set once in the constructor from the Contact model's SqlName.
        /// </summary>
        private string contactTableName;
        #endregion

        #region member methods
        /// <summary>
        /// Describes the case_contact table to the ASqlDataTier base with a single column
        /// descriptor for comment. That descriptor gives the column name, the statement that adds
        /// the column as a non-null NVarChar(400) defaulting to an empty string, and the tag string
        /// that comes with it. The table descriptor's second argument is empty.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor.ColumnDescriptor> columnDescriptorList = new List<TableDescriptor.ColumnDescriptor>();
            //pre2010.4-->2010.4
            columnDescriptorList.Add(new TableDescriptor.ColumnDescriptor("comment", "ALTER TABLE case_contact ADD comment [NVarChar](400) NOT NULL DEFAULT('')", "2010.4"));

            List<TableDescriptor> tableDescriptorList = new List<TableDescriptor>();
            TableDescriptor CaseContactTableDesc = new TableDescriptor("case_contact", string.Empty, columnDescriptorList);
            tableDescriptorList.Add(CaseContactTableDesc);

            return tableDescriptorList;
        }

        /// <summary>
        /// Throws CMSException if DDMdlCache holds no CONTACT model. Because this runs from the
        /// static field initializer, such a failure reaches callers as a
        /// TypeInitializationException on first use of the class, and the type stays unusable
        /// afterwards.
        /// </summary>
        private CaseContactSqlDataSession()
            : base()
        {
            IDataDrivenModel CaseContactModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
            if (CaseContactModel == null)
            {
                throw new CMSException("Need the Contact Model in CaseContactSqlDataSession Constructor");
            }

            contactTableName = CaseContactModel.SqlName;
        }

        /// <summary>
        /// Inserts one row with all five values and returns a CaseContactRelationInfo built from
        /// the arguments. Parameter sizes are 20 for relation, 50 for case reference and
        /// MAX_COMMENT_LENGTH for comment.
        /// </summary>
        public CMS.Business.Relations.CaseContactRelationInfo Create(int caseID, int contactID, string constraint, string caseReference, string comment)
        {

            try
            {
                CMSLogger.Logger.Debug(string.Format("Creating Relation for Case {0} and Contact {1} on {2}", caseID, contactID, caseReference));

                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "INSERT INTO [case_contact] ([caseid], [contactid], [relation], [casereference], [comment]) VALUES (@caseid, @contactid, @relation, @casereference, @comment)";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@contactid", SqlDbType.Int).Value = contactID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 20).Value = constraint;
                        cmd.Parameters.Add("@casereference", SqlDbType.NVarChar, 50).Value = caseReference;
                        cmd.Parameters.Add("@comment", SqlDbType.NVarChar, CaseContactSqlDataSession.MAX_COMMENT_LENGTH).Value = comment;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug("Case Contract Relation Created");
                return new CaseContactRelationInfo(caseID, contactID, constraint, caseReference, comment);
            }
            catch (Exception e)
            {
                // Every failure, including one from opening the connection, is logged and turned
                // into a CreateException.
                CMSLogger.Logger.Error(e);
                throw new CreateException("Failed to create the Case Contact Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Removes the rows of this case and contact under any relation. The affected-row count is
        /// not checked, so no match is not an error.
        /// </summary>
        public void Delete(int caseID, int contactID)
        {
            try
            {
                CMSLogger.Logger.Debug(string.Format("Deleting Relation for case {0} and contact {1}", caseID, contactID));

                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "DELETE FROM [case_contact] WHERE [caseid]=@caseid AND [contactid]=@contactid";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@contactid", SqlDbType.Int).Value = contactID;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug("Case Contract Relations Deleted");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DeleteException("Failed to delete the Case Contact Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Removes every contact link of the case that carries the given relation.
        /// </summary>
        public void Delete(int caseID, string constraint)
        {
            try
            {
                CMSLogger.Logger.Debug(String.Format("Deleting Case Contact Relations for case {0} and constraint {1}", caseID, constraint));

                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "DELETE FROM [case_contact] WHERE [caseid]=@caseid AND [relation]=@relation";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 20).Value = constraint;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug("Case Contact Relations Deleted");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DeleteException("Failed to delete the Case Contact Relation due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns the raw relation rows of one case under one relation. An empty list means none
        /// matched.
        /// </summary>
        public List<CaseContactRelationInfo> FindRelationByCaseID(int caseID, string constraint)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, conn))
                    {
                        cmd.CommandText = "SELECT * FROM [case_contact] WHERE [caseid]=@caseid and [relation]=@relation";
                        cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID;
                        cmd.Parameters.Add("@relation", SqlDbType.NVarChar, 20).Value = constraint;
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        List<CaseContactRelationInfo> list = MakeCaseContactRelations(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return list;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new FindException("Failed to find the Case Contact Relations for Case " + caseID.ToString() + " due to " + e.ToString());
            }
        }
        
        /// <summary>
        /// Turns relation rows into contact entities by fetching each contact by its ContactID. A
        /// contact that is not found is skipped. A contact whose model lacks the REFERENCE or
        /// COMMENT attribute is skipped with a warning. For example, three rows where one contact
        /// is missing and another lacks COMMENT give a list of one. The result can therefore be
        /// shorter than the relation list, and its order follows the relation rows.
        /// </summary>
        public List<IDataDrivenInfo> FindByCaseID(int caseID, string constraint)
        {
            try
            {
                List<CaseContactRelationInfo> caseContactRelationInfoList = this.FindRelationByCaseID(caseID, constraint);
                // Capacity is set to the relation count, the largest size the result can reach.
                List<IDataDrivenInfo> contactInfoList = new List<IDataDrivenInfo>(caseContactRelationInfoList.Count);

                foreach (CaseContactRelationInfo caseContactRelationInfo in caseContactRelationInfoList)
                {
                    IDataDrivenInfo contactInfo = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, caseContactRelationInfo.ContactID); 
                    if (contactInfo == null)
                    {
                        continue;
                    }

                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.REFERENCE, contactInfo);
                    if (attribute == null)
                    {
                        CMSLogger.Logger.Warn("REMEMBER TO ADD A REFERENCE AND COMMENT ATTRIBUTE TO THE CONTACT MODEL");
                        continue;
                    }
                    // Writes into the entity object returned by the session. This method does not
                    // save the value back.
                    attribute.Value = caseContactRelationInfo.CaseReference;

                    attribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.COMMENT, contactInfo);
                    // When COMMENT is missing, the REFERENCE value has already been set on this
                    // entity, but the entity is still left out of the result.
                    if (attribute == null)
                    {
                        CMSLogger.Logger.Warn("REMEMBER TO ADD A REFERENCE AND COMMENT ATTRIBUTE TO THE CONTACT MODEL");
                        continue;
                    }
                    attribute.Value = caseContactRelationInfo.Comment;

                    contactInfoList.Add(contactInfo);
                }

                return contactInfoList;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Rethrows the original exception after logging, keeping its type and stack trace,
                // where the other methods wrap failures in a new exception.
                throw;
            }
        }

        /// <summary>
        /// Reads the reader to its end and builds one CaseContactRelationInfo per row from the five
        /// named columns. Each cast needs a non-null value. A NULL in a column such as
        /// casereference throws InvalidCastException, which FindRelationByCaseID wraps as a
        /// FindException.
        /// </summary>
        protected List<CaseContactRelationInfo> MakeCaseContactRelations(SqlDataReader reader)
        {
            List<CaseContactRelationInfo> list = new List<CaseContactRelationInfo>();

            while (reader.Read())
            {
                int caseID = (int)reader["caseid"];
                int contactID = (int)reader["contactid"];
                string relation = (string)reader["relation"];
                string casereference = (string)reader["casereference"];
                string comment = (string)reader["comment"];

                var caseContactInfo = new CaseContactRelationInfo(caseID, contactID, relation, casereference, comment);
                
                list.Add(caseContactInfo);
            }
            return list;
        }
        #endregion
    }
}
