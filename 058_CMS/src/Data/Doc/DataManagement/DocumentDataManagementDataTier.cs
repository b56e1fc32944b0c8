/*
 * Records links from external document ids to internal documents in the DOCUMENT_DATAMANAGEMENT
 * table through one eagerly built shared instance. Create and Update write a link with
 * parameterised commands; on any exception they log it and return false. FindForExternal and
 * UpToDate look a link up by external id, log any failure and rethrow it as FindException.
 * FindForExternal loads the linked internal document through the master document session. UpToDate
 * compares a given version with the version stored in the link.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using CMS.Data;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Doc;

namespace CMS.Data.Doc.DataManagement
{
    public class DocumentDataManagementDataTier : ASqlDataTier
    {
        /// <summary>
        /// Built once when the type is initialised; Instance always returns this object.
        /// </summary>
        private static DocumentDataManagementDataTier instance = new DocumentDataManagementDataTier();

        public static DocumentDataManagementDataTier Instance
        {
            get
            {
                return DocumentDataManagementDataTier.instance;
            }
        }

        private DocumentDataManagementDataTier()
        { 
        }

        /// <summary>
        /// The table declares no key or unique constraint, so nothing in it stops two rows for one
        /// external document.
        /// </summary>
        private string GetCreateSqlText()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("CREATE TABLE [DOCUMENT_DATAMANAGEMENT](");
            builder.Append("[external_document_id_fk] [int] NOT NULL,");
            builder.Append("[external_document_version_id_fk] [int] NOT NULL,");
            builder.Append("[internal_document_id_fk] [int] NOT NULL,");
            builder.Append("[internal_document_version_id_fk] [int] NOT NULL");
            builder.Append(") ON [PRIMARY]");
            return builder.ToString();
        }

        /// <summary>
        /// Inserts a link row without checking for an existing one and returns true once the insert
        /// runs. Any exception, including one from a null internalDocumentInfo, is logged and gives
        /// false.
        /// </summary>
        public bool Create(int externalDocumentId, int externalDocumentVersion, IDocumentInfo internalDocumentInfo)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, connection))
                    {
                        command.CommandText = "INSERT INTO [DOCUMENT_DATAMANAGEMENT] ([external_document_id_fk], [external_document_version_id_fk], [internal_document_id_fk], [internal_document_version_id_fk]) " +
                            "VALUES (@external_document_id_fk, @external_document_version_id_fk, @internal_document_id_fk, @internal_document_version_id_fk)";

                        command.Parameters.Add("@external_document_id_fk", System.Data.SqlDbType.Int).Value = externalDocumentId;
                        command.Parameters.Add("@external_document_version_id_fk", System.Data.SqlDbType.Int).Value = externalDocumentVersion;
                        command.Parameters.Add("@internal_document_id_fk", System.Data.SqlDbType.Int).Value = internalDocumentInfo.ID;
                        // Both version columns receive externalDocumentVersion; the internal
                        // document supplies only its ID.
                        command.Parameters.Add("@internal_document_version_id_fk", System.Data.SqlDbType.Int).Value = externalDocumentVersion;

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        return true;
                    }
                }
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error("Error Creating Document Link", exception);
                return false;
            }
        }

        /// <summary>
        /// Rewrites every row for the external id. The result is true even when no row matched,
        /// because the affected count is not read.
        /// </summary>
        public bool Update(int externalDocumentId, int externalDocumentVersion, IDocumentInfo internalDocumentInfo)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, connection))
                    {
                        command.CommandText = "UPDATE [DOCUMENT_DATAMANAGEMENT] SET [external_document_version_id_fk]=@external_document_version_id_fk, [internal_document_id_fk]=@internal_document_id_fk, " +
                            "[internal_document_version_id_fk]=@internal_document_version_id_fk WHERE [external_document_id_fk]=@external_document_id_fk";

                        command.Parameters.Add("@external_document_id_fk", System.Data.SqlDbType.Int).Value = externalDocumentId;
                        command.Parameters.Add("@external_document_version_id_fk", System.Data.SqlDbType.Int).Value = externalDocumentVersion;
                        command.Parameters.Add("@internal_document_id_fk", System.Data.SqlDbType.Int).Value = internalDocumentInfo.ID;
                        command.Parameters.Add("@internal_document_version_id_fk", System.Data.SqlDbType.Int).Value = externalDocumentVersion;

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        return true;
                    }
                }
            }
            catch(System.Exception exception)
            {
                CMSLogger.Logger.Error("Error Updating Document Link", exception);
                return false;
            }
        }

        /// <summary>
        /// Returns the internal document linked to the external id, or null when no link row
        /// exists. With several rows, only the first one returned is used.
        /// </summary>
        public IDocumentInfo FindForExternal(int documentId)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [DOCUMENT_DATAMANAGEMENT] WHERE [external_document_id_fk]={0}", documentId.ToString()), connection))
                    {
                        // CommandTimeout is in seconds, so 100000 lets the query run for more than
                        // a day before it times out.
                        command.CommandTimeout = 100000;
                        command.Connection.Open();

                        SqlDataReader dataReader = command.ExecuteReader();
                        IDocumentInfo documentInfo = null;

                        if (dataReader.Read() == true)
                        {
                            documentInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument((int)dataReader["internal_document_id_fk"], null);
                        }

                        command.Connection.Close();

                        return documentInfo;
                    }
                }
            }
            catch (System.Exception exception)
            {
                // The FindException message carries the full text of the original exception,
                // including any failure inside GetDocument.
                CMSLogger.Logger.Error("Querying linked document to external document " + documentId, exception);
                throw new CMS.Business.Exceptions.FindException("Failed to find the linked Document for Document " + documentId + " due to " + exception.ToString());
            }
        }

        /// <summary>
        /// Returns true only when a link exists and documentVersion is greater than the stored
        /// internal version, which Create and Update fill from the external version. Example:
        /// stored 3 and given 4 gives true, given 3 gives false, and no link gives false.
        /// </summary>
        public bool UpToDate(int documentId, int documentVersion)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [DOCUMENT_DATAMANAGEMENT] WHERE [external_document_id_fk]={0}", documentId.ToString()), connection))
                    {
                        command.CommandTimeout = 100000;
                        command.Connection.Open();

                        SqlDataReader dataReader = command.ExecuteReader();
                        bool updated = false;

                        if (dataReader.Read() == true)
                        {
                            int savedVersion = (int)dataReader["internal_document_version_id_fk"];
                            updated = (documentVersion > savedVersion);
                        }
                         
                        dataReader.Close();
                        command.Connection.Close();

                        return updated;
                    }
                }
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error("Querying linked document to external document " + documentId, exception);
                throw new CMS.Business.Exceptions.FindException("Failed to find the linked Document for Document " + documentId + " due to " + exception.ToString());
            }
        }

        /// <summary>
        /// Describes only the table itself and, unlike BookletDataTier, passes no column list.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> descriptor = new List<TableDescriptor>();

            TableDescriptor managementTable = new TableDescriptor("DOCUMENT_DATAMANAGEMENT", this.GetCreateSqlText(), null);
            descriptor.Add(managementTable);

            return descriptor;
        }
    }
}
