/*
 * Provides the client-specific parts of Lucene search. At index time, ConstructLuceneDocument adds
 * a stored "closed" field plus the client's data-driven fields, and ConstructAbstract writes a
 * "key: value" summary. At query time, BuildSearchResults loads the matching client ids from SQL,
 * drops deleted rows, and keeps only live or archived clients as the search options request.
 * GetAbstract reads the stored summary back. SearchFields builds the data-driven field list on
 * first use and caches it.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Document = Lucene.Net.Documents.Document;
using Field = Lucene.Net.Documents.Field;

namespace CMS.Business.Search
{
    public class ClientIndexContributer : IIndexContributer
    {
        #region Properties
        public ISearchMgmtSession SearchMgmtSession
        {
            set
            {
                _searchMgmtSession = value;
            }
        }

        /// <summary>
        /// Every info is reported as requiring indexing, whatever is passed in.
        /// </summary>
        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            return RequiresIndexResult.REQUIRED;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns an empty string for anything that is not an IClientInfo, or on error. Each
        /// display property becomes one "key: value" line ending in a newline, in the dictionary's
        /// enumeration order. For example, {name: X, ref: C1} gives "name: X\nref: C1\n".
        /// </summary>
        public string ConstructAbstract(IInfo info)
        {
            IClientInfo clientInfo = info as IClientInfo;
            if (clientInfo == null)
            {
                return string.Empty;
            }

            try
            {
                System.Collections.Generic.List<String> fields = new System.Collections.Generic.List<string>();

                System.Collections.Generic.Dictionary<String, String> properties = clientInfo.DisplayProperties;
                foreach (String key in properties.Keys)
                {
                    fields.Add(String.Format("{0}: {1}", key, properties[key]));
                }

                StringBuilder abs = new StringBuilder();
                foreach (string field in fields)
                {
                    abs.Append(field);
                    abs.Append(Environment.NewLine);
                }

                return abs.ToString();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to construct search abstract for client with id " + clientInfo.ID, ex);

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the abstract stored on the Lucene document at index time, or an empty string in
        /// place of null when none was stored.
        /// </summary>
        public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            string abstractText = luceneDocument.Get(LuceneHelper.ABSTRACT);

            return string.IsNullOrEmpty(abstractText) ? string.Empty : abstractText;
        }


        /// <summary>
        /// Returns results keyed by client id. The collection is empty when no ids are given, and
        /// null if an unexpected error escapes the query.
        /// </summary>
        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(System.Collections.Generic.List<Int32> resultIds, ISearchDetails searchDetails, IUserInfo userInfo)
        {
            try
            {
                ConcurrentDictionary<int, ISearchResult> results = new ConcurrentDictionary<int, ISearchResult>();

                // Return a empty collection to represent no matching clients
                if (resultIds.Count <= 0)
                    return results;

                IDataDrivenModel clientsDdModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);

                bool archivedInSearch = false;
                bool liveInSearch = false;

                // With no search options at all, both live and archived clients are included.
                if (0 == searchDetails.SearchOptions.Count ||
                    0 == searchDetails.SearchOptions.Count)
                {
                    archivedInSearch = true;
                    liveInSearch = true;
                }
                else
                {
                    // Determine whether to search live and archived client
                    foreach (SearchType st in searchDetails.SearchOptions)
                    {
                        if (0 == string.Compare(st.Type, DefaultInfoTypes.Instance.ClientType, true) &&
                            st.Archived)
                        {
                            archivedInSearch = true;
                        }
                        if (0 == string.Compare(st.Type, DefaultInfoTypes.Instance.ClientType, true) &&
                            !st.Archived)
                        {
                            liveInSearch = true;
                        }
                    }
                }


                // For table T and ids 3, 8, 15 this builds "( [T].[id] IN (3,8,15) ) AND
                // [T].[deleted]=0". The ids are integers written directly into the text.
                StringBuilder sbWhere = new StringBuilder(string.Format("[{0}].[id] IN (", clientsDdModel.SqlName));
                for (int i = 0; i < resultIds.Count; i++)
                {
                    sbWhere.AppendFormat("{0}{1}", i > 0 ? "," : string.Empty, resultIds[i]);
                }
                sbWhere.Append(")");
                sbWhere.Insert(0, "( ");
                sbWhere.AppendFormat(" ) AND [{0}].[deleted]=0", clientsDdModel.SqlName);

                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConnection))
                    {
                        sqlCommand.CommandText =
                            string.Format("{0} WHERE {1}", ClientDataDrivenPersistence.ClientSelect, sbWhere);
                        sqlCommand.Connection.Open();
                        SqlDataReader sqlResult = sqlCommand.ExecuteReader();

                        while (sqlResult.Read())
                        {
                            try
                            {
                                ISearchResult result = new SearchResult();

                                bool bClosed = (bool)sqlResult["closed"];
                                // A closed client counts as archived and an open one as live. A
                                // row is skipped when its state was not requested.
                                if (
                                    (!archivedInSearch && bClosed) ||
                                    (!liveInSearch && !bClosed)
                                   )
                                    continue;

                                // The entity id is read only when
                                // ClientDataDrivenPersistence.AggregatesEntity is true; otherwise
                                // InfoBase.INVALID_ID is used.
                                result.InfoDes = new ClientInfoDescriptor(clientsDdModel.ID, (int)sqlResult["id"],
                                                                          (string)sqlResult["name"],
                                                                          ClientDataDrivenPersistence.AggregatesEntity ?
                                                                                (int)sqlResult["entityid"] : InfoBase.INVALID_ID,
                                                                          (string)sqlResult["reference"], bClosed,
                                                                          (Guid)sqlResult["uniqueid"]);
                                result.Path = new SearchPath(new System.Collections.Generic.List<ISearchPathPart>());

                                // The indexer assignment makes a repeated id overwrite the earlier
                                // entry instead of throwing.
                                results[result.InfoDes.ID] = result;
                            }
                            catch (Exception ex)
                            {
                                // A failure on one row is logged and only that row is left out.
                                CMSLogger.Logger.Error(ex);
                            }
                        }
                        sqlResult.Close();
                        sqlCommand.Connection.Close();
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Client infos are returned as they are, and descriptors are loaded through the client
        /// session by ID. Anything else yields null.
        /// </summary>
        public IInfo ResolveInfo(object eventObject)
        {
            if (eventObject is IClientInfo)
            {
                return eventObject as IClientInfo;
            }
            else if (eventObject is IClientInfoDescriptor)
            {
                IClientInfoDescriptor clientDescriptor = eventObject as IClientInfoDescriptor;
                return ClientMgmtSession.Session.GetClientByID(clientDescriptor.ID);
            }

            return null;
        }

        #endregion

        #region Methods

        public string ModelId
        {
            get
            {
                return "oe.client";
            }
        }

        public string ModelVersion
        {
            get
            {
                return "1.0";
            }
        }

        public string InfoType
        {
            get
            {
                return DefaultInfoTypes.Instance.ClientType;
            }
        }

        /// <summary>
        /// Built once per instance and then cached. Callers get the cached list itself, so any
        /// change they make to it persists.
        /// </summary>
        public System.Collections.Generic.List<string> SearchFields
        {
            get
            {
                if (fields == null)
                {
                    fields = LuceneHelper.GetDDSearchFields(new System.Collections.Generic.List<IDataDrivenModel>() { DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT) });

                    //need to add id to search as it is an internal field and must present in the document
                    fields.Add(LuceneHelper.ID);
                }

                return fields;
            }
        }

        public Document ConstructLuceneDocument(IInfo info, String content)
        {
            return ConstructLuceneDocument(info);
        }

        /// <summary>
        /// Returns null for infos that are not data-driven. Returns null on any error, including an
        /// info that is data-driven but not a ClientInfo, whose cast fails at the Closed access.
        /// </summary>
        public Document ConstructLuceneDocument(IInfo info)
        {
            try
            {
                Document doc = new Document();
                IDataDrivenInfo ddInfo = info as IDataDrivenInfo;

                if (ddInfo == null)
                {
                    return null;
                }

                // Closed is stored as the text bool.ToString gives, "True" or "False".
                doc.Add(new Field(CLOSED, (ddInfo as ClientInfo).Closed.ToString(), Field.Store.YES, LuceneHelper.Analyzed));

                // AddDDFields may return a different document, so its result replaces doc.
                doc = LuceneHelper.AddDDFields(doc, ddInfo);

                return doc;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error constructing lucene for client id=" + info.ID, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns only the "name" and "displayaddress" fields that exist on the document, each
        /// with the string value of the first field of that name.
        /// </summary>
        public System.Collections.Generic.Dictionary<String, String> GetIndexedFields(Document document)
        {
            System.Collections.Generic.List<String> setFields = new System.Collections.Generic.List<string>() { "name", "displayaddress" };
            System.Collections.Generic.Dictionary<String, String> indexedFields = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string field in setFields)
            {
                if (document.GetField(field) != null && !indexedFields.ContainsKey(field))
                {
                    indexedFields.Add(field, document.GetField(field).GetStringValue());
                }
            }

            return indexedFields;
        }

        private ISearchMgmtSession _searchMgmtSession = null;
        /// <summary>
        /// Cache behind SearchFields; it stays null until the first read.
        /// </summary>
        private System.Collections.Generic.List<string> fields = null;

        /// <summary>
        /// Lucene field name under which ConstructLuceneDocument stores the client's closed state.
        /// </summary>
        private static readonly String CLOSED = "closed";
        public String NotifyClass { get { return NotificationClass.CLIENT.ToString(); } }
        public NotificationType NotifyType { get { return NotificationType.CREATE; } }

        #endregion
    }
}
