/*
 * Turns document records into Lucene entries and turns Lucene hits back into search results with a
 * readable location path. On construction it loads file-indexer plugins into an extension map.
 * Index entries combine document metadata, the extracted text content, email header attributes for
 * mail files, and data-driven fields. Re-indexing without new content reads the stored content
 * back through the search session, so SearchMgmtSession must be set before that overload runs. For
 * results, matching document IDs go into three SQL queries (case, client and library documents);
 * each row passes closed-state, permission and library-access filters and gets a path ending in
 * its folder chain.
 */
using Aspose.Email;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Plugin;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace CMS.Business.DataDriven.Archive
{
    public class DocumentIndexContributer : IIndexContributer
    {
        /// <summary>
        /// Both models come from the model cache when the object is created; clientModel supplies
        /// the client table and column names used in the SQL built by BuildSearchResults.
        /// </summary>
        IDataDrivenModel documentModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
        IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
        /// <summary>
        /// Cache for SearchFields, filled on its first read.
        /// </summary>
        List<String> fields = null;
        /// <summary>
        /// Maps a lowercase file extension to the first plugin that claimed it.
        /// </summary>
        private Dictionary<String, IFileIndexer> _extIndexerDict = new Dictionary<string, IFileIndexer>();
        /// <summary>
        /// Set only through the SearchMgmtSession property; read by ConstructLuceneDocument(IInfo).
        /// </summary>
        private ISearchMgmtSession _searchMgmtSession = null;

        public DocumentIndexContributer()
        {
            GetFileIndexers();
        }

        /// <summary>
        /// Asks the plugin manager for every plugin implementing IFileIndexer and registers each
        /// supported extension in lowercase. When two plugins claim the same extension, the one
        /// found first keeps it. A failure is logged, and the map keeps whatever was added before
        /// the exception.
        /// </summary>
        private void GetFileIndexers()
        {
            try
            {
                var _fileIndexerFactory = new PluginManager();
                _fileIndexerFactory.InterfacePlugin = true;
                _fileIndexerFactory.PluginType = typeof(IFileIndexer);
                var plugins = _fileIndexerFactory.GetPlugins();
                foreach (var plugin in plugins)
                {
                    var fileIndexer = plugin as IFileIndexer;
                    foreach (var e in fileIndexer.SupportedExtensions)
                    {
                        if (!_extIndexerDict.ContainsKey(e.ToLower()))
                            _extIndexerDict.Add(e.ToLower(), fileIndexer);

                    }
                }
                CMSLogger.Logger.Debug(String.Format("DocumentIndexContributer registered {0} file extensions as indexable", _extIndexerDict.Count));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Rebuilds an entry without re-extracting text: it takes the CONTENT value already stored
        /// for this ID in the index and passes it to the two-argument overload. If the index has no
        /// entry or no content, the document is indexed with empty content.
        /// </summary>
        public Lucene.Net.Documents.Document ConstructLuceneDocument(IInfo info)
        {
            if (info == null)
                return null;
            String content = String.Empty;

            // The session must be assigned through the SearchMgmtSession property before this
            // call, because it is used without a null check.
            var results = (_searchMgmtSession as SearchMgmtSession).GetIndexDocument(info.ID, KnownDataDrivenEntities.DOCUMENT);
            if (results.Count > 0)
                content = results[0].Get(DocumentSearchFields.CONTENT);

            if (content == null)
                content = String.Empty;
            return ConstructLuceneDocument(info, content);
        }

        /// <summary>
        /// Returns null when info is null, when no document with that ID exists, or when building
        /// the entry throws. Callers therefore get null for every kind of failure.
        /// </summary>
        public Lucene.Net.Documents.Document ConstructLuceneDocument(IInfo info, String content)
        {
            if (info == null)
                return null;
            // Queue items may arrive as a plain IInfo; in that case the document is loaded from
            // the master session by its ID.
            var docInfo = info as IDocumentInfo;
            if (docInfo == null)
            {
                CMSLogger.Logger.WarnFormat("Document {0} is in the search queue but not serialized as a document", info.ID);
                docInfo = Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(info.ID);
            }
            if (docInfo == null)
            {
                CMSLogger.Logger.ErrorFormat("Item {0} is in the search queue as a document, but does not exist", info.ID);
                return null;
            }


            try
            {
                Lucene.Net.Documents.Document luceneDoc = new Lucene.Net.Documents.Document();

                String docExt = Business.Doc.FileSystemLayer.GetExtension(docInfo.Name);
                // Fields stored with Store.YES can be read back from a hit; Store.NO fields are
                // only searchable.
                luceneDoc.Add(new Field(LuceneHelper.ID, docInfo.ID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                // Two values go under the same field name, the full name and the name without
                // extension, so a query matches either form. For "report.pdf" both "report.pdf"
                // and "report" are indexed.
                luceneDoc.Add(new Field(DocumentSearchFields.FULL_DOCUMENT_NAME, docInfo.Name, Field.Store.NO, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.FULL_DOCUMENT_NAME, Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(docInfo.Name), Field.Store.NO, LuceneHelper.Analyzed));
                // Not analyzed and lowercased, so the whole base name is a single term. For
                // "Report.PDF" the term is "report".
                luceneDoc.Add(new Field(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT, Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(docInfo.Name).ToLower(), Field.Store.NO, LuceneHelper.NotAnalyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.EXTENSION, docExt, Field.Store.NO, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.VERSION, docInfo.Version.ToString(), Field.Store.NO, LuceneHelper.NotAnalyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.FSID, docInfo.FSID.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.INFOID, docInfo.InfoID.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                // Dates go through CreatedFormattedSearchDate so that both date fields use the
                // same text format.
                luceneDoc.Add(new Field(DocumentSearchFields.CREATED, LuceneHelper.CreatedFormattedSearchDate(docInfo.Created), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.MODIFIED, LuceneHelper.CreatedFormattedSearchDate(docInfo.Modified), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.OWNER, docInfo.Owner.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.CREATED_BY, docInfo.CreatedBy.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.LAST_MODIFIED_BY, docInfo.LastModifiedBy.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.STATUS, docInfo.Status.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.SIZE, docInfo.Size.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.VERSION_TAG, docInfo.VersionTag, Field.Store.YES, LuceneHelper.Analyzed));
                luceneDoc.Add(new Field(DocumentSearchFields.FOLDERID, docInfo.FolderID.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
                // The content is indexed and stored, so it can be read back for re-indexing and
                // by GetAbstract.
                luceneDoc.Add(new Field(DocumentSearchFields.CONTENT, content, Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                // Runs after CONTENT has been added, so email headers are added to the same entry.
                ExtractEmailMetadata(luceneDoc, docExt, docInfo);

                // Data-driven attributes come from info when it already carries them; otherwise
                // the record is loaded by primary key from the document model. When neither source
                // gives a record, the entry is returned without those fields.
                IDataDrivenInfo ddInfo = info as IDataDrivenInfo;
                if (ddInfo == null)
                {
                    ddInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(documentModel, info.ID, null, false);
                }
                if (ddInfo != null)
                    luceneDoc = LuceneHelper.AddDDFields(luceneDoc, ddInfo);

                return luceneDoc;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(String.Format("Failed to construct Lucene document for docId={0}. Exception... {1}", info.ID, ex.Message), ex);
            }
            return null;
        }

        /// <summary>
        /// Adds email header fields taken from the document's attributes, not from the file. The
        /// config flag defaults to true, so the step runs unless "cms.index.email.metadata" is set
        /// to false. Any exception is logged and leaves the fields added so far in place.
        /// </summary>
        private void ExtractEmailMetadata(Lucene.Net.Documents.Document luceneDoc, String docExt, IDocumentInfo docInfo)
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.index.email.metadata", true))
                return;
            try
            {
                LoadOptions loadOptions = new MsgLoadOptions();
                // Only the extensions ".mht", ".msg" and ".eml" get past this switch. Any other
                // value returns with no email fields added.
                switch (Path.GetExtension(docExt))
                {
                    case ".mht":
                        loadOptions = new MhtmlLoadOptions();
                        break;
                    case ".msg":
                        loadOptions = new MsgLoadOptions();
                        break;
                    case ".eml":
                        loadOptions = new EmlLoadOptions();
                        break;
                    default:
                        return;
                }
                if (loadOptions == null)
                    return;

                // Each header is added only when the attribute exists, and its value is read as a
                // string.
                if (docInfo["oe.doc.emailfrom"] != null)
                    luceneDoc.Add(new Field(EmailSearchFields.FROM_ADDRESS, docInfo["oe.doc.emailfrom"].Value as String, Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                if (docInfo["oe.doc.emailto"] != null)
                    luceneDoc.Add(new Field(EmailSearchFields.TO_ADDRESS, docInfo["oe.doc.emailto"].Value as String, Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                if (docInfo["oe.doc.emailcc"] != null)
                    luceneDoc.Add(new Field(EmailSearchFields.CC_ADDRESS, docInfo["oe.doc.emailcc"].Value as String, Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                if (docInfo["oe.doc.emailbcc"] != null)
                    luceneDoc.Add(new Field(EmailSearchFields.BCC_ADDRESS, docInfo["oe.doc.emailbcc"].Value as String, Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                // The date is added only when it is a DateTime later than DateTimeUtil.MIN_VALUE.
                // The same value is written to both the sent and the received date fields.
                if (docInfo["oe.doc.emaildate"] != null && docInfo["oe.doc.emaildate"].Value is DateTime && (DateTime)docInfo["oe.doc.emaildate"].Value > Business.Util.DateTimeUtil.MIN_VALUE)
                {
                    luceneDoc.Add(new Field(EmailSearchFields.SENT_DATE, Business.Search.LuceneHelper.CreatedFormattedSearchDate((DateTime)docInfo["oe.doc.emaildate"].Value), Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                    luceneDoc.Add(new Field(EmailSearchFields.RECEIEVED_DATE, Business.Search.LuceneHelper.CreatedFormattedSearchDate((DateTime)docInfo["oe.doc.emaildate"].Value), Field.Store.YES, Business.Search.LuceneHelper.Analyzed));
                }
                if (docInfo["oe.doc.emailsubject"] != null)
                    luceneDoc.Add(new Field(EmailSearchFields.SUBJECT, docInfo["oe.doc.emailsubject"].Value as String, Field.Store.YES, Business.Search.LuceneHelper.Analyzed));

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns a new empty dictionary and does not read the passed document.
        /// </summary>
        public Dictionary<String, String> GetIndexedFields(Lucene.Net.Documents.Document luceneDocument)
        {
            Dictionary<String, String> currentDocumentFields = new Dictionary<string, string>();
            return currentDocumentFields;
        }

        /// <summary>
        /// Always returns an empty string; abstracts for documents come from GetAbstract instead.
        /// </summary>
        public String ConstructAbstract(IInfo info)
        {
            return String.Empty;
        }


        /// <summary>
        /// Builds a snippet from the CONTENT text stored at index time. The text is tokenized with
        /// the given analyzer under the CONTENT field name, and the highlighter picks the
        /// best-scoring fragment. Empty or missing content, or no fragment found, gives an empty
        /// string.
        /// </summary>
        public String GetAbstract(Lucene.Net.Documents.Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            var contents = luceneDocument.Get(DocumentSearchFields.CONTENT);
            String highlightedResults = String.Empty;
            if (!String.IsNullOrEmpty(contents))
            {
                using (var reader = new StringReader(contents))
                {
                    TokenStream tokenStream = analyzer.GetTokenStream(DocumentSearchFields.CONTENT, reader);
                    highlightedResults = highlighter.GetBestFragment(tokenStream, contents);
                }
            }

            return highlightedResults == null ? String.Empty : highlightedResults;
        }
        #region Converting docSearchResults into ISearchResults

        /// <summary>
        /// Fills one dictionary keyed by document ID from three queries: documents under a case,
        /// documents attached directly to a client, and documents in a library. Each query maps to
        /// its own result dictionary, and that map is used both to run the queries and, in the
        /// loop, to tell which kind of row is being handled. When a document ID comes back from
        /// more than one query, the query processed later overwrites the earlier result.
        /// </summary>
        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, Business.User.IUserInfo userInfo)
        {
            var results = new ConcurrentDictionary<int, ISearchResult>();
            try
            {
                // For resultIds [5, 9] this gives " [document].[id] in (5,9)", which is appended
                // to each of the three queries.
                var query = String.Format(" [document].[id] in ({0})", String.Join(",", resultIds));
                // With no search options both flags start true, so closed items are not filtered.
                // Otherwise a Document option with Archived set turns on matchCaseClosed, and one
                // without Archived turns on matchClientClosed.
                bool matchCaseClosed = searchDetails.SearchOptions.Count == 0;
                bool matchClientClosed = searchDetails.SearchOptions.Count == 0;
                foreach (var opt in searchDetails.SearchOptions)
                {
                    if (String.Compare(opt.Type, DefaultInfoTypes.Instance.DocumentType, ignoreCase: true) == 0 && opt.Archived)
                    {
                        matchCaseClosed = true;
                    }
                    if (String.Compare(opt.Type, DefaultInfoTypes.Instance.DocumentType, ignoreCase: true) == 0 && !opt.Archived)
                    {
                        matchClientClosed = true;
                    }
                }
                var sqlQueries = new Dictionary<string, ConcurrentDictionary<int, ISearchResult>>();
                var searchClientResults = new ConcurrentDictionary<int, ISearchResult>();
                var searchCaseResults = new ConcurrentDictionary<int, ISearchResult>();
                var searchLibraryResults = new ConcurrentDictionary<int, ISearchResult>();
                // The client column shown as the name is displayname when the model defines it
                // with a SQL name, otherwise name.
                var nameDescriptor = EntityUtil.GetAttribute("displayname", clientModel, false);
                if (nameDescriptor == null || String.IsNullOrEmpty(nameDescriptor.SqlName))
                    nameDescriptor = EntityUtil.GetAttribute("name", clientModel, false);
                if (string.IsNullOrEmpty(nameDescriptor.SqlName))
                {
                    throw new Exception("Client Model does not have the name attribute");
                }
                StringBuilder docSearchStr = new StringBuilder();

                #region Query from matter
                docSearchStr.Append("select [document].[id] as documentid, [document].[name] as documentname, [document].[info_id_fk], [document].[fs_id], [document].[acl], [document].[folder_id_fk],");
                docSearchStr.AppendFormat(" [{0}].[id] as clientid, [{0}].[{1}] as clientname, [{0}].[reference] as clientreference, [{0}].[closed] as clientclosed, ", clientModel.SqlName, nameDescriptor.SqlName);
                docSearchStr.Append("[cases].[id] as caseid, [cases].[name] as casename, [cases].[category], [cases].[instance], [cases].[reference] as casereference, [cases].[closed] as caseclosed ");
                // The WHERE clause's parentheses are opened here and closed by the next
                // AppendFormat, giving "WHERE ([document].[deleted]=0 ) AND ( [document].[id] in
                // (...))".
                docSearchStr.AppendFormat("from [document] inner join [cases] on [cases].[id] = [document].[info_id_fk] inner join [{0}] on [cases].[clientid]=[{0}].[id] WHERE ([document].[deleted]=0 ", clientModel.SqlName);
                docSearchStr.AppendFormat(") AND ({0})", query);
                // When a flag is false, the SQL filters rows by closed = 0, and the loop below
                // checks the flags again on each row.
                if (!matchCaseClosed)
                    docSearchStr.Append(" AND [cases].[closed] = 0");
                if (!matchClientClosed)
                    docSearchStr.AppendFormat(" AND [{0}].[closed] = 0", clientModel.SqlName);
                
                sqlQueries[docSearchStr.ToString()] = searchCaseResults;
                #endregion

                #region Query from client
                docSearchStr = new StringBuilder();
                docSearchStr.Append("select [document].[id] as documentid, [document].[name] as documentname, [document].[info_id_fk], [document].[fs_id], [document].[acl], [document].[folder_id_fk],");
                docSearchStr.AppendFormat(" [{0}].[id] as clientid, [{0}].[{1}] as clientname, [{0}].[reference] as clientreference, [{0}].[closed] as clientclosed, [{0}].[uniqueid] as clientuniqueid ", clientModel.SqlName, nameDescriptor.SqlName);
                // Here the document's info_id_fk points straight at the client row. Only this
                // query selects uniqueid, which is why the descriptor below checks for
                // clientuniqueid.
                docSearchStr.AppendFormat("from [document] inner join [{0}] on [{0}].[id] = [document].[info_id_fk] WHERE ([document].[deleted]=0 ", clientModel.SqlName);
                docSearchStr.AppendFormat(") AND ({0})", query);
                if (!matchClientClosed)
                    docSearchStr.AppendFormat(" AND [{0}].[closed] = 0", clientModel.SqlName);
                sqlQueries[docSearchStr.ToString()] = searchClientResults;
                #endregion


               
#region Query for DocumentLibrary
                docSearchStr = new StringBuilder();
                // Library documents have no client or closed state, so this query adds no closed
                // filter.
                docSearchStr.Append(String.Format("select [document].[id] as documentid, [document].[name] as documentname, [document].[info_id_fk], [document].[fs_id], [document].[acl], [document].[folder_id_fk], [dddocumentlibrary].[id] as libraryid, [dddocumentlibrary].[libraryname] as libraryname, [dddocumentlibrary].[featurelibrary] as featurelibrary from [document] inner join [dddocumentlibrary] on [dddocumentlibrary].[id] = [document].[info_id_fk] where ({1}) AND [document].[deleted]=0", clientModel.SqlName, query));
                sqlQueries[docSearchStr.ToString()] = searchLibraryResults;
#endregion

                using (var con = ConnectionManager.NewConnection)
                using (var cmd = new SqlCommand(String.Empty, con))
                {
                    // Each query opens the connection, reads every row into readTemp, and closes
                    // the connection before the rows are processed. Closing is needed because Open
                    // on an already open SqlConnection throws on the next query.
                    foreach (var docsearch in sqlQueries.Keys) {
                        cmd.Connection.Open();
                        cmd.CommandText = docsearch;
                        SqlDataReader reader = cmd.ExecuteReader();
                        Dictionary< Int32, Dictionary<String, Object>> readTemp = new Dictionary<Int32, Dictionary<String, Object>>();
                        while (reader.Read())
                        {
                            // Column lookups ignore case. When a document ID comes back in several
                            // rows, the last row read is kept.
                            readTemp[(Int32)reader["documentid"]] = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                readTemp[(Int32)reader["documentid"]][reader.GetName(i)] = reader[i];
                            }
                        }
                        reader.Close();
                        cmd.Connection.Close();
                        foreach (int id in readTemp.Keys)
                        {
                            var closed = false;
                            // Library rows skip the closed check and keep closed = false. Client
                            // rows test clientclosed and case rows test caseclosed. For example,
                            // with one Document option without Archived, matchCaseClosed is false
                            // and matchClientClosed is true, so rows whose flag is closed are
                            // skipped.
                            if ((sqlQueries[docsearch] != searchLibraryResults))
                            {
                                closed = (Boolean)readTemp[id][sqlQueries[docsearch] == searchClientResults ? "clientclosed" : "caseclosed"];
                                if ((!matchCaseClosed && closed) || (!matchClientClosed && !closed))
                                    continue;
                            }
                            var iSearchResult = (ISearchResult)new SearchResult();
                            iSearchResult.InfoDes = new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, (int)readTemp[id]["documentid"], (int)readTemp[id]["fs_id"], (int)readTemp[id]["info_id_fk"], (String)readTemp[id]["documentname"]);
                            var renderPath = new List<ISearchPathPart>();
                            if (sqlQueries[docsearch] == searchClientResults || sqlQueries[docsearch] == searchCaseResults)
                            {
                                // Case rows have no clientuniqueid column and get Guid.Empty.
                                var clientDes = (IClientInfoDescriptor)new ClientInfoDescriptor(clientModel.ID, (int)readTemp[id]["clientid"], (String)readTemp[id]["clientname"], InfoBase.INVALID_ID, (String)readTemp[id]["clientreference"], closed, readTemp[id].ContainsKey("clientuniqueid") ? (Guid)readTemp[id]["clientuniqueid"] : Guid.Empty);
                                #region build the "last, first" name
                                // A name with one comma is shown as "second first": "Smith,John"
                                // becomes "John Smith". A name without a comma is used as is. A
                                // name with two or more commas adds no client part.
                                if (clientDes.Name.IndexOf(",") != -1)
                                {
                                    var nameSplit = clientDes.Name.Split(new char[] { ',' });
                                    if (nameSplit.Length == 1)
                                    {
                                        renderPath.Add(new SearchPathPart(nameSplit[0], clientDes));
                                    }
                                    else if (nameSplit.Length == 2)
                                    {
                                        renderPath.Add(new SearchPathPart(nameSplit[1] + " " + nameSplit[0], clientDes));
                                    }
                                }
                                else
                                {
                                    renderPath.Add(new SearchPathPart(clientDes.Name, clientDes));
                                }
                                #endregion
                            }

                            if(sqlQueries[docsearch] == searchCaseResults)
                            {
                                // The case's model is found from its category and instance
                                // columns. A row whose model is missing is logged and left out of
                                // the results.
                                var caseModel = DDMdlCache.Instance.GetModelByCategoryAndInstance((String)readTemp[id]["category"], (String)readTemp[id]["instance"]);

                                #region Security Checking
                                if (caseModel == null)
                                {
                                    CMSLogger.Logger.WarnFormat("No model found for case id-{0}", readTemp[id]["caseid"]);
                                    continue;
                                }
                                var caseDescriptor = (ICaseInfoDescriptor)new CaseInfoDescriptor(caseModel.ID, (int)readTemp[id]["caseid"], (int)readTemp[id]["clientid"], (String)readTemp[id]["casename"], (String)readTemp[id]["casereference"], closed);
                                // The ACL check only runs for a user with a valid ID; a null user
                                // or one with INVALID_ID sees the case documents without it.
                                if (userInfo != null && userInfo.ID != InfoBase.INVALID_ID && !CMS.Security.ACLSecurityManager.Instance.HasPermission(userInfo, caseDescriptor))
                                {
                                    continue;
                                }
                                #endregion

                                renderPath.Add(new SearchPathPart(caseDescriptor.Name.Trim(), caseDescriptor));
                            }


#region Render path for DocumentLibrary
                            if (sqlQueries[docsearch] == searchLibraryResults)
                            {
                                var libDescriptor = new DocumentLibraryInfoDescriptor(KnownDataDrivenEntities.LIBRARY, (int)readTemp[id]["libraryid"], (String)readTemp[id]["libraryname"], (bool)readTemp[id]["featurelibrary"]);
                                // The access check uses the cached library entry under the row's
                                // library ID.
                                if (!DocumentLibraryUtil.Instance.AllowAccess(userInfo, DocumentLibraryUtil.Instance.LibraryCache[libDescriptor.ID], true))
                                {
                                    continue;
                                }
                                // A feature library named after the user's ID is shown under the
                                // user's friendly name. For user 42 and a feature library named
                                // "42", the part reads "<FriendlyName>'s Library"; any other
                                // library keeps its own name.
                                var renderName = libDescriptor.IsFeature && String.Compare(libDescriptor.Name, userInfo.ID.ToString(), ignoreCase: true) == 0 ? $"{userInfo.FriendlyName}'s Library" : libDescriptor.Name;

                                renderPath.Add(new SearchPathPart(renderName, libDescriptor));
                            }
#endregion
                            #region Render path for folder
                            // Folder parts are added after the client, case or library parts, so
                            // the path goes from the owning item down to the document's folder.
                            renderPath.AddRange(GetFolderPath((int)readTemp[id]["folder_id_fk"]));
                            #endregion

                            iSearchResult.Path = new SearchPath(renderPath);

                            // Each result is stored both in its query's own dictionary and in the
                            // combined dictionary that is returned.
                            sqlQueries[docsearch][iSearchResult.InfoDes.ID] = iSearchResult;
                            results[iSearchResult.InfoDes.ID] = iSearchResult;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the method returns whatever results were added before
                // it.
                CMSLogger.Logger.Error(ex);
            }
            return results;
        }

        /// <summary>
        /// A recursive CTE walks folder_folder upward from the given folder through its parent
        /// links. The final select lists the folder itself followed by its ancestors, with names
        /// from document_folder. Reverse flips the read order, so the given folder's own part comes
        /// last. A database error is logged and rethrown as a CMSException with a fixed message.
        /// </summary>
        public List<ISearchPathPart> GetFolderPath(int folderId)
        {
            long start = DateTime.Now.Ticks;

            StringBuilder builder = new StringBuilder();
            builder.Append("WITH t1 (child_id_fk, parent_id_fk) AS ");
            builder.Append("( ");

            builder.Append("SELECT [child_id_fk], [parent_id_fk] FROM [folder_folder] WHERE [child_id_fk]=");
            builder.Append(folderId.ToString());
            builder.Append(" UNION ALL ");
            builder.Append("SELECT t2.child_id_fk, t2.parent_id_fk FROM [folder_folder] AS t2, t1 WHERE t2.child_id_fk = t1.parent_id_fk) ");
            builder.Append(", t2 as (select [child_id_fk], [parent_id_fk] from t1 union all select top 1 null, document_folder.id from document_folder");
            builder.Append(" LEFT JOIN folder_folder ON folder_folder.parent_id_fk = document_folder.id  WHERE document_folder.id = ");
            builder.Append(folderId.ToString());
            builder.Append(" AND parent_id_fk NOT IN (select child_id_fk FROM t1))");
            builder.Append(" SELECT [folder_folder].child_id_fk AS [id], [document_folder].name FROM [folder_folder] JOIN [document_folder]");
            builder.Append(" ON [folder_folder].child_id_fk=[document_folder].id WHERE [folder_folder].child_id_fk=");
            builder.Append(folderId.ToString());
            builder.Append(" UNION ALL ");
            builder.Append("SELECT t2.parent_id_fk, [document_folder].name FROM t2 JOIN [document_folder] ON t2.parent_id_fk=[document_folder].[id]");
            List<ISearchPathPart> path = new List<ISearchPathPart>();
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            using (SqlCommand command = new SqlCommand(builder.ToString(), connection))
            try
            {
                command.Connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    IFolderInfoDescriptor descriptor = new FolderInfoDescriptor((int)reader["id"], (String)reader["name"]);
                    path.Add(new SearchPathPart(descriptor.Name, descriptor));
                }
                reader.Close();
                command.Connection.Close();
            }
            catch (Exception ex)
            {
                var error = "Failed to get parent path.";
                CMSLogger.Logger.Error(error, ex);
                throw new Exceptions.CMSException(error);
            }
            path.Reverse();
            return path;
        }

        /// <summary>
        /// Every document is reported as needing indexing; info is not inspected.
        /// </summary>
        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            return RequiresIndexResult.REQUIRED;
        }

        /// <summary>
        /// A document info is returned as is; a document descriptor or another info is looked up by its ID.
        /// </summary>
        public IInfo ResolveInfo(object eventObject)
        {
            // The document-info check comes first, because a document info may also be an IInfo
            // and would otherwise be reloaded.
            if (eventObject is IDocumentInfo)
            {
                return eventObject as IDocumentInfo;
            }
            if (eventObject is IDDInfoDescriptor && string.Compare((eventObject as IDDInfoDescriptor).ModelId, KnownDataDrivenEntities.DOCUMENT, true) == 0)
            {
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument((eventObject as IDDInfoDescriptor).ID);
            }
            // Any other IInfo is treated as a document ID and loaded; unrelated objects resolve to
            // null.
            if (eventObject is IInfo)
            {
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument((eventObject as IInfo).ID);
            }
            return null;
        }
        #endregion

        #region IIndexContributer Members

        public string ModelId
        {
            get { return KnownDataDrivenEntities.DOCUMENT; }
        }

        public string ModelVersion
        {
            get { return "1.0"; }
        }

        public string InfoType
        {
            get { return DefaultInfoTypes.Instance.DocumentType; }
        }

        /// <summary>
        /// The list is built once and reused. It contains the fixed document fields plus the
        /// data-driven search fields of the document model.
        /// </summary>
        public List<string> SearchFields
        {
            get
            {
                if (fields == null)
                {
                    fields = new List<string>() {
                        DocumentSearchFields.FULL_DOCUMENT_NAME,
                        DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT,
                        DocumentSearchFields.EXTENSION,
                        DocumentSearchFields.TAG_FIELD,
                        DocumentSearchFields.CONTENT,
                        LuceneHelper.ID
                    };

                    fields.AddRange(LuceneHelper.GetDDSearchFields(KnownDataDrivenEntities.DOCUMENT));
                }
                return fields;
            }
        }
        #endregion

        #region IContributer Members

        public String NotifyClass
        {
            get { return CMS.Business.Notification.NotificationClass.DOCUMENT.ToString(); }
        }
        public Notification.NotificationType NotifyType
        {
            get { return Notification.NotificationType.ALL; }
        }
        #endregion

        /// <summary>
        /// Setter only. It must be assigned before ConstructLuceneDocument(IInfo) is called.
        /// </summary>
        public ISearchMgmtSession SearchMgmtSession
        {

            set { _searchMgmtSession = value; }
        }
    }
}
