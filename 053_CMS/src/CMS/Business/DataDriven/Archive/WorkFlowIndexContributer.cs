/*
 * Builds and reads back Lucene index entries for workflow items that are stored as document
 * records. The constructor fills an extension-to-extractor map from IFileIndexer plugins.
 * ConstructLuceneDocument uses that map to pull text from the archived file before assembling the
 * stored and indexed fields. On the search side, BuildSearchResults turns hit ids into results
 * with one SQL query over documents and their libraries. It drops hits in libraries the user may
 * not access and attaches a folder path from GetFolderPath. RequiredIndexing answers
 * NOT_REQUIRED_DELETE for every item, and the abstract and indexed-field members return empty
 * values.
 */
using System;
using CMS.Business.Util;
using CMS.Business.Notification;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Plugin;
using Lucene.Net.Documents;
using Lucene.Net.Analysis;
using Lucene.Net.Search.Highlight;

namespace CMS.Business.DataDriven.Archive {

	/// <summary>
	/// Identifies itself to the search layer through ModelId, InfoType and NotifyClass, and
	/// ResolveInfo accepts only descriptors carrying the same ModelId.
	/// </summary>
	public class WorkFlowIndexContributer : IIndexContributer {

		/// <summary>
		/// Built on first read of SearchFields and then reused.
		/// </summary>
		private List<string> fields = null;
		private ISearchMgmtSession _searchMgmtSession = null;
		private IDataDrivenModel documentModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
		/// <summary>
		/// Keys are lower-cased extensions, so lookups must lower-case too. Only the first plugin
		/// to claim an extension keeps it.
		/// </summary>
		private Dictionary<string, IFileIndexer> _extIndexerDict = new Dictionary<string, IFileIndexer>();

		public WorkFlowIndexContributer() {
			GetFileIndexers();
		}

		/// <summary>
		/// Any exception is logged and swallowed, so the constructor still completes with whatever
		/// extensions were registered before the failure.
		/// </summary>
		private void GetFileIndexers() {
			try {
				PluginManager pluginManager = new PluginManager();
				pluginManager.InterfacePlugin = true;
				pluginManager.PluginType = typeof(IFileIndexer);
				foreach (IFileIndexer indexer in pluginManager.GetPlugins()) {
					foreach (string ext in indexer.SupportedExtensions) {
						// The duplicate check keeps the earlier plugin and avoids the exception
						// Dictionary.Add throws on a repeated key.
						if (!_extIndexerDict.ContainsKey(ext.ToLower())) {
							_extIndexerDict.Add(ext.ToLower(), indexer);
						}
					}
				}
				CMSLogger.Logger.Debug(string.Format("WorkFlowIndexContributer registered {0} file extensions as indexable", _extIndexerDict.Count));
			} catch (System.Exception e) {
				CMSLogger.Logger.Error(e);
			}
		}

		public string ModelVersion {
			get { return "1.0"; }
		}

		public string ModelId {
			get { return "oe.workflow"; }
		}

		public string InfoType {
			get { return DefaultInfoTypes.Instance.WorkFlowType; }
		}

		/// <summary>
		/// The same list instance is returned on every call, so a caller that modifies it changes
		/// what later callers see.
		/// </summary>
		public List<string> SearchFields {
			get {
				if (fields == null) {
					fields = new List<string>();
					fields.Add(DocumentSearchFields.INFOID);
					fields.Add(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT);
					fields.Add(DocumentSearchFields.CONTENT);
				}
				return fields;
			}
		}

		public ISearchMgmtSession SearchMgmtSession {
			set { _searchMgmtSession = value; }
		}

		public string NotifyClass {
			get { return NotificationClass.WORKFLOW.ToString(); }
		}

		public NotificationType NotifyType {
			get { return NotificationType.ALL; }
		}

