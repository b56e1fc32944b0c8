using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data;
using CMS.Data.Doc;

namespace CMS.Business.DataDriven.Archive
{
    /// <summary>
    /// Server session "DocumentLibraryDataDrivenMgmtSession": the document libraries, records of the
    /// "documentlibrary" data-driven model kept through DataDrivenEntityPersistence, each change sent as a
    /// LIBRARY notification; the tag layout of a library document (table document_tag_layout, created on
    /// startup when missing); a library document found by its path "library\folder\...\document".
    /// </summary>
    public class DocumentLibraryDataDrivenMgmtSession : AMgmtSession, IDataDrivenDocumentLibraryMgmtSession, IWorkflowLinkMgmtSession
    {
        public const string SESSION_NAME = "DocumentLibraryDataDrivenMgmtSession";

        private static readonly char[] PATH_SEPARATOR = new char[] { '\\' };

        private INotificationPullSource notificationSession = null;

        public override string Name
        {
            get { return SESSION_NAME; }
        }

        private IDataDrivenModel Model
        {
            get { return DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.LIBRARY); }
        }

        public override bool ComponentStartupPhase1()
        {
            if (!SqlUtil.VerifyTableExists("document_tag_layout"))
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(@"CREATE TABLE [dbo].[document_tag_layout](
                        [document_id_fk] [int] NOT NULL PRIMARY KEY,
                        [layout] [varbinary](max) NOT NULL)", connection))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            return true;
        }

        public IWorkflowLinkMgmtSession WorkFlowSession
        {
            get { return this; }
        }

        /// <summary>
        /// No store of this version links a workflow to a library, so a library has none.
        /// </summary>
        public WorkflowLinkList GetWorkflowLinksForSubject(int subjectId)
        {
            return new WorkflowLinkList();
        }

        public IDocumentLibraryInfo MakeDocumentLibraryInstance()
        {
            return Model.MakeInstance(true) as IDocumentLibraryInfo;
        }

        public bool Create(ref IDocumentLibraryInfo documentLibraryInfo, IUserInfo userInfo)
        {
            IDataDrivenInfo info = documentLibraryInfo;
            bool created = DataDrivenEntityPersistence.Instance.Create(Model, ref info, UserId(userInfo));
            documentLibraryInfo = (IDocumentLibraryInfo)info;
            Notify(NotificationType.CREATE, documentLibraryInfo, userInfo);
            return created;
        }

        public bool Update(IDocumentLibraryInfo documentLibraryInfo, IUserInfo userInfo)
        {
            IDataDrivenInfo info = documentLibraryInfo;
            bool updated = DataDrivenEntityPersistence.Instance.Update(Model, ref info, UserId(userInfo));
            Notify(NotificationType.UPDATE, info, userInfo);
            return updated;
        }

        /// <summary>
        /// A library that is not there is not deleted: false.
        /// </summary>
        public bool Delete(int documentLibraryId, IUserInfo userInfo)
        {
            IDocumentLibraryInfo info = FindByPrimaryKey(documentLibraryId);
            if (info == null)
            {
                return false;
            }
            bool deleted = DataDrivenEntityPersistence.Instance.Delete(Model, info);
            Notify(NotificationType.DELETE, info, userInfo);
            return deleted;
        }

        public IDocumentLibraryInfo FindByPrimaryKey(int infoId)
        {
            return DataDrivenEntityPersistence.Instance.FindByPrimaryKey(Model, infoId, null) as IDocumentLibraryInfo;
        }

        public List<IDocumentLibraryInfo> FindByName(string name)
        {
            IDataDrivenAttributeModel nameAttribute = EntityUtil.GetAttribute(DocumentLibraryAttributeRoles.NAME, Model);
            return Find(new List<DDQueryParameter> { new DDQueryParameter(nameAttribute.SqlName, name, " AND ", " = ") });
        }

        public List<IDocumentLibraryInfo> FindAll()
        {
            return Find(new List<DDQueryParameter>());
        }

        public List<IDocumentLibraryInfoDescriptor> FindAllDescriptors()
        {
            return FindAll().Select(library => (IDocumentLibraryInfoDescriptor)new DocumentLibraryInfoDescriptor(library)).ToList();
        }

        public int[] GetLibraryIds()
        {
            return FindAll().Select(library => library.ID).ToArray();
        }

        private List<IDocumentLibraryInfo> Find(List<DDQueryParameter> parameters)
        {
            return DataDrivenEntityPersistence.Instance.FindAll(Model, parameters, new ConcurrentDictionary<int, IInfo>())
                .OfType<IDocumentLibraryInfo>().ToList();
        }

