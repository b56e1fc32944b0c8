namespace CMS.Business.DataDriven.Archive
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Text;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Exceptions;
    using CMS.Business.Notification;
    using CMS.Business.Search;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Security;
    using Lucene.Net.Analysis;
    using Lucene.Net.Documents;
    using Lucene.Net.Search.Highlight;

    public class DocumentShortcutIndexContributer : IIndexContributer
    {
        // Cached data driven models
        DataDriven.IDataDrivenModel documentModel = DataDriven.DDMdlCache.Instance.GetModel(DataDriven.KnownDataDrivenEntities.DOCUMENT);
        DataDriven.IDataDrivenModel clientModel = DataDriven.DDMdlCache.Instance.GetModel(DataDriven.KnownDataDrivenEntities.CLIENT);

        private List<string> fields = null;

        /// <summary>
        /// Returns a Dictionary mapping field names to their literal name used by the search engine.
        /// </summary>
        /// <param name="luceneDocument">
        /// The Lucene.Net document from which to retrieve the field values.
        /// </param>
        public Dictionary<string, string> GetIndexedFields(Document luceneDocument)
        {
            return new Dictionary<string, string>();
        }

        public string ConstructAbstract(IInfo info)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the proper abstract based on the lucene document, the analyzer and the highlighter
        /// </summary>
        /// <param name="luceneDocument">
        /// The document from the search index to create the abstract from
        /// </param>
        /// <param name="analyzer">
        /// The analyzer to use
        /// </param>
        /// <param name="highlighter">
        /// The highlighter to highlight the documents
        /// </param>
        /// <returns>
        /// The abstract
        /// </returns>
        public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            var abstractBuilder = new StringBuilder();
            var content = luceneDocument.Get(DocumentSearchFields.CONTENT);
            string bestFragment = string.Empty;

            if (!string.IsNullOrEmpty(content))
            {
                using (var sr = new System.IO.StringReader(content))
                {
                    var tokenStream = analyzer.GetTokenStream(DocumentSearchFields.CONTENT, sr);
                    bestFragment = highlighter.GetBestFragment(tokenStream, content);

                    if (!string.IsNullOrEmpty(bestFragment))
                    {
                        abstractBuilder.Append(bestFragment.Trim());
                    }
                }
            }

            return abstractBuilder.ToString();
        }

        /// <summary>
        /// A default implementation that builds search results from an ID list.
        /// </summary>
        /// <param name="resultIds">The List of resultIds to build search results with</param>
        /// <param name="searchDetails">The search details</param>
        /// <returns>
        /// A ConcurrentDictionary where the key is the info (or document) id and the value is a SearchResult
        /// </returns>
        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, IUserInfo userInfo)
        {
            ConcurrentDictionary<int, ISearchResult> searchResults = new ConcurrentDictionary<int, ISearchResult>();
            try
            {
                // The ids go straight into the SQL text as an IN list. An empty list gives "in
                // ()", which SQL Server rejects; the catch below then logs the error and an empty
                // dictionary is returned.
                var allDocIdsForQuery = " [DOCUMENT_SHORTCUT].[id] in (" + string.Join(",", resultIds) + ")";

                /*
                 * Check the search options to see if they are restricted to just archived or open cases
                 * 
                 * If they are we need to amend our SQL accordingly  
                 */
                bool inclArchived = searchDetails.SearchOptions.Count == 0 ? true : false;
                bool inclOpen = searchDetails.SearchOptions.Count == 0 ? true : false; 

                foreach (var option in searchDetails.SearchOptions)
                {
                    if (string.Compare(option.Type, DefaultInfoTypes.Instance.DocumentType, true) == 0 && option.Archived)
                    {
                        inclArchived = true;
                    }

                    if (string.Compare(option.Type, DefaultInfoTypes.Instance.DocumentType, true) == 0 && !option.Archived)
                    {
                        inclOpen = true;
                    }
                }

                /*
                 * The flow for the search results is to query for the clients documents first, followed by the cases and finally the
                 * document libraries.
                 * 
                 * We need to know how to construct the path so we use the IDictionay Key to distinguish between them.
                 * 
                 * We don't know for certain which table network the documents are from but as all the attributes are named in the same
                 * way we can query a combined dataset base for everying leaving it to the relevant code to filter down for themselves  
                 */
                Dictionary<string, ConcurrentDictionary<int, ISearchResult>> queries = new Dictionary<string, ConcurrentDictionary<int, ISearchResult>>();
                ConcurrentDictionary<int, ISearchResult> clientResults = new ConcurrentDictionary<int, ISearchResult>();
                ConcurrentDictionary<int, ISearchResult> caseResults = new ConcurrentDictionary<int, ISearchResult>();
                ConcurrentDictionary<int, ISearchResult> docLibraryResults = new ConcurrentDictionary<int, ISearchResult>();

                /*
                 * On our client and case searches we need to return a handful of additional columns for the path we construct so
                 * work out here what the name column that is used to construct the path is for the client model first 
                 */
                var clientNameAttribute = DataDriven.EntityUtil.GetAttribute("displayname", clientModel, false);

                if (clientNameAttribute == null || string.IsNullOrEmpty(clientNameAttribute.SqlName))
                {
                    clientNameAttribute = DataDriven.EntityUtil.GetAttribute("name", clientModel, false);
                }
                
                if (clientNameAttribute == null || string.IsNullOrEmpty(clientNameAttribute.SqlName))
                {
                    throw new Exception("Client Model does not have the name attribute");
                }

                StringBuilder ssql = new StringBuilder();
                
                // The case query joins the shortcut to its case and then to the owning client.
                // That lets the path show both the client and the case, and it reads the case's
                // closed flag for the open/closed filter.
                ssql.Append("select [DOCUMENT_SHORTCUT].[id] as documentid, [DOCUMENT_SHORTCUT].[name] as documentname, [DOCUMENT_SHORTCUT].fs_id, [DOCUMENT_SHORTCUT].[info_id_fk], [DOCUMENT_SHORTCUT].[acl], [DOCUMENT_SHORTCUT].[folder_id_fk],");

                ssql.AppendFormat(" [{0}].[id] as clientid, [{0}].[{1}] as clientname, [{0}].[reference] as clientreference, [{0}].[closed] as clientclosed, [{0}].[uniqueid] as clientuniqueid, ", clientModel.SqlName, clientNameAttribute.SqlName);
                ssql.Append("[cases].[id] as caseid, [cases].[name] as casename, [cases].[category], [cases].[instance], [cases].[reference] as casereference, [cases].[closed] as caseclosed ");
                ssql.AppendFormat("from [DOCUMENT_SHORTCUT] inner join [cases] on [cases].[id] = [DOCUMENT_SHORTCUT].[info_id_fk] inner join [{0}] on [cases].[clientid]=[{0}].[id] WHERE ([DOCUMENT_SHORTCUT].[deleted]=0 ", clientModel.SqlName);
                ssql.AppendFormat(") AND ({0})", allDocIdsForQuery);
                // Query text is the dictionary key. The value says which result group a row
                // belongs to, and the code below tests which group it is by reference, not by the
                // SQL.
                queries[ssql.ToString()] = caseResults;

                // The client query joins the shortcut directly to the client table through
                // info_id_fk. Here the closed flag comes from the client.
                ssql = new StringBuilder();
                ssql.Append("select [DOCUMENT_SHORTCUT].[id] as documentid, [DOCUMENT_SHORTCUT].[name] as documentname, [DOCUMENT_SHORTCUT].fs_id, [DOCUMENT_SHORTCUT].[info_id_fk], [DOCUMENT_SHORTCUT].[acl], [DOCUMENT_SHORTCUT].[folder_id_fk],");
                ssql.AppendFormat(" [{0}].[id] as clientid, [{0}].[{1}] as clientname, [{0}].[reference] as clientreference, [{0}].[closed] as clientclosed, [{0}].[uniqueid] as clientuniqueid ", clientModel.SqlName, clientNameAttribute.SqlName);
                
                ssql.AppendFormat("from [DOCUMENT_SHORTCUT] inner join [{0}] on [{0}].[id] = [DOCUMENT_SHORTCUT].[info_id_fk] WHERE ([DOCUMENT_SHORTCUT].[deleted]=0 ", clientModel.SqlName);

                ssql.AppendFormat(") AND ({0})", allDocIdsForQuery);
                queries[ssql.ToString()] = clientResults;

                // Library rows carry no closed flag, so the open/closed filter never applies to
                // them. The first format argument is unused; only {1}, the id list, appears in the
                // text.
                queries[string.Format("select [DOCUMENT_SHORTCUT].[id] as documentid, [DOCUMENT_SHORTCUT].[name] as documentname, [DOCUMENT_SHORTCUT].fs_id, [DOCUMENT_SHORTCUT].[info_id_fk], [DOCUMENT_SHORTCUT].[acl], [DOCUMENT_SHORTCUT].[folder_id_fk], [dddocumentlibrary].[id] as libraryid, [dddocumentlibrary].[libraryname] as libraryname, [dddocumentlibrary].[featurelibrary] as featurelibrary from [DOCUMENT_SHORTCUT] inner join [dddocumentlibrary] on [dddocumentlibrary].[id] = [DOCUMENT_SHORTCUT].[info_id_fk] where ({1}) AND [DOCUMENT_SHORTCUT].[deleted]=0", clientModel.SqlName, allDocIdsForQuery)] = docLibraryResults;
                
                using (var conn = ConnectionManager.NewConnection)
                using (var cmd = new SqlCommand(string.Empty, conn))
                {
                    // Dictionary<string, T> has no guaranteed enumeration order, so the case,
                    // client, library order described above is not enforced. If the same shortcut
                    // id came back from two queries, whichever ran last would win in
                    // searchResults.
                    foreach (var query in queries.Keys)
                    {
                        // One connection is reused for every query. It is opened and closed around
                        // each reader, so the next Open finds it closed.
                        cmd.Connection.Open();
                        cmd.CommandText = query;

                        SqlDataReader rdrReader = cmd.ExecuteReader();

                        Dictionary<int, Dictionary<string, object>> documentRows = new Dictionary<int, Dictionary<string, object>>();

                        // All rows are buffered into case-insensitive column dictionaries first.
                        // The reader and connection are closed before GetFolderPath opens its own
                        // connection for each row.
                        while (rdrReader.Read())
                        {
                            // A duplicate documentid replaces the earlier row.
                            documentRows[(int)rdrReader["documentid"]] = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                            for (int i = 0; i < rdrReader.FieldCount; i++)
                            {
                                documentRows[(int)rdrReader["documentid"]][rdrReader.GetName(i)] = rdrReader[i];
                            }
                        }

                        rdrReader.Close();
                        cmd.Connection.Close();

                        foreach (var docId in documentRows.Keys)
                        {
                            bool isClosed = false;

                            if (queries[query] != docLibraryResults)
                            {
                                // The casts assume non-null columns; a DBNull here throws and ends
                                // the whole search through the outer catch. Client rows read
                                // clientclosed; case rows read caseclosed.
                                isClosed = (bool)documentRows[docId][queries[query] == clientResults ? "clientclosed" : "caseclosed"];

                                /*
                                 * Skip results whose open/closed state was not asked for
                                 */
                                if ((inclArchived == false && isClosed == true) || (inclOpen == false && isClosed == false))
                                {
                                    // Ignore
                                    continue;
                                }
                            }

                            ISearchResult searchResult = new SearchResult();

                            // The descriptor type is always DOCUMENT_SHORTCUT, whichever group the
                            // row came from.
                            searchResult.InfoDes = new DocumentInfoDescriptor(DataDriven.KnownDataDrivenEntities.DOCUMENT_SHORTCUT, (int)documentRows[docId]["documentid"], (int)documentRows[docId]["fs_id"], (int)documentRows[docId]["info_id_fk"], (string)documentRows[docId]["documentname"]);

                            var searchPathParts = new List<ISearchPathPart>();

                            if (queries[query] == clientResults || queries[query] == caseResults)
                            {
                                // Both client and case rows start the path with the client part.
                                // The client's closed flag is passed as isClosed, so for case rows
                                // it carries the case's flag.
                                DataDriven.IClientInfoDescriptor proxyInfoDes = new DataDriven.ClientInfoDescriptor(clientModel.ID, (int)documentRows[docId]["clientid"], (string)documentRows[docId]["clientname"], InfoBase.INVALID_ID, (string)documentRows[docId]["clientreference"], isClosed, (Guid)documentRows[docId]["clientuniqueid"]);

                                // A name with one comma is shown with its halves swapped. For
                                // example, "Acme Ltd, 2020" becomes " 2020 Acme Ltd"; the second
                                // half keeps its leading space.
                                if (proxyInfoDes.Name.IndexOf(',') == -1)
                                {
                                    searchPathParts.Add(new SearchPathPart(proxyInfoDes.Name, proxyInfoDes));
                                }
                                else
                                {
                                    // Some clients have their name like: company name, taxyear -- we wanted to show this as taxyear CompanyName
                                    // on the client search
                                    var splitName = proxyInfoDes.Name.Split(',');

                                    // Split always returns at least two parts here, because the
                                    // name contains a comma. So this branch does not run, and a
                                    // name with two or more commas adds no client part at all.
                                    if (splitName.Length == 1)
                                    {
                                        searchPathParts.Add(new SearchPathPart(splitName[0], proxyInfoDes));
                                    }
                                    else if (splitName.Length == 2)
                                    {
                                        searchPathParts.Add(new SearchPathPart(splitName[1] + " " + splitName[0], proxyInfoDes));
                                    }
                                }
                            }

                            if (queries[query] == caseResults)
                            {
                                // The case model is found by the case's category and instance.
                                // Without it the row is dropped entirely, not shown without a case
                                // part.
                                var caseModel = DataDriven.DDMdlCache.Instance.GetModelByCategoryAndInstance((string)documentRows[docId]["category"], (string)documentRows[docId]["instance"]);

                                if (caseModel == null)
                                {
                                    CMSLogger.Logger.WarnFormat("No model found for case id-{0}", documentRows[docId]["caseid"]);
                                    continue;
                                }

                                DataDriven.ICaseInfoDescriptor proxyInfoDes = new DataDriven.CaseInfoDescriptor(caseModel.ID, (int)documentRows[docId]["caseid"], (int)documentRows[docId]["clientid"], (string)documentRows[docId]["casename"], (string)documentRows[docId]["casereference"], isClosed);

                                // Does the user have access to the folders within this matter 
                                if (userInfo != null && userInfo.ID != InfoBase.INVALID_ID && !ACLSecurityManager.Instance.HasPermission(userInfo, proxyInfoDes))
                                {
                                    continue;
                                }

                                searchPathParts.Add(new SearchPathPart(proxyInfoDes.Name.Trim(), proxyInfoDes));
                            }


                            if (queries[query] == docLibraryResults)
                            {
                                IDocumentLibraryInfoDescriptor pi = new DocumentLibraryInfoDescriptor(DataDriven.KnownDataDrivenEntities.LIBRARY, (int)documentRows[docId]["libraryid"], (string)documentRows[docId]["libraryname"], (bool)documentRows[docId]["featurelibrary"]);

                                // LibraryCache is indexed by library id. The value passed is
                                // whatever the cache returns for that id.
                                if (!DocumentLibraryUtil.Instance.AllowAccess(userInfo, DocumentLibraryUtil.Instance.LibraryCache[pi.ID], true))
                                {
                                    continue;
                                }

                                /* 
                                    * If the library is a features my document library and the result is for 
                                    * the user always display it as the user's library (rather than showing the
                                    * users login name)
                                    */
                                var containingFolderName = pi.IsFeature && string.Compare(pi.Name, userInfo.ID.ToString(), true) == 0 ? string.Format("{0}'s Library", userInfo.FriendlyName) : pi.Name;

                                searchPathParts.Add(new SearchPathPart(containingFolderName, pi));
                            }

                            // All of these resultsets contain the folder id that we need to build the path string. (They are resultsets from the Documents and Document Shortcuts tables) 
                            searchPathParts.AddRange(GetFolderPath((int)documentRows[docId]["folder_id_fk"]));

                            searchResult.Path = new SearchPath(searchPathParts);

                            // Each result is also recorded in its group dictionary, which is what
                            // the reference checks above compare against. It is not returned
                            // separately.
                            queries[query][searchResult.InfoDes.ID] = searchResult;
                            searchResults[searchResult.InfoDes.ID] = searchResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed. The caller receives only the results built
                // before the failure, which can be none.
                CMSLogger.Logger.Error(ex);
            }

            // Returns only results that passed the open/closed filter, the case permission check
            // and the library access check.
            return searchResults;
        }

        /// <summary>
        /// Returns the full tree path for a folder
        /// </summary>
        /// <param name="folderId">the id of the folder we want the path for</param>
        /// <returns>a list of ISearchPathParts ordered from top to bottom of the path</returns>
        public List<ISearchPathPart> GetFolderPath(int folderId)
        {
            // This variable is assigned but never read.
            long ticks = DateTime.Now.Ticks;
            StringBuilder sql = new StringBuilder();
            // Recursive CTE t1 walks folder_folder upward from the folder, collecting each child
            // and parent pair up to the root.
            sql.Append("WITH t1 (child_id_fk, parent_id_fk) AS ( ");
            sql.Append("SELECT [child_id_fk], [parent_id_fk] FROM [folder_folder] WHERE [child_id_fk]=");
            sql.Append(folderId.ToString());
            sql.Append(" UNION ALL SELECT t2.child_id_fk, t2.parent_id_fk FROM [folder_folder] AS t2, t1 WHERE t2.child_id_fk = t1.parent_id_fk) ");
            // t2 adds one row for the folder itself with a null child. This covers a folder with
            // no parent link, whose name the final SELECT would otherwise never return.
            sql.Append(", t2 as (select [child_id_fk], [parent_id_fk] from t1 union all select top 1 null, document_folder.id from document_folder");
            sql.Append(" LEFT JOIN folder_folder ON folder_folder.parent_id_fk = document_folder.id  WHERE document_folder.id = ");
            sql.Append(folderId.ToString());
            sql.Append(" AND parent_id_fk NOT IN (select child_id_fk FROM t1))");
            // The result is the folder itself followed by its ancestors in the order the CTE walks
            // upward. Reversing it below gives a path from the top down.
            sql.Append(" SELECT [folder_folder].child_id_fk AS [id], [document_folder].name FROM [folder_folder] JOIN [document_folder]");
            sql.Append(" ON [folder_folder].child_id_fk=[document_folder].id WHERE [folder_folder].child_id_fk=");
            sql.Append(folderId.ToString());
            sql.Append(" UNION ALL ");
            sql.Append("SELECT t2.parent_id_fk, [document_folder].name FROM t2 JOIN [document_folder] ON t2.parent_id_fk=[document_folder].[id]");

            List<ISearchPathPart> pathParts = new List<ISearchPathPart>();
            // Uses its own connection, separate from the one BuildSearchResults holds. That
            // connection is closed while this method runs.
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var cmd = new SqlCommand(sql.ToString(), conn))
            {
                try
                {
                    cmd.Connection.Open();

                    // Fetch this and just iterate over it adding it to the list of IDataDrivenInfos
                    SqlDataReader rdrReader = cmd.ExecuteReader();

                    while (rdrReader.Read())
                    {
                        // Casts assume the id and name columns are non-null.
                        DataDriven.IFolderInfoDescriptor folder = new DataDriven.FolderInfoDescriptor((int)rdrReader["id"], (string)rdrReader["name"]);
                        pathParts.Add(new SearchPathPart(folder.Name, folder));
                    }

                    rdrReader.Close();
                    cmd.Connection.Close();
                }
                catch (Exception ex)
                {
                    string errormessage = "Failed to get parent path.";
                    CMSLogger.Logger.Error(errormessage, ex);
                    // The original exception is logged but not passed on. Callers get a
                    // CMSException carrying only the message; in BuildSearchResults this ends the
                    // whole search.
                    throw new CMSException(errormessage);
                }
            }

            // Turns the list, read from the folder upward, into root-first order. For example,
            // rows [Sub, Parent, Root] become [Root, Parent, Sub].
            pathParts.Reverse();

            return pathParts;
        }

        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            return RequiresIndexResult.NOT_REQUIRED_DELETE;
        }

        /// <summary>
        /// Returns the Info that this document contributor represents. This may be document shortcut info,
        /// or the document looked up by the ID carried by a descriptor or info.
        /// </summary>
        /// <param name="eventObject">
        /// An Info of type Document Shortcut, a DataDriven.IDDInfoDescriptor of
        /// type Document Shortcut, or an Info that carries the ID of the document.
        /// </param>
        /// <returns>
        /// The IInfo represented by the event object
        /// </returns>
        public IInfo ResolveInfo(object eventObject)
        {
            // The order of these checks matters. A shortcut info is returned as is, while other
            // infos and descriptors are looked up again by ID.
            if (eventObject is IDocumentShortcutInfo)
            {
                return eventObject as IDocumentShortcutInfo;
            }
            else if (eventObject is DataDriven.IDDInfoDescriptor && string.Compare((eventObject as DataDriven.IDDInfoDescriptor).ModelId, DataDriven.KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true) == 0)
            {
                // A descriptor of any other model falls through to the next branch only if it is
                // also an IInfo; otherwise the result is null.
                return Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument((eventObject as DataDriven.IDDInfoDescriptor).ID);
            }
            else if (eventObject is IInfo)
            {
                return Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument((eventObject as IInfo).ID);
            }

            return null;
        }

        public string ModelId
        {
            get
            {
                return DataDriven.KnownDataDrivenEntities.DOCUMENT_SHORTCUT;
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
                return DefaultInfoTypes.Instance.DocumentType;
            }
        }

        public List<string> SearchFields
        {
            get
            {
                // The list is built lazily once per instance and then shared. Callers who change
                // it change it for every later read.
                if (this.fields == null)
                {
                    this.fields = new List<string>();
                    this.fields.Add(DocumentSearchFields.FULL_DOCUMENT_NAME);
                    this.fields.Add(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT);
                    this.fields.Add(DocumentSearchFields.EXTENSION);
                    this.fields.Add(LuceneHelper.ID);
                    this.fields.AddRange(LuceneHelper.GetDDSearchFields(DataDriven.KnownDataDrivenEntities.DOCUMENT));
                }

                return this.fields;
            }
        }

        #region "Shortcut methods"
        /// <summary>
        /// Allows the search session to set the dictionary of indexers for each supported extension. A document with the appropriate extension will be indexed by the indexer
        /// registered for that extension.
        /// </summary>
        private Dictionary<string, IFileIndexer> _extIndexerDict = new Dictionary<string, IFileIndexer>();

        /// <summary>
        /// Mantains the reference the SearchMgmtSession object that is used to get the file indexers.
        /// </summary>
        private ISearchMgmtSession _searchMgmtSession = null;

        /// <summary>
        /// Initializes a new instance of the DocumentShortcutIndexContributer class.
        /// </summary>
        public DocumentShortcutIndexContributer()
        {
        }

        /// <summary>
        /// Constructs a Lucene.Net document and populates it with the base fields. This document will be added to the
        /// search index.
        /// </summary>
        /// <param name="info">An Info object</param>
        /// <returns>The lucene document to be indexed</returns>
        public Lucene.Net.Documents.Document ConstructLuceneDocument(IInfo info)
        {
            string fileContents = string.Empty;

            // The shortcut's content is copied from the index entry of its target document, not
            // read from a file. This needs SearchMgmtSession to be set to a SearchMgmtSession
            // instance; otherwise it throws a null reference. An item that is not a shortcut is
            // reloaded by id, and left to the overload if it still is not one.
            var shortcutInfo = (info as IDocumentShortcutInfo) ?? (DocumentMgmtSessionSingleton.MasterSession.GetDocument(info.ID) as IDocumentShortcutInfo);
            if (shortcutInfo == null)
            {
                return this.ConstructLuceneDocument(info, fileContents);
            }

            var searchDocuments = (this._searchMgmtSession as SearchMgmtSession).GetIndexDocument(shortcutInfo.TargetDocumentId, DataDriven.KnownDataDrivenEntities.DOCUMENT);
            if (searchDocuments.Count > 0)
            {
                fileContents = searchDocuments[0].Get(DocumentSearchFields.CONTENT);
            }

            // The stored CONTENT field can be missing, and Get then returns null. An empty string
            // keeps the Field constructor below from receiving null.
            if (fileContents == null)
            {
                fileContents = string.Empty;
            }

            return this.ConstructLuceneDocument(info, fileContents);
        }

        /// <summary>
        /// Constructs a Lucene.Net document from a given file. This document will be added to the
        /// search index.
        /// </summary>
        /// <param name="info">An Info object</param>
        /// <param name="content">The contents of the file</param>
        /// <returns>The lucene document to be indexed</returns>
        public Lucene.Net.Documents.Document ConstructLuceneDocument(IInfo info, string content)
        {
            IDocumentShortcutInfo shortcut = info as IDocumentShortcutInfo;
            if (shortcut == null)
            {
                CMSLogger.Logger.WarnFormat(
                    "Document {0} is in the search queue but not serialized as a document",
                    info.ID);
                // Falls back to reloading by id when the queued item was not serialized as a
                // shortcut.
                shortcut = DocumentMgmtSessionSingleton.MasterSession.GetDocument(info.ID) as IDocumentShortcutInfo;
            }

            if (shortcut == null)
            {
                CMSLogger.Logger.ErrorFormat(
                    "Item {0} is in the search queue as a document, but does not exist",
                    info.ID);

                // Return null so that we won't index this document, as the document no longer exists
                return null;
            }

            try
            {
                Document document = new Document();
                string ext = FileSystemLayer.GetExtension(shortcut.Name);

                // The ID and the name fields are stored, so hits can be shown and the document
                // found again. The metadata fields are indexed only.
                document.Add(new Field(LuceneHelper.ID, shortcut.ID.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.FULL_DOCUMENT_NAME, shortcut.Name, Field.Store.YES, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT, FileSystemLayer.GetFileNameWithoutExtension(shortcut.Name), Field.Store.YES, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.EXTENSION, ext, Field.Store.YES, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.VERSION, shortcut.Version.ToString(), Field.Store.YES, LuceneHelper.NotAnalyzed));
                document.Add(new Field(DocumentSearchFields.FSID, shortcut.FSID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.INFOID, shortcut.InfoID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.CREATED, LuceneHelper.CreatedFormattedSearchDate(shortcut.Created), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.MODIFIED, LuceneHelper.CreatedFormattedSearchDate(shortcut.Modified), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.OWNER, shortcut.Owner.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.CREATED_BY, shortcut.CreatedBy.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.LAST_MODIFIED_BY, shortcut.LastModifiedBy.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.STATUS, shortcut.Status.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.SIZE, shortcut.Size.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                // A null VersionTag would make the Field constructor throw. The catch below then
                // turns that into a null document.
                document.Add(new Field(DocumentSearchFields.VERSION_TAG, shortcut.VersionTag, Field.Store.NO, LuceneHelper.Analyzed));
                document.Add(new Field(DocumentSearchFields.FOLDERID, shortcut.FolderID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));

                // CONTENT is stored so that GetAbstract can highlight it later, and so that
                // shortcuts to this entry can copy it.
                document.Add(new Field(DocumentSearchFields.CONTENT, content, Field.Store.YES, LuceneHelper.Analyzed));

                // Data-driven attributes are loaded from the document model using the shortcut's
                // own id, not the target's. If nothing is found, no extra fields are added.
                DataDriven.IDataDrivenInfo ddInfo = DataDriven.DataDrivenEntityPersistence.Instance.FindByPrimaryKey(documentModel, info.ID, null, false);

                if (ddInfo != null)
                {
                    document = LuceneHelper.AddDDFields(document, ddInfo);
                }

                return document;
            }
            catch (Exception ex)
            {
                // Any failure while building the entry is logged with the id. Returning null skips
                // indexing it rather than letting the exception propagate.
                CMSLogger.Logger.Error(string.Format("Failed to construct Lucene document for docId={0}. Exception... {1}", info.ID, ex.Message), ex);
                return null;
            }
        }
        #endregion

        public string NotifyClass
        {
            get
            {
                return NotificationClass.DOCUMENT.ToString();
            }
        }

        public NotificationType NotifyType
        {
            get
            {
                return NotificationType.ALL;
            }
        }

        public ISearchMgmtSession SearchMgmtSession
        {
            set
            {
                _searchMgmtSession = value;
            }
        }
    }
}