		/// <summary>
		/// Rows are collected per document id with case-insensitive column names. They become
		/// results only after the reader and connection are closed. Any exception, including the
		/// CMSException from GetFolderPath, is logged and ends the loop, and the results gathered
		/// so far are returned.
		/// </summary>
		public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, IUserInfo userInfo) {
			ConcurrentDictionary<int, ISearchResult> searchResults = new ConcurrentDictionary<int, ISearchResult>();
			try {
				// For ids [3, 7] this yields " [document].[id] in (3,7)".
				string whereClause = " [document].[id] in (" + string.Join(",", resultIds) + ")";
				Dictionary<string, ConcurrentDictionary<int, ISearchResult>> sqlQueries = new Dictionary<string, ConcurrentDictionary<int, ISearchResult>>();
				ConcurrentDictionary<int, ISearchResult> searchResults1 = new ConcurrentDictionary<int, ISearchResult>();
				// Only hits with a matching library row and deleted=0 come back, so ids filtered
				// out here are silently absent from the result.
				string queryDocuments = string.Format("select [document].[id] as documentid, [document].[name] as documentname, [document].[info_id_fk], [document].[fs_id], [document].[acl], [document].[folder_id_fk], [dddocumentlibrary].[id] as libraryid, [dddocumentlibrary].[libraryname] as libraryname, [dddocumentlibrary].[featurelibrary] as featurelibrary from [document] inner join [dddocumentlibrary] on [dddocumentlibrary].[id] = [document].[info_id_fk] where ({1}) AND [document].[deleted]=0", documentModel.SqlName, whereClause);
				sqlQueries.Add(queryDocuments, searchResults1);
				using (SqlConnection conn = ConnectionManager.NewConnection) {
					using (SqlCommand cmd = new SqlCommand(string.Empty, conn)) {
						foreach (string sqlQuery in sqlQueries.Keys) {
							cmd.Connection.Open();
							cmd.CommandText = sqlQuery;
							SqlDataReader dr = cmd.ExecuteReader();
							Dictionary<int, Dictionary<string, object>> results = new Dictionary<int, Dictionary<string, object>>();
							while (dr.Read()) {
								// A repeated documentid replaces the earlier row's column map,
								// leaving one entry per document.
								results[(int)dr["documentid"]] = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
								for (int i = 0; i < dr.FieldCount; i++) {
									results[(int)dr["documentid"]][dr.GetName(i)] = dr[i];
								}
							}
							dr.Close();
							cmd.Connection.Close();
							foreach (int resultId in results.Keys) {
								ISearchResult searchResult = new SearchResult();
								// The display name is the stored file name without its extension,
								// e.g. "plan.docx" becomes "plan".
								searchResult.InfoDes = new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT,
								  (int)results[resultId]["documentid"],
								  (int)results[resultId]["fs_id"],
								  (int)results[resultId]["info_id_fk"],
								  Path.GetFileNameWithoutExtension((string)results[resultId]["documentname"]));
								List<ISearchPathPart> searchPathResults = new List<ISearchPathPart>();

								IDocumentLibraryInfoDescriptor libraryDes = new DocumentLibraryInfoDescriptor(KnownDataDrivenEntities.LIBRARY,
									(int)results[resultId]["libraryid"],
									(string)results[resultId]["libraryname"],
									(bool)results[resultId]["featurelibrary"]);

								// cached library
								if (!DocumentLibraryUtil.Instance.AllowAccess(userInfo, DocumentLibraryUtil.Instance.LibraryCache[libraryDes.ID], true)) {
									// Hits in libraries the user may not access are skipped, so
									// they appear in neither result map.
									continue;
								}
								// Each surviving hit costs one extra query and connection for its
								// folder chain.
								searchPathResults.AddRange(GetFolderPath((int)results[resultId]["folder_id_fk"]));
								searchResult.Path = new SearchPath(searchPathResults);
								sqlQueries[sqlQuery][searchResult.InfoDes.ID] = searchResult;
								searchResults[searchResult.InfoDes.ID] = searchResult;
							}
						}
					}
				}
			} catch (System.Exception e) {
				CMSLogger.Logger.Error(e);
			}
			return searchResults;
		}

		/// <summary>
		/// Walks folder_folder upward from folderId with a recursive CTE, then selects the folder
		/// itself followed by its ancestors with their names. Any database error is logged and
		/// rethrown as CMSException, so callers must handle that exception.
		/// </summary>
		public List<ISearchPathPart> GetFolderPath(int folderId) {
			long start = DateTime.Now.Ticks;
			StringBuilder sql = new StringBuilder();
			sql.Append("WITH t1 (child_id_fk, parent_id_fk) AS ( ");
			sql.Append("SELECT [child_id_fk], [parent_id_fk] FROM [folder_folder] WHERE [child_id_fk]=");
			// folderId is an int, so only its decimal digits are placed into the SQL text.
			sql.Append(folderId.ToString());
			sql.Append(" UNION ALL SELECT t2.child_id_fk, t2.parent_id_fk FROM [folder_folder] AS t2, t1 WHERE t2.child_id_fk = t1.parent_id_fk) ");
			sql.Append(", t2 as (select [child_id_fk], [parent_id_fk] from t1 union all select top 1 null, document_folder.id from document_folder");
			sql.Append(" LEFT JOIN folder_folder ON folder_folder.parent_id_fk = document_folder.id  WHERE document_folder.id = ");
			sql.Append(folderId.ToString());
			sql.Append(" AND parent_id_fk NOT IN (select child_id_fk FROM t1))");

			sql.Append(" SELECT [folder_folder].child_id_fk AS [id], [document_folder].name FROM [folder_folder] JOIN [document_folder]");
			sql.Append(" ON [folder_folder].child_id_fk=[document_folder].id WHERE [folder_folder].child_id_fk=");
			sql.Append(folderId.ToString());
			sql.Append(" UNION ALL ");
			sql.Append("SELECT t2.parent_id_fk, [document_folder].name FROM t2 JOIN [document_folder] ON t2.parent_id_fk=[document_folder].[id]");

			List<ISearchPathPart> parents = new List<ISearchPathPart>();
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection()) {
				using (SqlCommand cmd = new SqlCommand(sql.ToString(), conn)) {
					try {
						cmd.Connection.Open();
						SqlDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) {
							IFolderInfoDescriptor folderDes = new FolderInfoDescriptor((int)dr["id"], (string)dr["name"]);
							parents.Add(new SearchPathPart(folderDes.Name, folderDes));
						}
						dr.Close();
						cmd.Connection.Close();
					}
					catch (System.Exception e) {
						string message = "Failed to get parent path.";
						CMSLogger.Logger.Error(message, e);
						throw new CMSException(message);
					}
				}
			}
			// The rows start with the folder itself, so reversing them puts the starting folder
			// last in the returned path.
			parents.Reverse();
			return parents;
		}

		/// <summary>
		/// With no extractor for the extension, the CONTENT field ends up empty.
		/// </summary>
		public Document ConstructLuceneDocument(IInfo info) {
			if (info == null) return null;
			return ConstructLuceneDocument(info, string.Empty);
		}

		/// <summary>
		/// Returns null when the item cannot be loaded as a document or when building fails. If
		/// info is not already an IDocumentInfo, the document is reloaded from the master session
		/// by id.
		/// </summary>
		public Document ConstructLuceneDocument(IInfo info, string content) {
			if (info == null) return null;
			IDocumentInfo docInfo = info as IDocumentInfo;
			if (docInfo == null) {
				CMSLogger.Logger.WarnFormat("Document {0} is in the search queue but not serialized as a document", info.ID);
				docInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(info.ID);
			}
			if (docInfo == null) {
				CMSLogger.Logger.ErrorFormat("Item {0} is in the search queue as a document, but does not exist", info.ID);
				return null;
			}

			try {
				bool successful = false;
				// The extractor reads the archived copy addressed by file system, library,
				// document id and version, not the live file.
				string vpath = ServerDocumentHelper.GetArchiveLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version);
				// When an extractor is registered for the extension, its text replaces whatever
				// content the caller passed in. Otherwise the passed content is kept and the
				// document is still indexed.
				IFileIndexer indexer;
				// Path.GetExtension keeps the leading dot, e.g. "Report.PDF" gives ".pdf". A
				// plugin extension therefore matches only if it is registered in that same form.
				if (_extIndexerDict.TryGetValue(Path.GetExtension(info.Name).ToLower(), out indexer)) {
					content = indexer.GetContent(vpath, docInfo.Name, ref successful);
				}

				Document doc = new Document();
				string ext = FileSystemLayer.GetExtension(docInfo.Name);

				// ID, both name forms, extension, version and content are stored for retrieval.
				// The remaining fields are indexed only.
				doc.Add(new Field(LuceneHelper.ID, docInfo.ID.ToString(), Field.Store.YES, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.FULL_DOCUMENT_NAME, FileSystemLayer.GetFileNameWithoutExtension(docInfo.Name), Field.Store.YES, LuceneHelper.Analyzed));
				// This lower-cased copy of the name is the one listed in SearchFields, while
				// FULL_DOCUMENT_NAME keeps the original casing.
				doc.Add(new Field(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT, FileSystemLayer.GetFileNameWithoutExtension(docInfo.Name).ToLower(), Field.Store.YES, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.EXTENSION, ext, Field.Store.YES, LuceneHelper.Analyzed));
				// Version is not analyzed, so it matches only as the exact whole string.
				doc.Add(new Field(DocumentSearchFields.VERSION, docInfo.Version.ToString(), Field.Store.YES, LuceneHelper.NotAnalyzed));
				doc.Add(new Field(DocumentSearchFields.FSID, docInfo.FSID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.INFOID, docInfo.InfoID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.CREATED, LuceneHelper.CreatedFormattedSearchDate(docInfo.Created), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.MODIFIED, LuceneHelper.CreatedFormattedSearchDate(docInfo.Modified), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.OWNER, docInfo.Owner.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.CREATED_BY, docInfo.CreatedBy.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.LAST_MODIFIED_BY, docInfo.LastModifiedBy.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.STATUS, docInfo.Status.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.SIZE, docInfo.Size.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.VERSION_TAG, docInfo.VersionTag, Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.FOLDERID, docInfo.FolderID.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
				doc.Add(new Field(DocumentSearchFields.CONTENT, content, Field.Store.YES, LuceneHelper.Analyzed));

				// Data-driven fields are added from the item itself or reloaded by primary key.
				// When neither yields an entity, the document is returned without them.
				IDataDrivenInfo ddInfo = info as IDataDrivenInfo;
				if (ddInfo == null) {
					ddInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(documentModel, info.ID, null, false);
				}
				if (ddInfo != null) {
					doc = LuceneHelper.AddDDFields(doc, ddInfo);
				}
				return doc;
			} catch (Exception e) {
				CMSLogger.Logger.Error(string.Format("Failed to construct Lucene document for docId={0}. Exception... {1}", info.ID, e.Message), e);
				return null;
			}
		}

		/// <summary>
		/// Always returns an empty dictionary, whatever document is passed.
		/// </summary>
		public Dictionary<string, string> GetIndexedFields(Document luceneDocument) {
			Dictionary<string, string> stringFields = new Dictionary<string, string>();
			return stringFields;
		}

		public string ConstructAbstract(IInfo info) {
			string content = string.Empty;
			return content;
		}

		public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter) {
			return string.Empty;
		}

		/// <summary>
		/// Every item gets the same answer, regardless of its content.
		/// </summary>
		public RequiresIndexResult RequiredIndexing(IInfo info) {
			return RequiresIndexResult.NOT_REQUIRED_DELETE;
		}

		public IInfo ResolveInfo(object eventObject) {
			// The ModelId comparison ignores case, so "OE.Workflow" also matches. The descriptor's
			// ID is then loaded as a document.
			if (eventObject is IDDInfoDescriptor && string.Compare((eventObject as IDDInfoDescriptor).ModelId, this.ModelId, true) == 0) {
				return DocumentMgmtSessionSingleton.MasterSession.GetDocument((eventObject as IDDInfoDescriptor).ID);
			}
			return null;
		}
	}
}