        /// <summary>
        /// The path names the library, its folders from a root folder down, and the document, split by
        /// backslashes; names are matched as SQL Server compares them. A deleted document, or a path that
        /// names no library, folder or document, gives null.
        /// </summary>
        public IDocumentInfo FindLibraryDocumentByPath(string path)
        {
            string[] parts = (path ?? string.Empty).Split(PATH_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return null;
            }
            List<IDocumentLibraryInfo> libraries = FindByName(parts[0]);
            if (libraries.Count == 0)
            {
                return null;
            }

            int documentId = InfoBase.INVALID_ID;
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(string.Empty, connection))
                {
                    command.Parameters.Add("@parent", SqlDbType.Int).Value = libraries[0].ID;
                    SqlParameter name = command.Parameters.Add("@name", SqlDbType.NVarChar, 400);
                    for (int i = 1; i < parts.Length; i++)
                    {
                        name.Value = parts[i];
                        if (i == parts.Length - 1)
                        {
                            command.CommandText = parts.Length == 2
                                ? "SELECT [id] FROM [document] WHERE [info_id_fk]=@parent AND [name]=@name AND [deleted]=0 AND NOT EXISTS (SELECT 1 FROM [FOLDER_DOCUMENT] WHERE [FOLDER_DOCUMENT].[document_id_fk]=[document].[id])"
                                : "SELECT [document].[id] FROM [document] INNER JOIN [FOLDER_DOCUMENT] ON [document].[id]=[FOLDER_DOCUMENT].[document_id_fk] WHERE [FOLDER_DOCUMENT].[folder_id_fk]=@parent AND [document].[name]=@name AND [document].[deleted]=0";
                        }
                        else
                        {
                            command.CommandText = i == 1
                                ? "SELECT [id] FROM [DOCUMENT_FOLDER] INNER JOIN [INFO_FOLDER] ON [DOCUMENT_FOLDER].[id]=[INFO_FOLDER].[folder_id_fk] WHERE [INFO_FOLDER].[info_id_fk]=@parent AND [name]=@name"
                                : "SELECT [id] FROM [DOCUMENT_FOLDER] INNER JOIN [FOLDER_FOLDER] ON [DOCUMENT_FOLDER].[id]=[FOLDER_FOLDER].[child_id_fk] WHERE [FOLDER_FOLDER].[parent_id_fk]=@parent AND [name]=@name";
                        }
                        object found = command.ExecuteScalar();
                        if (found == null || found == DBNull.Value)
                        {
                            return null;
                        }
                        command.Parameters["@parent"].Value = documentId = Convert.ToInt32(found);
                    }
                }
            }
            return DocumentDataTierManager.Instance.Get(new List<int> { documentId }, false, null).FirstOrDefault();
        }

        /// <summary>
        /// The stored layouts of those documents that have one, in no fixed order.
        /// </summary>
        public List<byte[]> FindDocumentTagLayouts(List<int> documentIds)
        {
            List<byte[]> layouts = new List<byte[]>();
            if (documentIds == null || documentIds.Count == 0)
            {
                return layouts;
            }
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(string.Empty, connection))
                {
                    List<string> names = new List<string>();
                    for (int i = 0; i < documentIds.Count; i++)
                    {
                        names.Add("@id" + i);
                        command.Parameters.Add("@id" + i, SqlDbType.Int).Value = documentIds[i];
                    }
                    command.CommandText = "SELECT [layout] FROM [document_tag_layout] WHERE [document_id_fk] IN (" + string.Join(",", names) + ")";
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            layouts.Add((byte[])reader["layout"]);
                        }
                    }
                }
            }
            return layouts;
        }

        /// <summary>
        /// The layout replaces the document's stored one.
        /// </summary>
        public bool SetDocumentTagLayout(int documentId, byte[] layout)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand("UPDATE [document_tag_layout] SET [layout]=@layout WHERE [document_id_fk]=@id", connection))
                {
                    command.Parameters.Add("@id", SqlDbType.Int).Value = documentId;
                    command.Parameters.Add("@layout", SqlDbType.VarBinary, -1).Value = layout;
                    connection.Open();
                    if (command.ExecuteNonQuery() == 0)
                    {
                        command.CommandText = "INSERT INTO [document_tag_layout] ([document_id_fk], [layout]) VALUES (@id, @layout)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            return true;
        }

        private static int? UserId(IUserInfo userInfo)
        {
            return userInfo == null ? null : userInfo.ID;
        }

        private void Notify(NotificationType type, object library, IUserInfo userInfo)
        {
            try
            {
                if (notificationSession == null)
                {
                    notificationSession = SessionResolver.Resolve<INotificationPullSource>("NotificationMgmtSession");
                }
                notificationSession.Fire(new ObjectEventArgs(NotificationClass.LIBRARY, type, library, userInfo == null ? InfoBase.INVALID_ID : userInfo.ID));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to send the document library notification", e);
            }
        }
    }
}
