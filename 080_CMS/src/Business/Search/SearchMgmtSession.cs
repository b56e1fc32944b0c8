/*
 * Runs the server's Lucene search subsystem. A background thread pulls batches of rows from a
 * database search queue, builds Lucene documents through plug-in index contributors keyed by model
 * id, and writes them to a main index and an entity index; each queue row is then deleted or
 * retried according to the outcome. Searches parse the user's text over the contributors' search
 * fields, drop hits the user may not see by case, library and ACL checks, and cache the paged
 * result in a MemoryCache while a second thread fills in the later pages. Index reads and writes
 * take the shared reader/writer lock. Phase 1 (index locations, indexer, builders) must run before
 * phase 2 (contributors, queue session, threads, timer), and phase 2 also launches a separate
 * content indexing executable that a ten-minute timer keeps running.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Caching;
using System.Timers;

using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Threading;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Xml;

using log4net;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Store;
using Lucene.Net.Util;

using CMS.Security;
using CMS.Logging.DB;
using ConfigurationSettings = CMS.Config.CMSConfigurationSettings;
using CMSLogger = CMS.Business.Util.CMSLogger;
using KnownDataDrivenEntities = CMS.Business.DataDriven.KnownDataDrivenEntities;

namespace CMS.Business.Search
{
	using Process = System.Diagnostics.Process;

	/// <summary>
	/// Business level implementation of a Search management subsystem
	/// </summary>
	public class SearchMgmtSession : AMgmtSession, ICrawleableSearchMgmtSession, ISearchMgmtSession, CMS.Business.Configuration.IConfigurableSession
	{
		private delegate ISearchPath SearchPathBuilderMethod(CMS.Business.DataDriven.IDDInfoDescriptor info);

		private System.Timers.Timer _contentIndexingRestartTimer = null;
		private List<ISearchPathDocumentInfoBuilder> _searchPartDocInfoBuilders = null;
		/// <summary>
		/// Index contributors keyed by model id and compared without case, so "OE.DOC" and "oe.doc"
		/// find the same entry. Phase 2 rebuilds this map, and every indexing and search step looks
		/// contributors up here.
		/// </summary>
		private Dictionary<string, IIndexContributer> _contributers = new Dictionary<string, IIndexContributer>(StringComparer.OrdinalIgnoreCase);
		private string _indexLocation = string.Empty;
		private string _entityIndexLocation = string.Empty;
		private int _maxClauses = 2000;
		private bool _allowLeadingWildcard = true;
		private Thread _indexThread = null;
		/// <summary>
		/// Milliseconds the queue thread sleeps before each pass; 120000 is two minutes.
		/// ReloadConfiguration rereads it, so a new value takes effect once the current sleep ends.
		/// </summary>
		private int _indexWaitTime = 120000;	
		private int _highlightedFragmentSize = 100;
		/// <summary>
		/// Maps an upper-cased info type to the fields its contributors search. CreateQueryParser
		/// uses this map when search options name types, and uses _allSearchFields when there are
		/// no options.
		/// </summary>
		private Dictionary<string, List<string>> _searchFieldsDictionary = null;
		private List<string> _allSearchFields = new List<string>();
		private CMS.Search.Data.Shared.ISearchQueueDataSession dataSession = null;
		private IDBLoggingMmgtSession _dbLoggingSession = null;
		/// <summary>
		/// Shared queue settings read by the index thread: quiet window hours, batch sizes, the
		/// busy priority limit and the number of allowed attempts.
		/// </summary>
		private SearchQueueConfigState _queueConfigState = null;
		private ReindexUtility _reindexUtility = null;
		/// <summary>
		/// Holds paged search results under their result id string until the sliding expiration
		/// passes. GetNextSearchResults, CombineCategorisedPagedResults and the background page
		/// thread read from it.
		/// </summary>
		private MemoryCache iteratorCache;
		/// <summary>
		/// Result ids whose later pages still have to be fetched. It is locked around every enqueue
		/// and dequeue.
		/// </summary>
		private Queue<string> processQueue;
		private CacheItemPolicy iteratorCachePolicy;

		#region Last XItems Indexed


		/// <summary>
		/// Recent queue outcomes shown by GetComponentInfo. AddToLastItemsIndexed replaces the
		/// whole bag once it holds lastItemsIndexedCount entries, so with the default of 5 the
		/// sixth add starts a fresh bag that holds only that entry.
		/// </summary>
		ConcurrentBag<string> lastXItemsIndexed = new ConcurrentBag<string>();
		int lastItemsIndexedCount = ConfigurationSettings.GetConfigInt("cms.search.last.items.to.be.indexed.log.count",5);
		#endregion
		/// <summary>
		/// Owns the directory handles and the readers, searchers and writers for the main index and
		/// the entity index. It is created in phase 1.
		/// </summary>
		LuceneIndexer luceneIndexer;


		#region Constructors

		/// <summary>
		/// Creates a new search management session
		/// </summary>
		public SearchMgmtSession()
		{
			// pollingInterval sets how often this cache sweeps expired entries, here every two
			// minutes.
			iteratorCache = new MemoryCache("IteratorCache", new NameValueCollection { { "pollingInterval", "00:02:00" } });
			var configInt = ConfigurationSettings.GetConfigInt("cms.search.page.timetolive", 600);
			// Each Get or Set of a result resets its lifetime under this sliding policy (default
			// 600 seconds), so a user who keeps paging keeps the result set alive.
			this.iteratorCachePolicy = new CacheItemPolicy { SlidingExpiration = TimeSpan.FromSeconds(configInt) };
			processQueue = new Queue<string>();
			// The thread starts in the constructor, before any startup phase, so it polls
			// processQueue for the object's whole life. As a background thread it does not keep
			// the process alive.
			Thread t = new Thread(() => BackgroundProcessingSearchResultsQueue());
			t.Name = "BackgroundProcessingSearchResultsQueue";
			t.IsBackground = true;
			t.Priority = ThreadPriority.BelowNormal;
			t.Start();
		}

		#endregion

		#region Public Methods


		private CMS.Business.Configuration.IRemoteConfiguration _configMgmtSession = null;
		/// <summary>
		/// Model ids whose reindex tasks RegisterProcessStarted starts. When this list is empty,
		/// nothing is reindexed there.
		/// </summary>
		private List<string> _reindexBasedOnModelVersionModelIds = new List<string>();

		#region AComponent Overrides

		public override string Name { get { return "SearchMgmtSession"; } }

		/// <summary>
		/// Phase 1 prepares everything that does not need contributors: builder plug-ins, empty
		/// field maps, index locations and the LuceneIndexer. Any exception is logged and reported
		/// as false instead of propagating.
		/// </summary>
		public override bool ComponentStartupPhase1()
		{
			try
			{
				// A new lock object is created every time phase 1 runs, including when
				// ComponentReset calls it, so a reset replaces the lock that earlier callers used.
				_readWriteLock = new ReaderWriterLock();

				_reindexUtility = new ReindexUtility();

				// Load search part document info builders
				Business.Plugin.PluginManager pluginManager = new Business.Plugin.PluginManager();
				pluginManager.InterfacePlugin = true;
				pluginManager.PluginType = typeof(ISearchPathDocumentInfoBuilder);
				System.Collections.ArrayList searchPathDocInfoBuilderArray = pluginManager.GetPlugins();
				_searchPartDocInfoBuilders = new List<ISearchPathDocumentInfoBuilder>();
				foreach (ISearchPathDocumentInfoBuilder builder in searchPathDocInfoBuilderArray)
				{
					_searchPartDocInfoBuilders.Add(builder);
				}

				_searchFieldsDictionary = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
				_allSearchFields = new List<string>();

				// Both indexes default to folders named index and entityindex under the primary
				// archive, unless configuration supplies a path.
				_indexLocation = ConfigurationSettings.GetConfigString("cms.index.location", 
					Doc.FileSystemLayer.CombinePaths(Doc.ServerDocumentHelper.PrimaryArchive, "index"));
				_entityIndexLocation = ConfigurationSettings.GetConfigString("cms.entityindex.location",
																			Doc.FileSystemLayer.CombinePaths(Doc.ServerDocumentHelper.PrimaryArchive, "entityindex"));
				_indexWaitTime = ConfigurationSettings.GetConfigInt(SearchConstants.INDEX_WAIT_TIME_KEY, 120000);
				_allowLeadingWildcard = ConfigurationSettings.GetConfigBoolean(SearchConstants.ALLOW_LEADING_WILDCARD_KEY, true);

                // Both directories are SimpleFSDirectory instances. The main index serves searches
                // and queue writes; the entity index receives only the entity, prospect and
                // conflict check models filtered in BulkWriteToEntityIndex.
                luceneIndexer = new LuceneIndexer(new SimpleFSDirectory(new DirectoryInfo(_indexLocation)), new SimpleFSDirectory(new DirectoryInfo(_entityIndexLocation)));

				// Takes the writer lock and releases it at once, waiting up to 360 seconds for any
				// current holder.
				UnlockIndex();
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Phase 2 depends on the field maps and indexer from phase 1. A duplicate contributor
		/// model id makes Dictionary.Add throw, which ends the phase with false and leaves the
		/// later steps (queue session, thread, timer) undone.
		/// </summary>
		public override bool ComponentStartupPhase2()
		{
			try
			{
				// Load contributers
				Business.Plugin.PluginManager pluginManager = new Business.Plugin.PluginManager();
				pluginManager.InterfacePlugin = true;
				pluginManager.PluginType = typeof(IIndexContributer);
				System.Collections.ArrayList contributerArray = pluginManager.GetPlugins();
				_contributers = new Dictionary<string, IIndexContributer>(StringComparer.OrdinalIgnoreCase);
				foreach (IIndexContributer contributer in contributerArray)
				{
					// Only each top-level plug-in receives this session as a back-reference.
					// Contributors nested inside an IIndexContributerEx are registered under their
					// own ModelId but are not given the session here.
					contributer.SearchMgmtSession = this;
					if (contributer is IIndexContributerEx)
					{
						foreach (IIndexContributer contrib in (contributer as IIndexContributerEx).Contributers)
						{
							_contributers.Add(contrib.ModelId, contrib);
						}
					}
					else
					{
						_contributers.Add(contributer.ModelId, contributer);
					}
				}
				// Merges search fields per upper-cased InfoType. For example, two contributors of
				// type Document with fields [Name] and [Name, Content] give DOCUMENT → [Name,
				// Content]. _allSearchFields collects each field once across all types.
				foreach (IIndexContributer contributer in _contributers.Values)
				{
					if (_searchFieldsDictionary.ContainsKey(contributer.InfoType.ToUpper()))
					{
						foreach (string s in contributer.SearchFields)
						{
							if (!_searchFieldsDictionary[contributer.InfoType.ToUpper()].Contains(s))
							{
								_searchFieldsDictionary[contributer.InfoType.ToUpper()].Add(s);
							}
						}
					}
					else
					{
						_searchFieldsDictionary.Add(contributer.InfoType.ToUpper(), contributer.SearchFields);
					}

					foreach (string s in contributer.SearchFields)
					{
						if (!_allSearchFields.Contains(s))
						{
							_allSearchFields.Add(s);
						}
					}
				}

				_maxClauses = ConfigurationSettings.GetConfigInt(SearchConstants.MAX_CLAUSE_KEY, 2000);
				// MaxClauseCount is a static Lucene setting, so this limit applies to every
				// BooleanQuery in the process. Going over it raises TooManyClausesException, which
				// the search path turns into CMSLuceneTooManyClausesException.
				Lucene.Net.Search.BooleanQuery.MaxClauseCount = _maxClauses;

				_dbLoggingSession = (IDBLoggingMmgtSession)Util.SessionResolver.Resolve(typeof(IDBLoggingMmgtSession), "DBLoggingMgmtSession");

				// Throws CMSException when no queue data session plug-in exists, which fails phase
				// 2 before the index thread is created.
				LoadSearchQueueDataSession();
				_queueConfigState = SearchQueueConfigState.Instance;


				// Start indexing thread
				_indexThread = new Thread(new ThreadStart(this.ProcessIndexQueue));
				_indexThread.IsBackground = true;
				if (ConfigurationSettings.GetConfigBoolean("enable.search.thread", true))
				{
					_indexThread.Start();
				}

				//Start content indexing process
				StartContentIndexingProcess();
                _configMgmtSession = (CMS.Business.Configuration.IRemoteConfiguration)Util.SessionResolver.Resolve(typeof(CMS.Business.Configuration.IRemoteConfiguration), "ConfigurationMgmtSession");

				Task.TaskScheduler.Instance.RegisterTask(new SearchContentCombineTask("10:00:00 PM", "Daily"));
				// Every 600000 ms (ten minutes) the timer checks that the content indexing process
				// is still running and relaunches it if it is not.
				_contentIndexingRestartTimer = new System.Timers.Timer();
				_contentIndexingRestartTimer.Elapsed += new ElapsedEventHandler(OnContentIndexingRestartTimerElapsed);
				_contentIndexingRestartTimer.Interval = 600000; // every 10 mins
				_contentIndexingRestartTimer.Enabled = true;
				_contentIndexingRestartTimer.Start();

				
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				return false;
			}

			return true;
		}


		/// <summary>
		/// The timer is disabled while the check runs, so a slow process scan cannot overlap the
		/// next tick. The finally block re-enables it even when the scan throws.
		/// </summary>
		void OnContentIndexingRestartTimerElapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				_contentIndexingRestartTimer.Enabled = false;

				Process[] indexingProcs = Process.GetProcessesByName("CMSDocumentContentIndexingService");
				bool found = false;
				foreach (Process proc in indexingProcs)
				{
					// A process only counts as ours when the folder of its main module equals the
					// folder of this assembly, ignoring case. Copies running from other install
					// folders are therefore ignored.
					if (string.Compare(Doc.FileSystemLayer.GetFilePath(proc.MainModule.FileName), Doc.FileSystemLayer.GetFilePath(Assembly.GetExecutingAssembly().Location), true) == 0)
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					StartContentIndexingProcess();
					Util.CMSLogger.Logger.Info("Re-starting content indexing process");
				}
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
			finally
			{
				_contentIndexingRestartTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Writes a fresh config file next to this assembly from the current settings, then starts
		/// the executable with a hidden window. It returns early if a copy from this folder is
		/// already running, and in that case the config file is left as it is.
		/// </summary>
		public void StartContentIndexingProcess()
		{
			Process[] indexingProcs = Process.GetProcessesByName("CMSDocumentContentIndexingService");
			foreach (Process proc in indexingProcs)
			{
				if (string.Compare(Doc.FileSystemLayer.GetFilePath(proc.MainModule.FileName), Doc.FileSystemLayer.GetFilePath(Assembly.GetExecutingAssembly().Location), true) == 0)
				{
					Util.CMSLogger.Logger.Info("CMSDocumentContentIndexingService is already running");
					return;
				}
			}

			string nasPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CMSDocumentContentIndexingService.exe.config");
			// The old config file is deleted first, so the file is always regenerated in full from
			// the template below.
			Doc.FileSystemLayer.DeleteIfExists(nasPath);

			// Placeholders {0} to {17} are filled from configuration in the same order as the
			// arguments after the template. {17} selects the client channel sink provider: the
			// secure one when cms.remoting.scheme is ssl (case ignored), the serializer one
			// otherwise.
			string configContent = string.Format(@"<?xml version=""1.0"" encoding=""utf-8"" ?>
                    <configuration>
                        <configSections>
                        <section name=""log4net"" type=""System.Configuration.IgnoreSectionHandler"" />
                        </configSections>
                        <appSettings>
                        <add key=""cms.hostname"" value=""localhost""/>
                        <add key=""cms.port"" value=""{0}""/>
                        <add key=""cms.domain"" value=""CMS""/>
                        <add key=""cms.install.path"" value=""{1}"" />
                        <add key=""cms.data.root"" value=""{2}"" />
                        <add key=""cms.archive.root"" value=""{3}"" />  
                        <add key=""cms.database.connection"" value=""{4}"" />
                        <add key=""cms.indexqueue.busy.priority.max"" value=""{5}""/>
                        <add key=""cms.index.wait.time"" value=""{6}""/>
                        <add key=""cms.indexqueue.process.busy"" value=""{7}""/>
                        <add key=""cms.indexqueue.process.quiet"" value=""{8}""/>
                        <add key=""cms.search.ocr.imagefiles"" value=""{9}""/>
                        <add key=""cms.search.ocr.pdfimages"" value=""{10}""/>
                        <add key=""cms.tempdir"" value=""{11}""/>
                        <add key=""cms.indexqueue.content.quiet.start"" value=""{12}""/>
                        <add key=""cms.indexqueue.content.quiet.end"" value=""{13}""/>
                        <add key=""cms.dd.schema.root"" value=""{14}""/>
                        <add key=""cms.search.content.timeout"" value=""{15}""/>
                        <add key=""cms.index.wait.time"" value=""{16}""/>
                        </appSettings>
                        <log4net>
                        <appender name=""RollingLogFileAppender"" type=""log4net.Appender.RollingFileAppender"">
                            <param name=""File"" value=""..\\Logs\\CMSDocumentContentIndexingService.txt"" />
                            <param name=""AppendToFile"" value=""true"" />
                            <param name=""MaxSizeRollBackups"" value=""10"" />
                            <param name=""MaximumFileSize"" value=""500000"" />
                            <param name=""RollingStyle"" value=""Size"" />
                            <param name=""StaticLogFileName"" value=""true"" />
                            <layout type=""log4net.Layout.PatternLayout"">
                            <param name=""Header"" value=""[Header]\r\n"" />
                            <param name=""Footer"" value=""[Footer]\r\n"" />
                            <param name=""ConversionPattern"" value=""%d [%t] %-5p %c [%x] - %m%n"" />
                            </layout>
                        </appender>
                        <root>
                            <level value=""DEBUG"" />
                            <appender-ref ref=""RollingLogFileAppender""/>
                        </root>
                        </log4net>
                        <system.runtime.remoting>
                        <application name=""CMSDocumentContentIndexingService"">
                            <channels>
                            <channel ref=""tcp"" port=""0"">
                                <clientProviders>
                                <formatter ref=""binary"" />
                                {17}
                                </clientProviders>
                            </channel>
                            </channels>
                        </application>
                        </system.runtime.remoting>
                    </configuration>",
						ConfigurationSettings.GetConfigString("cms.port",string.Empty),
						ConfigurationSettings.GetConfigString("cms.install.path", string.Empty),
						ConfigurationSettings.GetConfigString("cms.data.root", string.Empty),
						ConfigurationSettings.GetConfigString("cms.archive.root", string.Empty),
						ConfigurationSettings.GetConfigString("cms.database.connection", string.Empty),
						ConfigurationSettings.GetConfigInt("cms.indexqueue.busy.priority.max", 3),
						ConfigurationSettings.GetConfigInt(SearchConstants.INDEX_WAIT_TIME_KEY, 120000),
						ConfigurationSettings.GetConfigInt("cms.indexqueue.process.busy", 30),
						ConfigurationSettings.GetConfigInt("cms.indexqueue.process.quiet", 150),
						ConfigurationSettings.GetConfigBoolean("cms.search.ocr.imagefiles", true),
						ConfigurationSettings.GetConfigBoolean("cms.search.ocr.pdfimages", true),
						ConfigurationSettings.GetConfigString("cms.tempdir", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "IxmeVex")),
						ConfigurationSettings.GetConfigInt("cms.indexqueue.content.quiet.start", 19),
						ConfigurationSettings.GetConfigInt("cms.indexqueue.content.quiet.end", 7),
						ConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty),
						ConfigurationSettings.GetConfigInt("cms.search.content.timeout", 600000),
						ConfigurationSettings.GetConfigInt("cms.index.wait.time", 60000),
						string.Compare(ConfigurationSettings.GetConfigString("cms.remoting.scheme", ""), "ssl", true) == 0 
						? "<provider type=\"CMS.Remoting.Util.SecureClientChannelSinkProvider, CMSRemotingSharedLibrary\" />" 
						: "<provider type=\"CMS.Remoting.Util.ClientSinkSerializerProvider,CMSRemotingSharedLibrary\" />"
				);

			// Loading the text into XmlDocument before saving makes malformed XML, such as a
			// setting value containing a bare ampersand, throw here instead of producing an
			// unreadable config file.
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(configContent);
			xmlDoc.Save(nasPath);

			// Kills any copy running from this folder before starting the new one. The executable
			// is only launched when enable.search.thread is true, so turning that setting off also
			// stops content indexing.
			StopContentIndexingProcess();
			if (ConfigurationSettings.GetConfigBoolean("enable.search.thread", true))
			{
				ProcessStartInfo info = new ProcessStartInfo();
				info.CreateNoWindow = true;
				info.WindowStyle = ProcessWindowStyle.Hidden;
				info.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CMSDocumentContentIndexingService.exe");
				Process.Start(info);
			}
		}


		/// <summary>
		/// Used to run any initialisation that should be done after all OE processes are started, and after phase 1 & 2 have completed.
		/// </summary>
		public override void RegisterProcessStarted()
		{
			ReindexAllBasedOnSearchVersion();

			if (ConfigurationSettings.GetConfigBoolean("cms.index.combinedoccontent.runonstartup", false))
			{
				CombineDocumentContentAndMetaData();
			}

			CreateSearchMetaData();
		}


		/// <summary>
		/// Folds each oe.doccontent entry into the document entry with the same id, then rewrites
		/// the metadata document at version 4. It does nothing when disabled, when no metadata
		/// document exists, or when SEARCH_VERSION parses as 4 or more. For example, "3" runs the
		/// combine, "4" skips it, and an unparsable "x" runs it.
		/// </summary>
		public void CombineDocumentContentAndMetaData()
		{
			if (!ConfigurationSettings.GetConfigBoolean("cms.index.combinedoccontent.enabled", true))
			{
				return;
			}

			TermQuery metaDataTermQuery = LuceneHelper.CreateTermQuery(LuceneHelper.SEARCH_META_INFO, LuceneHelper.SEARCH_META_INFO.ToLower());
			List<Lucene.Net.Documents.Document> searchMetaDataDocument = ExecuteQuery(metaDataTermQuery);
			if (searchMetaDataDocument.Count == 0)
			{
				return;
			}

			string version = searchMetaDataDocument[0].Get(LuceneHelper.SEARCH_VERSION);
			int intVersion = 0;
			if (int.TryParse(version, out intVersion) && intVersion >= 4)
			{
				CMSLogger.Logger.Debug("Index: Combine search content and meta data not required");
				return;
			}

			CMSLogger.Logger.Info("Index: Combine search content and meta data required");

			IndexSearcher indexSearcher = null;
			IndexReader indexReader = null;
			List<string> doneDocumentIds = new List<string>();
			// Throws KeyNotFoundException if no DOCUMENT contributor is registered. This line is
			// outside the try, so the exception reaches the caller.
			IIndexContributer documentContributer = _contributers[KnownDataDrivenEntities.DOCUMENT];
			try
			{
				// The writer lock is held for the whole scan, so no other reader or writer sees
				// half-combined entries. It waits up to 360 seconds to acquire it.
				_readWriteLock.AcquireWriterLock(360 * 1000);
				indexReader = luceneIndexer.IndexReader();
				indexSearcher = luceneIndexer.IndexSearcher();
				int maxDocuments = indexReader.MaxDoc;
				// Walks every document slot up to MaxDoc. A slot marked not live in the live-docs
				// bitset is a deletion and is skipped; a null bitset means the index has no
				// deletions, and every slot goes through.
				for (int i = 0; i < maxDocuments; i++)
				{
					Util.CMSLogger.Logger.DebugFormat("Index: Combine search content and meta data {0} of {1}", i, maxDocuments);
					if (MultiFields.GetLiveDocs(indexReader)?.Get(i) == false)
					{
						continue;
					}
					Lucene.Net.Documents.Document existingDoc = indexReader.Document(i);
					string idValue = existingDoc.Get(LuceneHelper.ID);
					string modelIdValue = existingDoc.Get(LuceneHelper.MODEL_ID);
					if (string.Compare(modelIdValue, "oe.doccontent", true) == 0)
					{
						// A document can have several doccontent entries. The first one seen wins
						// and the rest are skipped, because the delete by its search id term has
						// already removed them.
						if (doneDocumentIds.Contains(idValue))
						{
							continue;
						}

						string content = existingDoc.Get("Content");
						TermQuery searchIdTermQuery = LuceneHelper.CreateTermQuery(LuceneHelper.SEARCH_ID, LuceneHelper.FormatSearchId(KnownDataDrivenEntities.DOCUMENT, idValue));
						TermQuery historyIdtermQuery = LuceneHelper.CreateTermQuery(LuceneHelper.SEARCH_ID, LuceneHelper.FormatSearchId("oe.doccontent", idValue));
						// int.Parse throws for a non-numeric id. That ends the whole loop in the
						// catch below without writing the new metadata document.
						Doc.IDocumentInfo doc = Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(int.Parse(idValue));
						Lucene.Net.Documents.Document combinedDocument = _contributers[KnownDataDrivenEntities.DOCUMENT].ConstructLuceneDocument(doc, content);
						combinedDocument = LuceneHelper.AddCommonFields(combinedDocument, documentContributer, doc);
						// Both the plain document entry and the doccontent entry for this id are
						// deleted before the combined document is added, so one combined entry
						// replaces them.
						luceneIndexer.IndexWriter().DeleteDocuments(searchIdTermQuery.Term);
						luceneIndexer.IndexWriter().DeleteDocuments(historyIdtermQuery.Term);
						luceneIndexer.IndexWriter().AddDocument(combinedDocument);

						doneDocumentIds.Add(idValue);
					}
				}
				// The metadata document is rewritten with version 4 and with each contributor's
				// model version stored under SEARCH_MODEL_VERION followed by its model id. The
				// next startup's version check then skips the combine.
				luceneIndexer.IndexWriter().DeleteDocuments(metaDataTermQuery.Term);
				Lucene.Net.Documents.Document searchMetaInfoDocument = new Lucene.Net.Documents.Document();
				searchMetaInfoDocument.Add(new Lucene.Net.Documents.Field(LuceneHelper.SEARCH_META_INFO, LuceneHelper.SEARCH_META_INFO.ToLower(), Lucene.Net.Documents.Field.Store.YES, LuceneHelper.Analyzed));
				searchMetaInfoDocument.Add(new Lucene.Net.Documents.Field(LuceneHelper.SEARCH_VERSION, "4", Lucene.Net.Documents.Field.Store.YES, LuceneHelper.NotAnalyzed));

				foreach (var contributer in _contributers.Values)
				{
					if (contributer == null)
						continue;

					searchMetaInfoDocument.Add(new Lucene.Net.Documents.Field(LuceneHelper.SEARCH_MODEL_VERION + contributer.ModelId, contributer.ModelVersion, Lucene.Net.Documents.Field.Store.YES, LuceneHelper.NotAnalyzed));
				}

				luceneIndexer.IndexWriter().AddDocument(searchMetaInfoDocument);
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
			finally
			{
				_readWriteLock.ReleaseWriterLock();
			}
			Util.CMSLogger.Logger.Info("Combining of document search content with meta data complete.");
		}

		/// <summary>
		/// Creates the version 4 metadata document only when none is found; an existing one is left
		/// alone whatever its version. ExecuteQuery also returns an empty list on error, so the
		/// delete by the same term first clears any entry that could not be read.
		/// </summary>
		private void CreateSearchMetaData()
		{
			try
			{
				TermQuery metaDataTermQuery = LuceneHelper.CreateTermQuery(LuceneHelper.SEARCH_META_INFO, LuceneHelper.SEARCH_META_INFO.ToLower());
                List<Lucene.Net.Documents.Document> searchMetaDataDocument = ExecuteQuery(metaDataTermQuery);
				if (searchMetaDataDocument.Count == 0)
				{
					RemoveDocument(metaDataTermQuery.Term);
					Lucene.Net.Documents.Document searchMetaInfoDocument = new Lucene.Net.Documents.Document();
					searchMetaInfoDocument.Add(new Lucene.Net.Documents.Field(LuceneHelper.SEARCH_META_INFO, LuceneHelper.SEARCH_META_INFO.ToLower(), Lucene.Net.Documents.Field.Store.YES, LuceneHelper.Analyzed));
					searchMetaInfoDocument.Add(new Lucene.Net.Documents.Field(LuceneHelper.SEARCH_VERSION, "4", Lucene.Net.Documents.Field.Store.YES, LuceneHelper.NotAnalyzed));

					foreach (var contributer in _contributers.Values)
					{
						if (contributer == null)
							continue;

						searchMetaInfoDocument.Add(new Lucene.Net.Documents.Field(LuceneHelper.SEARCH_MODEL_VERION + contributer.ModelId, contributer.ModelVersion, Lucene.Net.Documents.Field.Store.YES, LuceneHelper.NotAnalyzed));
					}


					WriteToIndex(searchMetaInfoDocument);
					CMSLogger.Logger.Info("Created SearchMetaInfo document");
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Starts every reindex task registered for each listed model id, passing 50 for both the
		/// quiet and busy sleep values and the queue's quiet start and end hours as the interval.
		/// For example, QuietStart 19 and QuietEnd 7 become 19:00:00 and 07:00:00.
		/// </summary>
		private void ReindexAllBasedOnSearchVersion()
		{
			try
			{
				if (_reindexBasedOnModelVersionModelIds.Count == 0 || _reindexUtility == null)
				{
					return;
				}

				foreach (string modelId in _reindexBasedOnModelVersionModelIds)
				{
					foreach (string taskName in _reindexUtility.GetTaskNamesForModelId(modelId))
					{
						CMSLogger.Logger.InfoFormat("Starting reindex task {0} due to change in model version", taskName);
						_reindexUtility.StartReindexTask(taskName, 50, 50, new TimeSpan(_queueConfigState.QuietStart, 0, 0), new TimeSpan(_queueConfigState.QuietEnd, 0, 0));
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}



		/// <summary>
		/// Reports recent queue outcomes under a single key, one entry per line after a leading
		/// newline. The bag is copied first so concurrent adds do not disturb the enumeration;
		/// ConcurrentBag does not keep insertion order, so entries may appear in any order.
		/// </summary>
		public override Dictionary<string, string> GetComponentInfo()
		{

			Dictionary<string, string> info = new Dictionary<string, string>();
			try
			{
				System.Text.StringBuilder items = new System.Text.StringBuilder();

				var tmpItems = new List<string>(lastXItemsIndexed);

				items.Append(Environment.NewLine);

				foreach (string s in tmpItems)
				{
					items.Append(s);
					items.Append(Environment.NewLine);
				}


				info["Last items indexed"] = items.ToString();
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
			return info;
		}

		/// <summary>
		/// Stops the in-memory queue, the index thread and the reindex tasks, then kills the
		/// content indexing process and stops the restart timer.
		/// </summary>
		public override bool ComponentShutdown()
		{
			CMSIndexQueueUtility.Instance.Shutdown();
			_indexThread.Abort();
			_reindexUtility.AbortAllTasks();
			StopContentIndexingProcess();
			_contentIndexingRestartTimer.Stop();
			return true;
		}

		/// <summary>
		/// Kills every running CMSDocumentContentIndexingService whose executable folder matches
		/// this assembly's folder. An error, such as failing to read a process's MainModule, is
		/// logged and ends the rest of the loop.
		/// </summary>
		public void StopContentIndexingProcess()
		{
			try
			{
				Process[] indexingProcs = Process.GetProcessesByName("CMSDocumentContentIndexingService");
				for (int i = 0; i < indexingProcs.Length; i++)
				{
					if (string.Compare(Doc.FileSystemLayer.GetFilePath(indexingProcs[i].MainModule.FileName), Doc.FileSystemLayer.GetFilePath(Assembly.GetExecutingAssembly().Location), true) == 0)
					{
						indexingProcs[i].Kill();
					}
				}
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Aborts and drops the index thread, reruns both startup phases (phase 2 creates and
		/// starts a new thread), then restarts the content process. The phase return values are
		/// ignored, so a failed phase still ends with true.
		/// </summary>
		public override bool ComponentReset()
		{
			if (_indexThread != null)
			{
				_indexThread.Abort();
				_indexThread = null;
			}

			ComponentStartupPhase1();

			ComponentStartupPhase2();

			StopContentIndexingProcess();
			StartContentIndexingProcess();

			CMSLogger.Logger.Info("SearchMgmtSession Component Reset complete");

			return true;
		}

		#endregion


		#region Process - Search Result
		/// <summary>
		/// Fills in every page after the first for queued result sets; page 0 is retrieved by the
		/// caller before the id is enqueued. The thread sleeps 30 seconds whenever the queue is
		/// empty, so later pages may be fetched up to that long after the search. A key whose cache
		/// entry has expired is dropped.
		/// </summary>
		private void BackgroundProcessingSearchResultsQueue()
		{
			while (true)
			{
				if (this.processQueue.Count == 0)
				{
					System.Threading.Thread.Sleep(30000);
					continue;
				}

				try
				{
					string key;
					lock (this.processQueue) { key = this.processQueue.Dequeue(); }

					SearchPagedResults searchPagedResults = this.iteratorCache.Get(key) as SearchPagedResults;

					if (searchPagedResults == null)
					{
						continue;
					}

					// Starts at 1 because page 0 has already been retrieved. For example,
					// TotalPages 3 retrieves pages 1 and 2.
					for (int i = 1; i < searchPagedResults.TotalPages; i++)
					{
						CMSLogger.Logger.Debug(string.Format("Thread Search_id_{0} background processing page {1} of search result.", key, i));
						(searchPagedResults[i] as SearchPagedResult).Retrieve(_contributers, searchPagedResults.Query, searchPagedResults.SearchDetails, searchPagedResults.User);
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(string.Format("Exception while background processing search results: {0}", ex));
				}
			}
		}
		#endregion

		#region Process - Index Queue


		/// <summary>
		/// Builds a one-part path holding the case's client when the client descriptor resolves;
		/// otherwise the path has no parts.
		/// </summary>
		private ISearchPath BuildCasePath(CMS.Business.DataDriven.ICaseInfoDescriptor caseDes)
		{
			ISearchPath searchPath = new SearchPath(null);
			List<ISearchPathPart> searchPathParts = new List<ISearchPathPart>();

			// add client
			CMS.Business.DataDriven.IClientInfoDescriptor clientInfo = Business.Client.ClientMgmtSession.Session.GetClientDescriptor(caseDes.ClientId);
			if (clientInfo != null)
			{
				searchPathParts.Add(new SearchPathPart(clientInfo.Name, clientInfo));
			}

			searchPath.Parts = searchPathParts;
			return searchPath;
		}


		#region Helpers
		/// <summary>
		/// Uses the first ISearchQueueDataSession plug-in found and ignores any others. A plug-in
		/// that is not that interface leaves dataSession null.
		/// </summary>
		private void LoadSearchQueueDataSession()
		{
			Business.Plugin.PluginManager pluginManager = new Business.Plugin.PluginManager();
			pluginManager.InterfacePlugin = true;
			pluginManager.PluginType = typeof(CMS.Search.Data.Shared.ISearchQueueDataSession);
			System.Collections.ArrayList plugins = pluginManager.GetPlugins();
			if (plugins.Count == 0)
			{
				throw new Exceptions.CMSException("No ISearchQueueDataSession found");
			}
			this.dataSession = plugins[0] as CMS.Search.Data.Shared.ISearchQueueDataSession;
		}


		/// <summary>
		/// Resolve appropriate info that is required to index document
		/// </summary>
		/// <param name="oid"></param>
		/// <param name="compressedObject">Cached serialised object from search queue table, may be null</param>
		/// <param name="contrib"></param>
		/// <returns></returns>
		private CMS.Business.Util.IInfo ResolveInfo(CMS.Business.DataDriven.IDDInfoDescriptor oid, byte[] compressedObject, IIndexContributer contrib)
		{
			CMS.Business.Util.IInfo info = null;


			if (compressedObject != null && compressedObject.Length > 0)
			{
				try
				{
					var deSerialised = Archive.Util.ZipUtil.DecompressSerialisedBytes<CMS.Business.Util.IInfo>(compressedObject);
					return deSerialised;
				}
				catch (Exception ex)
				{
					Util.CMSLogger.Logger.Error(ex);
					this.dataSession.InvalidateSerialisedObjects(contrib.ModelId);
				}
			}


			info = CMSIndexQueueUtility.Instance.TryGet(oid.ModelId, oid.ID) as CMS.Business.Util.IInfo;
			if (info != null)
			{
				return info;
			}

			info = contrib.ResolveInfo(oid);

			return info;
		}

		// Deleting deleted documents that could have been added by bad importer.
		private void ClearDeletedItemsFromSearchQueue()
		{
			try
			{
				using (var connection = Util.ConnectionManager.NewConnection)
				{
					using (SqlCommand myCommand = new SqlCommand("delete search_queue from search_queue \n                        inner join document on document.id = search_queue.object_id where document.deleted = 1\n                        AND (model_id ='oe.doc' or model_id='oe.doccontent') and event_type != 'DELETE'", connection))
					{
						myCommand.Connection.Open();
						myCommand.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Body of the index thread. It checks the entity and workflow indexes once, then loops:
		/// sleep, pull a batch sized by the quiet or busy window, sort the rows into add, update
		/// and delete lists, write them to both indexes, and delete or retry each queue row by its
		/// outcome. It runs until the thread is aborted.
		/// </summary>
		private void ProcessIndexQueue()
		{
			CheckEntityIndex();
			CheckWorkFlowIndex();
			while (true)
			{
				Thread.Sleep(this._indexWaitTime);
				try
				{
					// Deleting deleted documents that could have been caused by bad importer.
					ClearDeletedItemsFromSearchQueue();


					// Inside the quiet window, QueueAmountQuiet rows are taken and every priority
					// is allowed (Int16.MaxValue, 32767). In busy hours, QueueAmountBusy rows up
					// to BuzyMaxPriority are taken.
					bool optimalInDefinedIntervalMonitorInterval = _queueConfigState.InOptimalTimeRange();
					int queueAmount = optimalInDefinedIntervalMonitorInterval ? _queueConfigState.QueueAmountQuiet : _queueConfigState.QueueAmountBusy;
					int maxPriorityToProcess = !optimalInDefinedIntervalMonitorInterval ? _queueConfigState.BuzyMaxPriority : Int16.MaxValue;
					IList<CMS.Search.Data.Shared.ISearchQueueItem> searchQueueItems = dataSession.GetQueueItems(queueAmount, maxPriorityToProcess, new List<string>() { "oe.doccontent" });

					if (Util.CMSLogger.Logger.IsDebugEnabled)
					{
						Util.CMSLogger.Logger.Debug(string.Format("SEARCH: Processing items {0} and priority {1}. Removed {2} items from queue", queueAmount, maxPriorityToProcess, searchQueueItems.Count));
					}

					Stopwatch sw = new Stopwatch();
					sw.Start();

					// Seperate the search queue items we need to get by their EventTypes
					List<QueueItemDocumentWrapper> documentsToAdd = new List<QueueItemDocumentWrapper>();
					List<QueueItemDocumentWrapper> documentsToUpdate = new List<QueueItemDocumentWrapper>();
					List<QueueItemDocumentWrapper> documentsToDelete = new List<QueueItemDocumentWrapper>();

					List<string> indexedItems = new List<string>();
					List<long> queueItemsToDelete = new List<long>();
					foreach (var searchQueueItem in searchQueueItems)
					{
						if (searchQueueItem == null)
						{
							continue;
						}

						// Key used to detect duplicates, for example "oe.doc=42=UPDATE". A second
						// row with the same model, object and event in this batch is deleted
						// without indexing; the same object with a different event is still
						// processed.
						string itemDetail = string.Format("{0}={1}={2}", searchQueueItem.Modeld, searchQueueItem.ObjectId, searchQueueItem.EventType);
						if (indexedItems.Contains(itemDetail))
						{
							// could have been added twice at some point, attempt to not index again
							queueItemsToDelete.Add(searchQueueItem.ID);
							continue;
						}

						indexedItems.Add(itemDetail);
						try
						{
							// Rows for models with no registered contributor are deleted rather
							// than retried.
							if (!_contributers.ContainsKey(searchQueueItem.Modeld))
							{
								queueItemsToDelete.Add(searchQueueItem.ID);
								Util.CMSLogger.Logger.InfoFormat("We currently don't have a contributer registered for {0}", searchQueueItem.Modeld);
								continue;
							}

							IIndexContributer contrib = _contributers[searchQueueItem.Modeld];
							if (contrib == null)
							{
								Util.CMSLogger.Logger.Warn(string.Format("Null IIndexContrbuter found for notification model id {0}", searchQueueItem.Modeld));
								queueItemsToDelete.Add(searchQueueItem.ID);
								continue;
							}

							CMS.Business.Util.IInfo info = null;
							if (searchQueueItem.EventType == Notification.NotificationType.CREATE.ToString()
								|| searchQueueItem.EventType == Notification.NotificationType.UPDATE.ToString()
								)
							{
								// oe.doccontent CREATE and UPDATE rows are neither indexed nor
								// deleted in this loop, so they stay in the queue.
								if (searchQueueItem.Modeld == "oe.doccontent")
								{
									continue;
								}

								var oid = ConstructOid(searchQueueItem);

								if (oid == null)
								{
									Util.CMSLogger.Logger.Warn(string.Format("Null oid found for index queue item with object id {0} and model id {1}", searchQueueItem.ObjectId, searchQueueItem.Modeld));
									queueItemsToDelete.Add(searchQueueItem.ID);
									continue;
								}

								// info is only resolved for CREATE and UPDATE. DELETE needs
								// nothing but the search id, so info stays null for it.
								info = ResolveInfo(oid, searchQueueItem.SerialisedObject, contrib);
								if (info == null)
								{
									Util.CMSLogger.Logger.Warn(string.Format("Index queue full info is null for id {0} model id {1}", searchQueueItem.ObjectId, searchQueueItem.Modeld));
									queueItemsToDelete.Add(searchQueueItem.ID);
									continue;
								}
							}


							RequiresIndexResult requiresIndexResult;
							if (searchQueueItem.EventType == Notification.NotificationType.CREATE.ToString()
								|| searchQueueItem.EventType == Notification.NotificationType.UPDATE.ToString())
							{
								// NOT_REQUIRED_DELETE items are dropped from the queue. NOT_REQUIRED_RETRY goes through
								// the attempt counter like any other failure.
								requiresIndexResult = contrib.RequiredIndexing(info);
								if (requiresIndexResult == RequiresIndexResult.NOT_REQUIRED_DELETE)
								{
									if (Util.CMSLogger.Logger.IsDebugEnabled)
									{
										Util.CMSLogger.Logger.Debug(string.Format("{0} {1} does not require indexing", searchQueueItem.ObjectId, searchQueueItem.Modeld));
									}
									queueItemsToDelete.Add(searchQueueItem.ID);
									continue;
								}

								if (requiresIndexResult == RequiresIndexResult.NOT_REQUIRED_RETRY)
								{
									if (!HandleIndexQueueFailure(searchQueueItem))
									{
										queueItemsToDelete.Add(searchQueueItem.ID);
									}
									continue;
								}
							}

							// The search id is built from the contributor's model id and the
							// object id. BulkWriteToIndex deletes by this id, so an UPDATE
							// replaces and a DELETE removes every entry that carries it.
							string searchId = LuceneHelper.FormatSearchId(contrib.ModelId, searchQueueItem.ObjectId.ToString());

							// Event types other than CREATE, UPDATE and DELETE fall through
							// without being listed or deleted, so such rows stay in the queue.
							switch (searchQueueItem.EventType)
							{
								case "CREATE":
									Lucene.Net.Documents.Document documentToAdd = ConstructDocumentForAdd(info, searchQueueItem.Modeld);
									if (documentToAdd == null)
									{
										if (!HandleIndexQueueFailure(searchQueueItem))
										{
											queueItemsToDelete.Add(searchQueueItem.ID);
										}
									}
									else
									{
										documentsToAdd.Add(new QueueItemDocumentWrapper(searchQueueItem, documentToAdd, searchId));
									}
									break;
								case "UPDATE":
									Lucene.Net.Documents.Document documentToUpdate = ConstructDocumentForAdd(info, searchQueueItem.Modeld);
									if (documentToUpdate == null)
									{
										if (!HandleIndexQueueFailure(searchQueueItem))
										{
											queueItemsToDelete.Add(searchQueueItem.ID);
										}
									}
									else
									{
										documentsToUpdate.Add(new QueueItemDocumentWrapper(searchQueueItem, documentToUpdate, searchId));
									}
									break;
								case "DELETE":
									documentsToDelete.Add(new QueueItemDocumentWrapper(searchQueueItem, searchId));
									break;
							}

						}
						catch (Exception ex)
						{
							// Any exception for one row counts as a failed attempt and is recorded
							// as Fail in the recent-items log; the other rows in the batch carry
							// on.
							if (!HandleIndexQueueFailure(searchQueueItem))
							{
								queueItemsToDelete.Add(searchQueueItem.ID);
							}
							AddToLastItemsIndexed(searchQueueItem.Modeld, searchQueueItem.ID.ToString(), searchQueueItem.Name, false);
							Util.CMSLogger.Logger.Error("SEARCH: Failed to index id=" + searchQueueItem.ObjectId.ToString() + ". Error-" + ex.Message, ex);
						}
					}
					// Entity writes happen first, but their results are not consulted. Only the
					// main index results decide whether each row is deleted or retried.
					if (!(documentsToAdd.Count == 0 && documentsToUpdate.Count == 0 && documentsToDelete.Count == 0))
					{
						// Write entity documents to the entity index
						List<IndexingResult> indexedEntityDocument = this.BulkWriteToEntityIndex(documentsToAdd, documentsToUpdate, documentsToDelete);

						// Write remaining search documents and mark as complete or failed
						List<IndexingResult> indexedDocuments = this.BulkWriteToIndex(documentsToAdd, documentsToUpdate, documentsToDelete);
						foreach (IndexingResult indexingResult in indexedDocuments)
						{
							if (indexingResult == null
								|| indexingResult.QueueItem == null)
							{
								continue;
							}

							// Success deletes the row. Failure increments its attempts, and the
							// row is deleted once HandleIndexQueueFailure reports that the limit
							// has been reached.
							if (indexingResult.Indexed)
							{
								queueItemsToDelete.Add(indexingResult.QueueItem.ID);
								if (Util.CMSLogger.Logger.IsDebugEnabled)
								{
									Util.CMSLogger.Logger.Debug(string.Format("Indexed {0}, type {1}", indexingResult.SearchId, indexingResult.QueueItem.EventType));
								}
							}
							else
							{
								if (!HandleIndexQueueFailure(indexingResult.QueueItem))
								{
									queueItemsToDelete.Add(indexingResult.QueueItem.ID);
								}

								if (Util.CMSLogger.Logger.IsDebugEnabled)
								{
									Util.CMSLogger.Logger.Debug(string.Format("Failed to index {0}, type {1}", indexingResult.SearchId, indexingResult.QueueItem.EventType));
								}
							}
							AddToLastItemsIndexed(indexingResult.QueueItem.Modeld, indexingResult.QueueItem.ID.ToString(), indexingResult.QueueItem.Name, indexingResult.Indexed);


						}
					}

					// Delete processed queue items
					DeleteQueueItems(queueItemsToDelete);

					sw.Stop();

					if (searchQueueItems.Count > 0)
					{
						if (Util.CMSLogger.Logger.IsDebugEnabled)
						{
							// The bad count is the rows pulled minus the rows that reached a write
							// list. For example, 20 pulled and 17 listed logs 3 bad, and that
							// figure includes the doccontent rows skipped above.
							int processedItemCount = documentsToAdd.Count + documentsToUpdate.Count + documentsToDelete.Count;
							Util.CMSLogger.Logger.Debug(string.Format("Search index queue processed {0} items in {1} with {2} bad", processedItemCount, sw.Elapsed.ToString(), searchQueueItems.Count - processedItemCount));
						}
					}
				}
				catch (ThreadAbortException)
				{
					Util.CMSLogger.Logger.Debug("Search index thread aborted");
					return;
				}
				catch (Exception e)
				{
					Util.CMSLogger.Logger.Error("Search index queue terminated due to error", e);
					Thread.Sleep(60000);
				}
			}
		}

		/// <summary>
		/// Queues all workflow template documents as oe.workflow rows when the main index folder
		/// has files but no oe.workflow entry. A missing or empty folder skips the check.
		/// </summary>
		private void CheckWorkFlowIndex()
		{
			try
			{
				try
				{
					_readWriteLock.AcquireReaderLock(360 * 1000);
					bool validIndex = System.IO.Directory.Exists(_indexLocation) && System.IO.Directory.EnumerateFiles(_indexLocation).Any();
					if (validIndex)
					{
						IndexSearcher indexSearcher = this.luceneIndexer.IndexSearcher();
                        TermQuery workflowTermQuery = LuceneHelper.CreateTermQuery(LuceneHelper.MODEL_ID, "oe.workflow");
						if (ExecuteQuery(workflowTermQuery).Count() == 0)
						{
							IndexWorkflows();
						}
					}
				}
				catch (Exception ex)
				{
					Util.CMSLogger.Logger.Error(ex);
				}
			}
			finally
			{
				if (_readWriteLock.IsReaderLockHeld)
				{
					_readWriteLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Queues entity, conflict check and prospect rows when the entity index folder is missing,
		/// empty or holds no documents. Otherwise, if the cms.entities.index.decorator key is
		/// absent or False, it queues entities once more and writes the key as True, so later
		/// starts skip that step. The CaseNameFieldIndexUpgrade runs on every call.
		/// </summary>
		private void CheckEntityIndex()
		{
			try
			{
				try
				{
					_readWriteLock.AcquireReaderLock(360 * 1000);
					bool validIndex = System.IO.Directory.Exists(_entityIndexLocation) && System.IO.Directory.EnumerateFiles(_entityIndexLocation).Any();

					if (validIndex)
					{
						IndexSearcher indexSearcher = this.luceneIndexer.EntityIndexSearcher();

                        var allMatchQuery = new MatchAllDocsQuery();
						// Int32.MaxValue is the hit limit. Only TotalHits is read, to tell an
						// empty index from one that holds documents.
						var topDocsCollector = indexSearcher.Search(allMatchQuery, null, Int32.MaxValue);
						validIndex = (topDocsCollector.TotalHits > 0);
					}

					bool didIndex = false;
					if (!validIndex)
					{
						didIndex = true;
						IndexAll(new Dictionary<string, string>() 
						{
							{KnownDataDrivenEntities.ENTITY , "dd_entity"},
							{KnownDataDrivenEntities.CONFLICTCHECK, "dd_conflictcheck"},
							{KnownDataDrivenEntities.PROSPECT,"dd_prospect" } 
						});
					}

					var decoratorCheck = CMS.Data.Configuration.ConfigurationDataTier.Instance.ReadKey("cms.entities.index.decorator");
					if (!didIndex && (decoratorCheck == null || decoratorCheck.Value == bool.FalseString))
					{
						IndexAll(new Dictionary<string, string>() { { KnownDataDrivenEntities.ENTITY, "dd_entity" } });
						CMS.Data.Configuration.ConfigurationDataTier.Instance.CreateKey(CMS.Business.Util.UidGenerater.Instance.Next, "cms.entities.index.decorator", bool.TrueString, string.Empty);
					}

					// fix for index issues.
                    var upgrade = new CMS.Upgrade_Plugins.CaseNameFieldIndexUpgrade();
                    upgrade.Upgrade();
				}
				catch (Exception ex)
				{
					Util.CMSLogger.Logger.Error(ex);
				}
			}
			finally
			{
				if (_readWriteLock.IsReaderLockHeld)
				{
					_readWriteLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Copies every row id of each named table into search_queue as an UPDATE event with
		/// attempts 0 and priority 2; for example, the ENTITY → dd_entity pair queues one row per
		/// dd_entity id. The table name is formatted into the SQL and the model id is passed as a
		/// parameter. Each insert gets a 300-second timeout.
		/// </summary>
		private void IndexAll(Dictionary<string, string> typesToIndex)
		{
			foreach (var pair in typesToIndex)
			{
				using (var connection = Util.ConnectionManager.GetInstance().MakeSqlConnection())
				{
					string sql = string.Format(@"insert into search_queue (model_id, [object_id], [name], [event_type], [attempts], [priority])
                    select @modelid, id, '', 'UPDATE', 0, 2 from [{0}]", pair.Value);

					using (SqlCommand myCommand = new SqlCommand(sql, connection))
					{
						myCommand.Parameters.AddWithValue("@modelid", pair.Key);
						myCommand.CommandTimeout = 300;
						myCommand.Connection.Open();
						myCommand.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Same as IndexAll, for workflow templates: documents in the WorkflowTemplates library are
		/// queued as oe.workflow UPDATE rows with their names and priority 3.
		/// </summary>
		private void IndexWorkflows()
		{
			using (var connection = Util.ConnectionManager.GetInstance().MakeSqlConnection())
			{
				string sql = @"insert into search_queue (model_id, [object_id], [name], [event_type], [attempts], [priority])
                        select @modelid, [id], [name], 'UPDATE', 0, 3 from [DOCUMENT] where [fs_id] in (select [id] from [dddocumentlibrary] where libraryname='WorkflowTemplates')";
				using (SqlCommand myCommand = new SqlCommand(sql, connection))
				{
					myCommand.Parameters.AddWithValue("@modelid", "oe.workflow");
					myCommand.CommandTimeout = 300;
					myCommand.Connection.Open();
					myCommand.ExecuteNonQuery();
				}
			}
		}



		/// <summary>
		/// The entry text holds the short date and time, the model, the queue row id, the name and
		/// Success or Fail. Errors are logged and never thrown, so recording an entry cannot
		/// interrupt indexing.
		/// </summary>
		private void AddToLastItemsIndexed(string modelId, string id, string name, bool success)
		{
			try
			{
				var result = success ? "Success" : "Fail";
				if (lastXItemsIndexed.Count >= lastItemsIndexedCount)
					this.lastXItemsIndexed = new ConcurrentBag<string>();
				this.lastXItemsIndexed.Add($"{ DateTime.Now.ToShortDateString() } { DateTime.Now.ToShortTimeString() }: Model:{ modelId } ID:{ id } Name:{ name} {result}");
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to add to last items indexed list", ex);

			}
		}
		/// <summary>
		/// Returns true when the row stays queued for another try and false when the caller should
		/// delete it. With IndexAttempts 10, a row at 9 attempts is saved with 10 and kept; its
		/// next failure finds 10 ≥ 10, writes to the database log and returns false. A failure
		/// while saving the row also returns false.
		/// </summary>
		private bool HandleIndexQueueFailure(CMS.Search.Data.Shared.ISearchQueueItem queueItem)
		{
			const int maxAttempts = 10;
			try
			{
				if (queueItem.Attempts >= _queueConfigState.IndexAttempts)
				{
					string message = string.Format("Index queue item id {0} model id {1} has reached {2} attempts to index, deleting..", queueItem.ObjectId, queueItem.Modeld, maxAttempts);
					_dbLoggingSession.Create(new OELogMessage(message, System.DateTime.UtcNow, string.Empty), "Search");
					// Too many attempts so don't flag for retry
					return false;
				}

				queueItem.Attempts += 1;
				this.dataSession.SetQueueItem(queueItem);
				return true;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Builds the descriptor that matches the queue row's model: case, client, document (for
		/// oe.doc, oe.doccontent and oe.infotags) or a generic data-driven entity. Ids that the row
		/// does not carry are passed as -1 or INVALID_ID.
		/// </summary>
		private CMS.Business.DataDriven.IDDInfoDescriptor ConstructOid(CMS.Search.Data.Shared.ISearchQueueItem queueItem)
		{
			CMS.Business.DataDriven.IDDInfoDescriptor oid = null;
			switch (queueItem.Modeld)
			{
				case "oe.case":
					oid = new CMS.Business.DataDriven.CaseInfoDescriptor(queueItem.Modeld, queueItem.ObjectId, -1, queueItem.Name, string.Empty, false);
					break;
				case "oe.client":
					oid = new CMS.Business.DataDriven.ClientInfoDescriptor(queueItem.Modeld, queueItem.ObjectId, queueItem.Name, CMS.Business.Util.InfoBase.INVALID_ID, string.Empty, false);
					break;
				case "oe.doc":
				case "oe.doccontent":
				case "oe.infotags":
					oid = new Doc.Impl.DocumentInfoDescriptor(queueItem.Modeld, queueItem.ObjectId, -1, -1, queueItem.Name);
					break;
				default:
					oid = new CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor(queueItem.Modeld, queueItem.ObjectId, queueItem.Name);
					break;

			}

			return oid;
		}
		#endregion

		#region ISearchMgmtSession Members


		/// <summary>
		/// Returns a set of search documents for a given search result id
		/// There may be more than one document to cover different fields being stored for different info types
		/// </summary>
		/// <param name="id">Id of the item of interest</param>
		/// <param name="modelId">Modelid of the item of interest</param>
		/// <returns></returns>
		public List<Lucene.Net.Documents.Document> GetIndexDocument(int id, string modelId)
		{
			TermQuery termQuery = LuceneHelper.CreateTermQuery(LuceneHelper.SEARCH_ID, LuceneHelper.FormatSearchId(modelId, id.ToString()));
			return ExecuteQuery(termQuery);
		}

		/// <summary>
		/// Returns true if the given document is newer than the version held in the lucene index
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public bool ValidateDocumentVersion(CMS.Business.Util.IInfo info)
		{
			try
			{
				Doc.IDocumentInfo infoDocument = null;
				DataDriven.DocumentInfoContentWrapper contentWrapper = info as DataDriven.DocumentInfoContentWrapper;
				if (contentWrapper == null)
				{
					infoDocument = info as Doc.IDocumentInfo;
				}
				else
				{
					infoDocument = contentWrapper.DocInfo;
				}

				var searchId = LuceneHelper.FormatSearchId("oe.doccontent", info.ID.ToString());
				TermQuery termQuery = LuceneHelper.CreateTermQuery(LuceneHelper.SEARCH_ID, searchId);

				foreach (Lucene.Net.Documents.Document existingDocument in ExecuteQuery(termQuery))
				{
					string documentName = existingDocument.Get(SearchConstants.DOCUMENT_NAME);
					if (documentName == null)
						continue;
					if (existingDocument.Get(LuceneHelper.TYPE) == DefaultInfoTypes.Instance.DocumentType)
					{
						int luceneSavedVersion = int.Parse(existingDocument.Get(SearchConstants.VERSION));
						if (infoDocument.Version <= luceneSavedVersion)
						{
							return false;
						}
					}

					return true;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Runs any query on the main index under the reader lock and loads every hit. The
		/// searcher's reader is disposed afterwards. Errors return an empty list, so callers cannot
		/// tell a failure from no match.
		/// </summary>
		private List<Lucene.Net.Documents.Document> ExecuteQuery(Query termQuery)
		{
			IndexSearcher indexSearcher = null;
			List<Lucene.Net.Documents.Document> results = new List<Lucene.Net.Documents.Document>(1);
			try
			{
				_readWriteLock.AcquireReaderLock(360 * 1000);

				indexSearcher = this.luceneIndexer.IndexSearcher();
				// int.MaxValue as the limit returns every match, so ScoreDocs holds TotalHits
				// entries here.
				TopDocs topDocuments = indexSearcher.Search(termQuery, null, int.MaxValue);
				for (int i = 0; i < topDocuments.TotalHits; i++)
				{
					ScoreDoc scoreDoc = topDocuments.ScoreDocs[i];
					results.Add(indexSearcher.Doc(scoreDoc.Doc));
				}

				return results;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to execute query", ex);
				return new List<Lucene.Net.Documents.Document>(0);
			}
			finally
			{
				if (indexSearcher != null)
				{
					try
					{
						indexSearcher.IndexReader.Dispose();
					}
					catch (Exception)
					{
						// Catch lucene WARN e.Message might get thrown so ignore
					}
				}

				if (_readWriteLock.IsReaderLockHeld)
				{
					_readWriteLock.ReleaseReaderLock();
				}
			}
		}

		private void UnlockIndex()
		{
			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Error while attempting to unlock Lucene Index", ex);
			}
			finally
			{
				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Returns true if newVersion greater than currentVersion
		/// </summary>
		/// <param name="currentVersion"></param>
		/// <param name="newVersion"></param>
		/// <returns></returns>
		private bool IsNewModelVersionGreater(string currentVersion, string newVersion)
		{
			if (string.IsNullOrEmpty(newVersion))
			{
				return false;
			}

			if (string.IsNullOrEmpty(currentVersion))
			{
				return true;
			}

			if (currentVersion.Length == 1 && !currentVersion.EndsWith("."))
			{
				currentVersion += ".0";
			}
			string[] currentVersionParts = currentVersion.Split(new char[] { '.' });
			if (currentVersionParts.Length < 2)
			{
				return false;
			}

			string[] newVersionParts = newVersion.Split(new char[] { '.' });
			if (newVersionParts.Length < 2)
			{
				return false;
			}

			try
			{
				int greatestVersionPartCount = newVersionParts.Length;
				if (currentVersionParts.Length > newVersionParts.Length)
				{
					greatestVersionPartCount = currentVersionParts.Length;
				}

				bool newIsBeta = false;
				bool currentIsBeta = false;

				for (int i = 0; i < greatestVersionPartCount; i++)
				{
					int newNumber = 0;
					int currentNumber = 0;

					if (i < newVersionParts.Length)
					{
						if (newVersionParts[i].Contains("b"))
						{
							newIsBeta = true;
							newVersionParts[i] = newVersionParts[i].Replace("b", "");
						}

						newNumber = int.Parse(newVersionParts[i]);
					}

					if (i < currentVersionParts.Length)
					{
						if (currentVersionParts[i].Contains("b"))
						{
							currentIsBeta = true;
							currentVersionParts[i] = currentVersionParts[i].Replace("b", "");

						}
						currentNumber = int.Parse(currentVersionParts[i]);
					}

					if (currentIsBeta && !newIsBeta) // Trim on beta for final greater than beta
					{
						return true;
					}

					if (newNumber > currentNumber)
					{
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to parse version number", ex);
			}

			return false;
		}

		/// <summary>
		/// Maps each document or shortcut id to the case it sits in through info_id_fk, keeping
		/// only ids whose case is not deleted; ids that are not in a case are absent. The ids are
		/// queried table by table, in batches, over one open connection.
		/// </summary>
		private Dictionary<int, int> GetCases(List<int> documentIds, List<int> shortcutIds)
		{
			// Key: document id
			// Value: Case id
			Dictionary<int, int> caseIds = new Dictionary<int, int>();

			if (documentIds.Count == 0 && shortcutIds.Count == 0)
			{
				return caseIds;
			}

			Dictionary<string, List<List<int>>> idBatches = InBatches(documentIds, shortcutIds);
			if (idBatches.Count == 0)
			{
				return caseIds;
			}

			using (SqlConnection connection = Util.ConnectionManager.NewConnection)
			{
				connection.Open();
				foreach (string tableName in idBatches.Keys)
				{
					foreach (List<int> batch in idBatches[tableName])
					{
						using (SqlCommand command = new SqlCommand(string.Format("SELECT [id], [info_id_fk] FROM [{0}] WHERE [ID] IN ({1}) AND [info_id_fk] IN (SELECT [id] FROM [cases] WHERE [deleted]=0)", tableName, string.Join(",", batch)), connection))
						{
							using (SqlDataReader reader = command.ExecuteReader())
							{
								while (reader.Read())
								{
									caseIds[(int)reader["id"]] = (int)reader["info_id_fk"];
								}
								reader.Close();
							}
						}
					}
				}
				connection.Close();
			}

			return caseIds;
		}

		/// <summary>
		/// Loads case descriptors for the given ids in batches. It skips deleted cases, rows whose
		/// case or client is INVALID_ID, and cases whose category and instance match no model
		/// (those are logged).
		/// </summary>
		private List<CMS.Business.DataDriven.ICaseInfoDescriptor> ToCaseDescriptors(List<int> caseIds)
		{
			List<CMS.Business.DataDriven.ICaseInfoDescriptor> caseDescriptors = new List<CMS.Business.DataDriven.ICaseInfoDescriptor>();
			if (caseIds.Count == 0)
			{
				return caseDescriptors;
			}

			List<List<int>> caseIdBatches = InBatches(caseIds);
			if (caseIdBatches.Count == 0)
			{
				return caseDescriptors;
			}

			using (SqlConnection connection = Util.ConnectionManager.NewConnection)
			{
				foreach (var caseIdBatch in caseIdBatches)
				{
					// Each batch gets its own command; the connection is opened before it and
					// closed after it, so the same connection is reopened for every batch.
					using (SqlCommand command = new SqlCommand(string.Empty, connection))
					{
						command.Connection.Open();
						command.CommandText = string.Format("SELECT [id], [clientid], [name], [category], [instance], [reference], [closed] FROM [cases] WHERE [cases].[id] IN ({0}) AND [cases].[deleted]=0", string.Join(",", caseIdBatch));

						SqlDataReader dataReader = command.ExecuteReader();
						while (dataReader.Read())
						{
							int caseId = (int)dataReader["id"];
							int clientId = (int)dataReader["clientid"];
							if (caseId == CMS.Business.Util.InfoBase.INVALID_ID || clientId == CMS.Business.Util.InfoBase.INVALID_ID)
							{
								continue;
							}

							CMS.Business.DataDriven.IDataDrivenModel model = CMS.Business.DataDriven.DDMdlCache.Instance.GetModelByCategoryAndInstance((string)dataReader["category"], (string)dataReader["instance"]);
							if (model == null)
							{
								Util.CMSLogger.Logger.Warn("No model found for case id-" + caseId.ToString());
								continue;
							}

							caseDescriptors.Add(new CMS.Business.DataDriven.CaseInfoDescriptor(model.ID, caseId, clientId, (string)dataReader["name"], (string)dataReader["reference"], (bool)dataReader["closed"]));
						}
						dataReader.Close();
					}
					connection.Close();
				}
			}

			return caseDescriptors;
		}

		/// <summary>
		/// Groups ids by table: document ids go under "document" and shortcut ids under
		/// "document_shortcut". An empty list adds no key, so two empty lists give an empty
		/// dictionary.
		/// </summary>
		private Dictionary<string, List<List<int>>> InBatches(List<int> documentIds, List<int> shortcutIds)
		{
			Dictionary<string, List<List<int>>> batches = new Dictionary<string, List<List<int>>>();
			if (documentIds.Count > 0)
			{
				batches["document"] = InBatches(documentIds);
			}

			if (shortcutIds.Count > 0)
			{
				batches["document_shortcut"] = InBatches(shortcutIds);
			}

			return batches;
		}

		/// <summary>
		/// Splits the ids into lists, keeping their original order, for the IN clauses. An empty
		/// input gives no lists.
		/// </summary>
		private List<List<int>> InBatches(List<int> ids)
		{
			List<int> batch = null;
			int currBatchCount = 1;
			int maxBatchCount = 2100; // SQL Server may not exceed 2100 parameters
			List<List<int>> batches = new List<List<int>>();
			if (ids.Count == 0)
			{
				return batches;
			}

			foreach (int id in ids)
			{
				if (batch == null || currBatchCount == maxBatchCount)
				{
					batch = new List<int>();
					batches.Add(batch);
				}
				currBatchCount += 1;
				batch.Add(id);
			}
			return batches;
		}

		/// <summary>
		/// Returns the library id associated with each document or shortcut
		/// </summary>
		/// <param name="documentIds">Document ids to retrieve libraries for</param>
		/// <param name="shortcutIds">Shortcut ids to retrieve libraries for</param>
		/// <returns>A dictionary, where key is the document id and the value is the associated library id, may not contain all given ids if the given id is not associated with a valid library</returns>
		private Dictionary<int, int> GetLibraries(List<int> documentIds, List<int> shortcutIds)
		{
			// Key: item id
			// Value: library id
			Dictionary<int, int> libraryIds = new Dictionary<int, int>();
			if (documentIds.Count == 0 && shortcutIds.Count == 0)
			{
				return libraryIds;
			}

			Dictionary<string, List<List<int>>> idBatches = InBatches(documentIds, shortcutIds);
			if (idBatches.Count > 0)
			{
				using (SqlConnection connection = Util.ConnectionManager.NewConnection)
				{
					connection.Open();
					foreach (string tableName in idBatches.Keys)
					{
						foreach (List<int> batch in idBatches[tableName])
						{
							// featurelibrary=0 excludes feature libraries, so documents in them
							// get no entry here and RemoveUnauthorisedResults skips the library
							// check for them.
							using (SqlCommand command = new SqlCommand(string.Format("SELECT [id], [info_id_fk] FROM [{0}] WHERE [ID] IN ({1}) AND [info_id_fk] IN (SELECT [id] FROM [dddocumentlibrary] WHERE [featurelibrary]=0)", tableName, string.Join(",", batch)), connection))
							{
								using (SqlDataReader reader = command.ExecuteReader())
								{
									while (reader.Read())
									{
										libraryIds[(int)reader["id"]] = (int)reader["info_id_fk"];
									}
									reader.Close();
								}
							}
						}
					}

					connection.Close();
				}
			}

			return libraryIds;
		}

		/// <summary>
		/// Builds library infos from dddocumentlibrary rows through the LIBRARY model. Owners come
		/// from libraryusergroups split on ':', with each part resolved as a role and unknown roles
		/// dropped. A part that fails to parse becomes 0, because TryParse overwrites its out
		/// value.
		/// </summary>
		private List<DataDriven.Archive.IDocumentLibraryInfo> ToLibraries(List<int> libraryIds)
		{
			List<CMS.Business.DataDriven.Archive.IDocumentLibraryInfo> documentLibraryInfos = new List<CMS.Business.DataDriven.Archive.IDocumentLibraryInfo>();
			if (libraryIds.Count == 0)
			{
				return documentLibraryInfos;
			}

			using (SqlConnection connection = Util.ConnectionManager.NewConnection)
			{
				connection.Open();
				using (SqlCommand command = new SqlCommand(string.Format("SELECT * FROM [dddocumentlibrary] WHERE [ID] IN ({0})", string.Join(",", libraryIds)), connection))
				{
					using (SqlDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							DataDriven.Archive.IDocumentLibraryInfo library = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.LIBRARY).MakeInstance(false) as CMS.Business.DataDriven.Archive.IDocumentLibraryInfo;
							if (library == null)
							{
								continue;
							}

							library.ID = (int)reader["id"];
							library.Name = (string)reader["libraryname"];
							library.HasTags = (bool)reader["hastags"];
							library.IsPublic = (bool)reader["publicviewable"];
							library.IsFeature = (bool)reader["featurelibrary"];

							List<Business.User.UserRoleInfo> owners = new List<CMS.Business.User.UserRoleInfo>();
							string[] ownerIdsArr = ((string)reader["libraryusergroups"]).Split(new char[] { ':' });
							foreach (string ownerId in ownerIdsArr)
							{
								int roleId = CMS.Business.Util.InfoBase.INVALID_ID;
								int.TryParse(ownerId, out roleId);
								CMS.Business.User.UserRoleInfo roleInfo = CMS.Business.Security.Data.UserRoleDataSession.Instance.FindByPrimaryKey(roleId);
								if (roleInfo != null)
								{
									owners.Add(roleInfo);
								}
							}
							library.Owners = owners;
							documentLibraryInfos.Add(library);
						}
						reader.Close();
					}
				}
			}


			return documentLibraryInfos;
		}

		/// <summary>
		/// Reads the stored acl text of each document or shortcut and converts it with
		/// AclPersistenceHelper. Ids with no row are absent, and RemoveUnauthorisedResults then
		/// applies no ACL check to them.
		/// </summary>
		private Dictionary<int, Security.Shared.AccessControlList> GetDocumentACLs(List<int> documentIds, List<int> shortcutIds)
		{
			Dictionary<int, Security.Shared.AccessControlList> acls = new Dictionary<int, Security.Shared.AccessControlList>();
			if (documentIds.Count == 0 && shortcutIds.Count == 0)
			{
				return acls;
			}

			Dictionary<string, List<List<int>>> idBatches = InBatches(documentIds, shortcutIds);
			if (idBatches.Count == 0)
			{
				return acls;
			}

			using (SqlConnection connection = Util.ConnectionManager.NewConnection)
			{
				connection.Open();
				foreach (string tableName in idBatches.Keys)
				{
					foreach (List<int> batch in idBatches[tableName])
					{
						using (SqlCommand command = new SqlCommand(string.Format("SELECT id, acl FROM [{0}] WHERE id in ({1})", tableName, string.Join(",", batch)), connection))
						{
							using (SqlDataReader reader = command.ExecuteReader())
							{
								while (reader.Read())
								{
									acls[(int)reader["id"]] = Security.AclPersistenceHelper.ToAccessControlList((string)reader["acl"]);
								}
								reader.Close();
							}
						}
					}
				}
				connection.Close();
			}

			return acls;
		}

		/// <summary>
		/// Drops results the user may not see. Entity results are always kept, and cases pass when
		/// ACLSecurityManager grants the case. Documents, doccontent and shortcuts are dropped if
		/// their ACL denies READ, their case is not allowed, or their library is not allowed; a
		/// check with no data for the id is passed. Other model ids are kept. All lookups are
		/// batched up front, so each result is then checked against lists in memory.
		/// </summary>
		private List<ResultBag> RemoveUnauthorisedResults(int userId, List<ResultBag> results)
		{
			if (results.Count == 0)
			{
				return results;
			}

			long start = DateTime.Now.Ticks;

			CMS.Business.User.IUserInfo user = CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(userId);
			List<ResultBag> filteredResults = new List<ResultBag>();

			List<int> caseIds = new List<int>();
			List<int> documentIds = new List<int>();
			List<int> shortcutIds = new List<int>();
			foreach (ResultBag result in results)
			{
				if (result.ModelId.ToLower() == KnownDataDrivenEntities.ENTITY.ToLower())
				{
					continue;
				}
				else if (String.Compare(result.ModelId, KnownDataDrivenEntities.CASE, true) == 0)
				{
					caseIds.Add(result.ResultID);
				}
				else if (String.Compare(result.ModelId, KnownDataDrivenEntities.DOCUMENT, true) == 0 || String.Compare(result.ModelId, "oe.doccontent", true) == 0)
				{
					documentIds.Add(result.ResultID);
				}
				else if (String.Compare(result.ModelId, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true) == 0)
				{
					shortcutIds.Add(result.ResultID);
				}
			}

			// Get case and library ids if relevant
			var libraryIds = GetLibraries(documentIds, shortcutIds);
			// Cases that hold the documents are added to the case list, so one permission pass
			// covers both case results and documents inside cases.
			var caseLibraryIds = GetCases(documentIds, shortcutIds);
			caseIds.AddRange(caseLibraryIds.Values);
			caseIds = new List<int>(caseIds.Distinct());

			// Retrieve all required items at once
			List<int> allowedCaseIds = new List<int>();
			foreach (CMS.Business.DataDriven.ICaseInfoDescriptor caseDescriptor in ToCaseDescriptors(caseIds))
			{
				if (CMS.Security.ACLSecurityManager.Instance.HasPermission(user, caseDescriptor))
				{
					allowedCaseIds.Add(caseDescriptor.ID);
				}
			}

			List<int> allowedLibraryIds = new List<int>();
			foreach (CMS.Business.DataDriven.IDataDrivenInfo libraryInfo in ToLibraries(new List<int>(libraryIds.Values.Distinct())))
			{
				if (CMS.Business.DataDriven.Archive.DocumentLibrarySecurityManager.AllowAccess(user, libraryInfo as CMS.Business.DataDriven.Archive.IDocumentLibraryInfo, true))
				{
					allowedLibraryIds.Add(libraryInfo.ID);
				}
			}

			var acls = GetDocumentACLs(documentIds, shortcutIds);

			// Match allowed items against their associated bags
			foreach (ResultBag result in results)
			{
				if (result.ModelId.ToLower() == KnownDataDrivenEntities.ENTITY.ToLower())
				{
					filteredResults.Add(result);
					continue;
				}

				if (string.Compare(result.ModelId, KnownDataDrivenEntities.CASE, true) == 0)
				{
					if (!allowedCaseIds.Contains(result.ResultID))
					{
						continue;
					}
				}
				else if (string.Compare(result.ModelId, KnownDataDrivenEntities.DOCUMENT, true) == 0 ||
					string.Compare(result.ModelId, "oe.doccontent", true) == 0)
				{
					if ((acls.ContainsKey(result.ResultID)
						&& !Security.Shared.AccessControlListController.HasPermission(user, KnownDataDrivenEntities.DOCUMENT, acls[result.ResultID], new List<string> { "READ" })) ||
						(caseLibraryIds.ContainsKey(result.ResultID)
						&& !allowedCaseIds.Contains(caseLibraryIds[result.ResultID])) ||
						(libraryIds.ContainsKey(result.ResultID)
						&& !allowedLibraryIds.Contains(libraryIds[result.ResultID])))
					{

						continue;
					}
				}
				else if (string.Compare(result.ModelId, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true) == 0)
				{
					if ((acls.ContainsKey(result.ResultID)
						&& !Security.Shared.AccessControlListController.HasPermission(user, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, acls[result.ResultID], new List<string> { "READ" })) ||
						(caseLibraryIds.ContainsKey(result.ResultID)
						&& !allowedCaseIds.Contains(caseLibraryIds[result.ResultID])) ||
						(libraryIds.ContainsKey(result.ResultID)
						&& !allowedLibraryIds.Contains(libraryIds[result.ResultID])))
					{

						continue;
					}
				}

				filteredResults.Add(result);
			}

			CMSLogger.Logger.Debug(string.Format("{0} millisecond overhead to resolve security", new TimeSpan(DateTime.Now.Ticks - start).TotalMilliseconds));
			return filteredResults;
		}

		#endregion

		/// <summary>
		/// One search hit: its id, model, stored document and score (ResultIndex), carried through
		/// security filtering into paging.
		/// </summary>
		public class ResultBag
		{
			public int ResultID { get; set; }
			public Lucene.Net.Documents.Document Document { get; set; }
			public float ResultIndex { get; set; }
			public string ModelId { get; set; }

			public ResultBag(int resultId, string modelId, Lucene.Net.Documents.Document document, float resultIndex)
			{
				this.ResultID = resultId;
				this.ModelId = modelId;
				this.Document = document;
				this.ResultIndex = resultIndex;
			}
		}


		/// <summary>
		/// Core search. Under the reader lock it parses and rewrites the query, picks a sort and
		/// collects the hits into ResultBags, then releases the lock before the database-bound
		/// security filter. Surviving results are cached as SearchPagedResults and queued for
		/// background page loading, and page 0 is retrieved and returned; with no survivors the
		/// method returns SearchPagedResult.Empty.
		/// </summary>
		private ISearchPagedResult GetSearchResults(ISearchDetails searchDetails, bool entityIndex = false)
		{
			bool includeAbstract = ConfigurationSettings.GetConfigBoolean("cms.search.list", false);

			IndexSearcher searcher = null;
			try
			{
				_readWriteLock.AcquireReaderLock(360 * 1000);

				searcher = entityIndex ? this.luceneIndexer.EntityIndexSearcher() : this.luceneIndexer.IndexSearcher();

				QueryParser queryParser = CreateQueryParser(searchDetails);

				Query query = queryParser.Parse(searchDetails.SearchText);

				// Rewrite resolves wildcard, prefix and similar queries against this reader into
				// primitive queries. The rewritten query is the one that is searched, highlighted
				// and cached.
				query = query.Rewrite(searcher.IndexReader);

				SortField sortField = GetSortField(searchDetails);

				// Without a sort field, hits come back in relevance order. With one, the
				// QueryWrapperFilter over the same query keeps the same matches and Sort orders
				// them. With a field sort, Lucene skips scoring unless asked. Tracking scores and
				// the max score keeps ResultBag scores meaningful for sorted searches.
				var searchResults = (sortField == null ? searcher.Search(query, null, searchDetails.MaxResults)
					: searcher.Search(query, new QueryWrapperFilter(query), searchDetails.MaxResults, new Sort(sortField), doDocScores: true, doMaxScore: true));


				// The fragment size is read from configuration on every search; 100 makes the
				// fragmenter cut excerpts of about 100 characters.
				var fragment = ConfigurationSettings.GetConfigInt(SearchConstants.FRAGMENT_SIZE_KEY, 100);
                Highlighter highlighter = new Highlighter(new QueryScorer(query, SearchConstants.CONTENT))
                {
                    TextFragmenter = new SimpleFragmenter(fragment)
                };
                var analyzer = new ASCIIFoldingAnalyzer(new StandardAnalyzer(LuceneVersion.LUCENE_30, new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<string>(SearchConstants.STOP_WORDS), false)));

				if (searchDetails.CategorisedSearch)
				{
					if (searchDetails.SortAttribute.Name != SearchConstants.SortCriteria.SortByRelevancy.ToString())
					{
						// Categorised searches sorted by anything other than relevancy get
						// rank-based scores: with 3 hits, the first becomes 3, the second 2 and
						// the third 1.
						for (var i = searchResults.ScoreDocs.Length; i > 0; i--)
						{
							searchResults.ScoreDocs[i - 1].Score = i;
						}
					}
				}

				List<ResultBag> results = new List<ResultBag>();
				foreach (ScoreDoc scoreDoc in searchResults.ScoreDocs)
				{
					Lucene.Net.Documents.Document document = searcher.Doc(scoreDoc.Doc);
					if (document == null)
					{
						continue;
					}

					string modelId = document.Get(LuceneHelper.MODEL_ID);
					string documentType = document.Get(LuceneHelper.TYPE);

					int resultId = -1;
					// The result id comes from the ID field, or else from TAG_ID, and entries with
					// neither are skipped. Int32.Parse throws on a non-numeric value, which fails
					// the whole search.
					if (!string.IsNullOrEmpty(document.Get(LuceneHelper.ID)))
					{
						resultId = Int32.Parse(document.Get(LuceneHelper.ID));
					}
					else if (!string.IsNullOrEmpty(document.Get(SearchConstants.TAG_ID)))
					{
						resultId = Int32.Parse(document.Get(SearchConstants.TAG_ID));
					}

					if (resultId == -1)
					{
						continue;
					}

					// oe.doccontent hits are reported as documents, so they use the document
					// contributor, permissions and paging.
					if (string.Compare(modelId, "oe.doccontent", true) == 0)
					{
						modelId = KnownDataDrivenEntities.DOCUMENT;
					}
					if (!_contributers.ContainsKey(modelId))
					{
						continue;
					}

					// For document hits that have content, the abstract becomes a highlighted
					// excerpt when cms.search.list is true and is emptied otherwise. The stored
					// content is then blanked, so the cached result does not carry the full text.
					if (modelId == KnownDataDrivenEntities.DOCUMENT && document.GetField(DocumentSearchFields.CONTENT) != null && !string.IsNullOrEmpty(document.GetField(DocumentSearchFields.CONTENT).GetStringValue()))
					{
						(document.GetField(LuceneHelper.ABSTRACT) as Field)?.SetStringValue(includeAbstract
							? this._contributers[modelId].GetAbstract(document, analyzer, highlighter)
							:
							string.Empty);

						((Field)document.GetField(DocumentSearchFields.CONTENT)).SetStringValue(string.Empty);
					}


					results.Add(new ResultBag(resultId, modelId, document, scoreDoc.Score));

				}

				// The reader is disposed and the lock released here, before
				// RemoveUnauthorisedResults queries the database, so writers are not held up by
				// that work. The finally block only releases the lock if it is still held.
				searcher.IndexReader.Dispose();
				_readWriteLock.ReleaseReaderLock();

				results = RemoveUnauthorisedResults(searchDetails.UserId, results);

				ISearchPagedResult searchPagedResult = SearchPagedResult.Empty;
				if (results.Count != 0)
				{
					var userInfo = CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(searchDetails.UserId);
					var searchResult = new SearchPagedResults(results, searchDetails, query, userInfo);
					// Cached under the result id with the sliding policy. Callers pass the same id
					// to GetNextSearchResults and DisposeSearchResults.
					this.iteratorCache.Set(searchResult.Id.ToString(), searchResult, this.iteratorCachePolicy);
					lock (this.processQueue) { this.processQueue.Enqueue(searchResult.Id.ToString()); }
					searchPagedResult = searchResult[0];

					(searchPagedResult as SearchPagedResult).Retrieve(_contributers, query, searchResult.SearchDetails, userInfo);
				}
				
				return searchPagedResult;
			}
			catch (Lucene.Net.Search.BooleanQuery.TooManyClausesException ex)
			{
				throw new Exceptions.CMSLuceneTooManyClausesException(ex.Message);
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				throw;
			}
			finally
			{
				if (_readWriteLock.IsReaderLockHeld)
				{
					_readWriteLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Returns a later page of a cached result set, retrieving it on demand even if the
		/// background thread has not reached it yet. An expired or disposed id raises
		/// PageExpiredException; every error is logged and rethrown.
		/// </summary>
		public ISearchPagedResult GetNextSearchResults(Guid iteratorId, int page)
		{
			try
			{
				var searchResult = this.iteratorCache.Get(iteratorId.ToString()) as SearchPagedResults;
				if (searchResult == null)
					throw new Exceptions.PageExpiredException("This search is no longer valid, please run the search again.");
				var searchPagedResult = searchResult[page];
				(searchPagedResult as SearchPagedResult).Retrieve(_contributers, searchResult.Query, searchResult.SearchDetails, CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(searchResult.SearchDetails.UserId));
				return searchPagedResult;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw ex;
			}
		}

		public void DisposeSearchResults(Guid resultsId)
		{
			this.iteratorCache.Remove(resultsId.ToString());
		}

		/// <summary>
		/// Maps the sort attribute to a Lucene SortField. Relevancy gives score order. Recently
		/// Updated and the categorised last-update-descending option sort LastIndexed newest first;
		/// the ascending option sorts it oldest first. Categorised name sorts use DocNameNoExt when
		/// any option is a document type, otherwise name for clients or Name, both
		/// case-insensitive. Any other non-empty name sorts that field, reversed only for the Date
		/// type. An empty name gives LastIndexed ascending when cms.search.defaultsearchbyrelevance
		/// is true, and null otherwise, which means a plain relevance search.
		/// </summary>
		private SortField GetSortField(ISearchDetails searchDetails)
		{
            SortField searchSortField = null;
			if (searchDetails.SortAttribute.Name == "Relevancy" ||
				searchDetails.SortAttribute.Name == SearchConstants.SortCriteria.SortByRelevancy.ToString())
			{
				searchSortField = SortField.FIELD_SCORE;
			}
			else if (searchDetails.SortAttribute.Name == "Recently Updated")
			{
				searchSortField = new SortField("LastIndexed", SortFieldType.INT64, true);
			}
			else if (searchDetails.CategorisedSearch && searchDetails.SortAttribute.Name == SearchConstants.SortCriteria.SortByLastUpdateDescending.ToString())
			{
				searchSortField = new SortField("LastIndexed", SortFieldType.INT64, true);
			}
			else if (searchDetails.CategorisedSearch && searchDetails.SortAttribute.Name == SearchConstants.SortCriteria.SortByLastUpdateAscending.ToString())
			{
				searchSortField = new SortField("LastIndexed", SortFieldType.INT64, false);
			}
			else if (searchDetails.CategorisedSearch && searchDetails.SortAttribute.Name == SearchConstants.SortCriteria.SortByNameDescending.ToString())
			{

				searchSortField = (searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.DocumentType)) 
					? new SortField("DocNameNoExt", SortFieldType.STRING, true/*reverse*/)
					: ((searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.ClientType))
						? new SortField("name", new CaseInsensitiveFieldComparatorSource(), true/*reverse*/) 
						: new SortField("Name", new CaseInsensitiveFieldComparatorSource(), true/*reverse*/));
			}
			else if (searchDetails.CategorisedSearch && searchDetails.SortAttribute.Name == SearchConstants.SortCriteria.SortByNameAscending.ToString())
			{
				searchSortField = (searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.DocumentType))
					? new SortField("DocNameNoExt", SortFieldType.STRING, false/*reverse*/)
					: ((searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.ClientType))
						? new SortField("name", new CaseInsensitiveFieldComparatorSource(), false/*reverse*/)
						: new SortField("Name", new CaseInsensitiveFieldComparatorSource(), false/*reverse*/));
			}
			else if (!String.IsNullOrEmpty(searchDetails.SortAttribute.Name))
			{
                searchSortField = new SortField(searchDetails.SortAttribute.Name, (searchDetails.SortAttribute.Type == "Date" ? SortFieldType.INT64 : SortFieldType.STRING), (searchDetails.SortAttribute.Type == "Date"));
			}
			else if (ConfigurationSettings.GetConfigBoolean("cms.search.defaultsearchbyrelevance", false))
			{
				searchSortField = new SortField("LastIndexed", SortFieldType.INT64);
			}

			return searchSortField;
		}

		/// <summary>
		/// Chooses the fields the parser searches. User-defined fields are used as given. Otherwise
		/// it takes each distinct option type's fields from _searchFieldsDictionary (unknown types
		/// are ignored), or every search field when there are no options, and adds ABSTRACT. For
		/// example, option DOCUMENT with fields Name and Content gives Name, Content, ABSTRACT.
		/// </summary>
		private QueryParser CreateQueryParser(ISearchDetails searchDetails)
		{
			List<string> results = new List<string>();
			if (searchDetails.UserDefinedFields.Count > 0)
			{
				results.AddRange(searchDetails.UserDefinedFields);
			}
			else
			{
				if (searchDetails.SearchOptions.Count == 0)
				{
					results.AddRange(_allSearchFields);
				}
				else
				{
					List<string> keys = new List<string>();
					foreach (SearchType searchType in searchDetails.SearchOptions)
					{
						if (keys.Contains(searchType.Type, StringComparer.CurrentCultureIgnoreCase))
						{
							continue;
						}

						if (!_searchFieldsDictionary.ContainsKey(searchType.Type.ToUpper()))
						{
							continue;
						}

						keys.Add(searchType.Type);
						foreach (string s in _searchFieldsDictionary[searchType.Type.ToUpper()])
						{
							if (!results.Contains(s))
							{
								results.Add(s);
							}
						}
					}
				}

				if (!results.Contains(LuceneHelper.ABSTRACT))
				{
					results.Add(LuceneHelper.ABSTRACT);
				}
			}

            // Stop words come from SearchConstants.STOP_WORDS and are matched case-sensitively
            // (ignoreCase is false). GetSearchResults and GetSearchableContent build the same
            // analyzer setup.
            var referenceToOldStandardAnalyzer = new ASCIIFoldingAnalyzer(new StandardAnalyzer(LuceneVersion.LUCENE_30, new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<string>(SearchConstants.STOP_WORDS), false)));
            MultiFieldQueryParser queryParser = new MultiFieldQueryParser(LuceneVersion.LUCENE_30, results.ToArray(), referenceToOldStandardAnalyzer);
			queryParser.AllowLeadingWildcard = _allowLeadingWildcard;

			return queryParser;
		}

		/// <summary>
		/// Merges several categorised result sets into one. Each set is read and removed from the
		/// cache, client pages are reordered by name when the sort asks for it, and pages with the
		/// same index are combined. Hit counts are recorded per type. The merged set is cached and
		/// queued for background loading, and its first page is returned, or null when it has no
		/// pages.
		/// </summary>
		public Tuple<Dictionary<string, Tuple<int, int>>,ISearchPagedResult> CombineCategorisedPagedResults(ISearchDetails searchDetails, List<Guid> resultsGuids)
		{
			var pageResultsIterators = new Dictionary<int, SearchPagedResult>();
			var categorisedHitCounts = new Dictionary<string, Tuple<int, int>>();

			var CategorisedPagedResults = new List<SearchPagedResults>();

			// Empty GUIDs are ignored. Each set is removed from the cache once read, so its old id
			// can no longer be paged.
			resultsGuids.Where(Id => Id != Guid.Empty).ToList().ForEach(Id => {
				CategorisedPagedResults.Add(this.iteratorCache.Get(Id.ToString()) as SearchPagedResults);
				this.iteratorCache.Remove(Id.ToString());
			});

			CategorisedPagedResults.ForEach(r => {
				r.Iterators.ToList().ForEach(i => { 
					// sort if client search
					if (r.SearchDetails.SearchOptions.Any() && r.SearchDetails.SearchOptions[0].Type == "CLIENT")
					{
						if (r.SearchDetails.SortAttribute.Name.Contains("SortByNameAscending"))
						{
							List<ISearchResult> sr = i.Value.Results.OrderBy(result => result.InfoDes.Name).ToList();
							i.Value.Results = sr;
						}
						else if (r.SearchDetails.SortAttribute.Name.Contains("SortByNameDescending"))
						{
							List<ISearchResult> sr = i.Value.Results.OrderByDescending(result => result.InfoDes.Name).ToList();
							i.Value.Results = sr;
						}
					}

					if (!pageResultsIterators.ContainsKey(i.Key))
					{
						pageResultsIterators[i.Key] = new SearchPagedResult(i.Value as SearchPagedResult);
					}
					else
					{
						pageResultsIterators[i.Key].AddResults(i.Value as SearchPagedResult);
					}

					// Keyed by the set's first option type and overwritten on every page, so the
					// last page visited supplies the (TotalResults, TotalPages) pair.
					categorisedHitCounts[r.SearchDetails.SearchOptions[0].Type] = new Tuple<int, int>(i.Value.TotalResults, i.Value.TotalPages);
				});
			});

			Util.CMSLogger.Logger.Info(string.Format("CombineCategorisedPagedResults(): pageResultsIterators: {0}, categorisedHitCounts: {1}", pageResultsIterators.Count, categorisedHitCounts.Count));

            var parser = CreateQueryParser(searchDetails);
			var combinedPagedResults = new SearchPagedResults(pageResultsIterators, searchDetails, parser.Parse(searchDetails.SearchText), CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(searchDetails.UserId));
			this.iteratorCache.Set(combinedPagedResults.Id.ToString(), combinedPagedResults, this.iteratorCachePolicy);
			lock (this.processQueue) { this.processQueue.Enqueue(combinedPagedResults.Id.ToString()); }

			Util.CMSLogger.Logger.Info(string.Format("CombineCategorisedPagedResults(): Pages returning: {0}", combinedPagedResults == null ? "No combinedPagedResults returning" : combinedPagedResults.TotalPages));
			return new Tuple<Dictionary<string, Tuple<int, int>>, ISearchPagedResult>((combinedPagedResults != null) ? categorisedHitCounts : null, (combinedPagedResults.TotalPages > 0) ? combinedPagedResults[0] : null);
		}

        /// <summary>
        /// Builds an Entity from a data-driven info, with decorators taken from EntityUtil. An
        /// attribute is copied when it is marked searchable "true", has no searchName and is not
        /// Date of Birth, Business Types, Date of Marriage or Numbers; DisplayPreferredNumbers is
        /// always copied. A null value is stored as an empty string.
        /// </summary>
        public Entity GetEntityFromDDInfo(DataDriven.IDataDrivenInfo ddInfo)
        {
            Entity de = new Entity(ddInfo.ModelId, ddInfo.ID);

            de.decorators = DataDriven.EntityUtil.Instance.Session.FindEntityDecorators(ddInfo);

            foreach (CMS.Business.DataDriven.DataDrivenAttribute dda in ddInfo.Attributes)
            {
                if ((dda.Model.Attributes["searchable"] != null && dda.Model.Attributes["searchable"] == "true") && (!dda.Model.Attributes.ContainsKey("searchName") && !dda.Model.Name.Equals("Date of Birth") && !dda.Model.Name.Equals("Business Types") && !dda.Model.Name.Equals("Date of Marriage") && !dda.Model.Name.Equals("Numbers")) || dda.Model.Name.Equals("DisplayPreferredNumbers"))
                {
                    if (dda.Value == null)
                    {
                        de.Attributes.Add(dda.Model.Name, "");
                    }
                    else
                    {
                        if (dda.Model.Name.Equals("Numbers"))
                        {
                            var oneToManty = dda.Value as DataDriven.OneToManyCollection;
                            var ddList = new List<string>();
                            foreach (CMS.Business.DataDriven.IDataDrivenOneToManyInfo ddi in oneToManty)
                            {
                                ddList.Add(ddi.Name);
                            }
                            de.Attributes.Add(dda.Model.Name, ddList);
                        }
                        else
                        {
                            de.Attributes.Add(dda.Model.Name, dda.Value);
                        }                        
                    }
                }
            }

            return de;
        }

		#region Search Index Members

		/// <summary>
		/// Pairs a queue row with its built document and search id. The delete constructor leaves
		/// Document null, since a delete needs only the search id.
		/// </summary>
		private class QueueItemDocumentWrapper
		{
			public CMS.Search.Data.Shared.ISearchQueueItem QueueItem { get; private set; }
			public Lucene.Net.Documents.Document Document { get; private set; }
			public string SearchId { get; private set; }

			public QueueItemDocumentWrapper(CMS.Search.Data.Shared.ISearchQueueItem searchQueueItem, Lucene.Net.Documents.Document document, string searchId)
			{
				this.QueueItem = searchQueueItem;
				this.Document = document;
				this.SearchId = searchId;
			}

			public QueueItemDocumentWrapper(CMS.Search.Data.Shared.ISearchQueueItem searchQueueItem, string searchId)
			{
				this.QueueItem = searchQueueItem;
				this.SearchId = searchId;
			}
		}

		/// <summary>
		/// Outcome of one write: the search id, whether the write succeeded, and the queue row it
		/// came from.
		/// </summary>
		private class IndexingResult
		{
			public string SearchId { get; private set; }
			public bool Indexed { get; private set; }
			public CMS.Search.Data.Shared.ISearchQueueItem QueueItem { get; private set; }

			public IndexingResult(string searchId, bool indexed, CMS.Search.Data.Shared.ISearchQueueItem queueItem)
			{
				this.SearchId = searchId;
				this.Indexed = indexed;
				this.QueueItem = queueItem;
			}
		}

		/// <summary>
		/// Writes a batch to the main index under the writer lock: adds first, then updates as
		/// delete-by-search-id followed by add, then deletes, recording one result per item. A
		/// failing item is marked false and the rest continue. The writer commits in finally, so
		/// items already written are committed even when a later step throws; a commit error is
		/// swallowed.
		/// </summary>
		private List<IndexingResult> BulkWriteToIndex(List<QueueItemDocumentWrapper> documentsToAdd, List<QueueItemDocumentWrapper> documentsToUpdate, List<QueueItemDocumentWrapper> documentsToDelete)
		{
			if (documentsToAdd == null || documentsToUpdate == null || documentsToDelete == null)
			{
				throw new ArgumentNullException("documentsToAdd or documentsToUpdate or documentsToDelete may not be null");
			}

			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();

			// When there is nothing to write, the method returns before taking the lock or
			// committing.
			if (documentsToAdd.Count == 0 && documentsToUpdate.Count == 0 && documentsToDelete.Count == 0)
			{
				return new List<IndexingResult>(0);
			}

			List<IndexingResult> indexingResults = new List<IndexingResult>();
			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);
				foreach (var documentToAdd in documentsToAdd)
				{
					try
					{
						luceneIndexer.IndexWriter().AddDocument(documentToAdd.Document);
						indexingResults.Add(new IndexingResult(documentToAdd.SearchId, true, documentToAdd.QueueItem));
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
						indexingResults.Add(new IndexingResult(documentToAdd.SearchId, false, documentToAdd.QueueItem));
					}
				}

				foreach (var documentToUpdate in documentsToUpdate)
				{
					try
					{
						luceneIndexer.IndexWriter().DeleteDocuments(new Term(LuceneHelper.SEARCH_ID, documentToUpdate.SearchId));
						luceneIndexer.IndexWriter().AddDocument(documentToUpdate.Document);
						indexingResults.Add(new IndexingResult(documentToUpdate.SearchId, true, documentToUpdate.QueueItem));
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
						indexingResults.Add(new IndexingResult(documentToUpdate.SearchId, false, documentToUpdate.QueueItem));
					}
				}

				foreach (var documentToDelete in documentsToDelete)
				{
					try
					{
						luceneIndexer.IndexWriter().DeleteDocuments(new Term(LuceneHelper.SEARCH_ID, documentToDelete.SearchId));
						indexingResults.Add(new IndexingResult(documentToDelete.SearchId, true, documentToDelete.QueueItem));
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
						indexingResults.Add(new IndexingResult(documentToDelete.SearchId, false, documentToDelete.QueueItem));
					}
				}

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Info("Bulk write to index completed in " + stopWatch.Elapsed);
				}

				return indexingResults;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Bulk write to index error", ex);
				return indexingResults;
			}
			finally
			{
				if (luceneIndexer.IndexWriter() != null)
				{
					try
					{
						luceneIndexer.IndexWriter().Commit();
					}
					catch (Exception)
					{
					}
				}

				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Same as BulkWriteToIndex but for the entity index, after keeping only rows whose
		/// lower-cased model id is in modelsToIndex. Rows for other models are ignored here and
		/// still reach the main index.
		/// </summary>
		private List<IndexingResult> BulkWriteToEntityIndex(List<QueueItemDocumentWrapper> documentsToAdd, List<QueueItemDocumentWrapper> documentsToUpdate, List<QueueItemDocumentWrapper> documentsToDelete)
		{

			var authorisedModels = new List<Entity>();
			var authorisedModelsDelete = new List<Entity>();

            List<string> modelsToIndex = new List<string>() { 
                KnownDataDrivenEntities.ENTITY, 
                KnownDataDrivenEntities.PROSPECT,
                KnownDataDrivenEntities.CONFLICTCHECK.ToLower()
            };

            if (documentsToAdd == null || documentsToUpdate == null)
			{
				throw new ArgumentNullException("documentsToAdd or documentsToUpdate or documentsToDelete may not be null");
			}

            documentsToAdd = documentsToAdd.Where(d => modelsToIndex.Contains(d.QueueItem.Modeld.ToLower())).ToList();
            documentsToUpdate = documentsToUpdate.Where(d => modelsToIndex.Contains(d.QueueItem.Modeld.ToLower())).ToList();
            documentsToDelete = documentsToDelete.Where(d => modelsToIndex.Contains(d.QueueItem.Modeld.ToLower())).ToList();

			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();

			if (documentsToAdd.Count == 0 && documentsToUpdate.Count == 0 && documentsToDelete.Count == 0)
			{
				return new List<IndexingResult>(0);
			}

			List<IndexingResult> indexingResults = new List<IndexingResult>();
			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);
				foreach (var documentToAdd in documentsToAdd)
				{
					try
					{
						luceneIndexer.EntityIndexWriter().AddDocument(documentToAdd.Document);
						indexingResults.Add(new IndexingResult(documentToAdd.SearchId, true, documentToAdd.QueueItem));
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
						indexingResults.Add(new IndexingResult(documentToAdd.SearchId, false, documentToAdd.QueueItem));
					}
				}

				foreach (var documentToUpdate in documentsToUpdate)
				{
					try
					{

						luceneIndexer.EntityIndexWriter().DeleteDocuments(new Term(LuceneHelper.SEARCH_ID, documentToUpdate.SearchId));
						luceneIndexer.EntityIndexWriter().AddDocument(documentToUpdate.Document);
						indexingResults.Add(new IndexingResult(documentToUpdate.SearchId, true, documentToUpdate.QueueItem));
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
						indexingResults.Add(new IndexingResult(documentToUpdate.SearchId, false, documentToUpdate.QueueItem));
					}
				}

				foreach (var documentToDelete in documentsToDelete)
				{
					try
					{
						luceneIndexer.EntityIndexWriter().DeleteDocuments(new Term(LuceneHelper.SEARCH_ID, documentToDelete.SearchId));
						indexingResults.Add(new IndexingResult(documentToDelete.SearchId, true, documentToDelete.QueueItem));
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
						indexingResults.Add(new IndexingResult(documentToDelete.SearchId, false, documentToDelete.QueueItem));
					}
				}

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Info("Entities Bulk write to index completed in " + stopWatch.Elapsed);
				}

				return indexingResults;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Bulk write to ElasticSearch index error", ex);
				return indexingResults;
			}
			finally
			{
				if (luceneIndexer.EntityIndexWriter() != null)
				{
					try
					{
						luceneIndexer.EntityIndexWriter().Commit();
					}
					catch (Exception)
					{
					}
				}

				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}



		/// <summary>
		/// Replaces prebuilt documents by search id; ApplyDocumentIndexContent uses it. Each
		/// document's SEARCH_ID field selects the entries it replaces. A failed document is logged
		/// and the rest continue; there is one commit at the end and another in finally.
		/// </summary>
		private void BulkWriteToIndex(List<Lucene.Net.Documents.Document> documentsToUpdate)
		{
			if (documentsToUpdate == null)
			{
				throw new ArgumentNullException("documentsToUpdate may not be null");
			}

			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();


			List<IndexingResult> indexingResults = new List<IndexingResult>();
			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);
				
				foreach (var documentToUpdate in documentsToUpdate)
				{
					try
					{
						luceneIndexer.IndexWriter().DeleteDocuments(new Term(LuceneHelper.SEARCH_ID, documentToUpdate.Get(LuceneHelper.SEARCH_ID)));
						luceneIndexer.IndexWriter().AddDocument(documentToUpdate);
					}
					catch (Exception ex)
					{
						Util.CMSLogger.Logger.Error(ex);
					}
				}

				luceneIndexer.IndexWriter().Commit();

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Info("Bulk write to index completed in " + stopWatch.Elapsed);
				}
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Bulk write to index error", ex);
			}
			finally
			{
				if ((luceneIndexer.IndexWriter() != null))
				{
					try
					{
						luceneIndexer.IndexWriter().Commit();
					}
					catch (Exception)
					{
					}
				}

				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Adds one document under the writer lock and commits in finally, so a failed add still
		/// commits whatever was pending and then the exception goes to the caller.
		/// </summary>
		private void WriteToIndex(Lucene.Net.Documents.Document document)
		{
			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);

				luceneIndexer.IndexWriter().AddDocument(document);
			}
			finally
			{
				luceneIndexer.IndexWriter().Commit();
				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Deletes every entry matching the term and commits. False means the delete failed and was
		/// logged.
		/// </summary>
		private bool RemoveDocument(Term term)
		{
			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);

				long start = DateTime.Now.Ticks;

				luceneIndexer.IndexWriter().DeleteDocuments(term);

				if (Util.CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Debug(string.Format("Removed Lucene documents for term {0} in {1}", (term).ToString(), new TimeSpan(DateTime.Now.Ticks - start)));
				}

				return true;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to remove object from index", ex);
				return false;
			}
			finally
			{
				luceneIndexer.IndexWriter().Commit();

				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		#region Reindexing

		/// <summary>
		/// Returns all available reindex task statuses
		/// </summary>
		/// <returns></returns>
		public List<string> GetReindexTaskStatuses()
		{
			try
			{
				return _reindexUtility.GetTaskStatuses();
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				throw new Exceptions.CMSException("Failed to retrieve reindex task statuses", ex);
			}
		}

		/// <summary>
		/// Returns a the available reindex tasks
		/// </summary>
		/// <returns></returns>
		public List<ReindexTaskDescriptor> GetReindexTasks()
		{
			// Each call loads the AAysncReindexTask plug-ins afresh and lists them by name and
			// model id.
			try
			{
				List<ReindexTaskDescriptor> reindexTasksInfo = new List<ReindexTaskDescriptor>();
				// Load reindex tasks
				Business.Plugin.PluginManager pluginManager = new Business.Plugin.PluginManager();
				pluginManager.InterfacePlugin = false;
				pluginManager.PluginType = typeof(AAysncReindexTask);
				System.Collections.ArrayList reindexTaskArray = pluginManager.GetPlugins();
				foreach (AAysncReindexTask reindexTask in reindexTaskArray)
				{
					reindexTasksInfo.Add(new ReindexTaskDescriptor(reindexTask.Name, reindexTask.ModelId));
				}

				return reindexTasksInfo;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to retrieve reindex tasks", ex);
				throw new Exceptions.CMSException("Failed to retrieve reindex tasks", ex);
			}
		}

		/// <summary>
		/// Starts the named reindex task immediately
		/// </summary>
		public void IndexAll(string reindexTaskName, int sleepForQuiet, int sleepForBusy, TimeSpan busyIntervalStart, TimeSpan busyIntervalEnd)
		{
			try
			{
				// Delegates to ReindexUtility; a failure is wrapped in a CMSException that names
				// the task.
				_reindexUtility.StartReindexTask(reindexTaskName, sleepForQuiet, sleepForBusy, busyIntervalStart, busyIntervalEnd);
			}

			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				throw new Exceptions.CMSException("Failed to start reindex task " + reindexTaskName, ex);
			}
		}
		#endregion

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// Returns the maximum document count of the lucene index
		/// </summary>
		/// <returns></returns>
		public int LuceneMaxDocumentCount
		{
			get
			{
				int count = 0;

				try
				{
					_readWriteLock.AcquireReaderLock(360 * 1000);

					// MaxDoc counts every slot, including deleted entries not yet merged away, so
					// it can exceed the live document count. 0 is returned on error.
					count = luceneIndexer.IndexReader().MaxDoc;
				}
				catch (Exception ex)
				{
					Util.CMSLogger.Logger.Error(ex);
				}
				finally
				{
					if (_readWriteLock.IsReaderLockHeld)
					{
						_readWriteLock.ReleaseReaderLock();
					}
				}

				return count;
			}
		}

		/// <summary>
		/// The crawl members report nothing: zero actions, null results and a completion step that
		/// does nothing.
		/// </summary>
		public int CrawlActionCount
		{
			get
			{
				return 0;
			}
		}

		public List<IndexCrawlResult> Crawl(int from, int to)
		{
			return null;
		}

		public void ProcessIndexCrawlCompletion()
		{
		}

		/// <summary>
		/// Restricts the text to the chosen types: options DOCUMENT and CLIENT with text smith give
		/// (TYPE:DOCUMENT OR TYPE:CLIENT) AND (smith). Duplicate types (case ignored) appear once.
		/// With no options, or when the text already contains TYPE: in any case, the text is
		/// returned unchanged.
		/// </summary>
		private string FormatSearchText(ISearchDetails searchDetails)
		{
			if (searchDetails.SearchOptions.Count == 0 || searchDetails.SearchText.ToUpper().Contains("TYPE:"))
			{
				return searchDetails.SearchText;
			}

			System.Text.StringBuilder query = new System.Text.StringBuilder();
			int termCount = 0;

			query.Append("(");
			List<string> keys = new List<string>();
			foreach (SearchType searchType in searchDetails.SearchOptions)
			{
				if (keys.Contains(searchType.Type, StringComparer.CurrentCultureIgnoreCase))
				{
					continue;
				}

				if (keys.Count != 0)
				{
					query.Append(" OR ");
				}
				keys.Add(searchType.Type);
				query.AppendFormat("TYPE:{0}", searchType.Type);
			}

			query.AppendFormat(") AND ({0})", searchDetails.SearchText);
			return query.ToString();
		}

		/// <summary>
		/// Wildcard variant: text that contains any reserved character is returned unchanged.
		/// Otherwise the types are joined as in FormatSearchText and the text is wrapped in double
		/// asterisks, so smith with DOCUMENT gives (TYPE:DOCUMENT) AND (**smith**).
		/// </summary>
		private string FormatWildcardSearchText(ISearchDetails searchDetails)
		{
			foreach (string reservedCharacter in SearchConstants.RESERVED_CHARACTERS)
			{
				if (searchDetails.SearchText.Contains(reservedCharacter))
				{
					return searchDetails.SearchText;
				}
			}

			System.Text.StringBuilder query = new System.Text.StringBuilder();
			int termCount = 0;

			query.Append("(");
			List<string> keys = new List<string>();
			foreach (SearchType searchType in searchDetails.SearchOptions)
			{
				if (keys.Contains(searchType.Type, StringComparer.CurrentCultureIgnoreCase))
				{
					continue;
				}

				if (keys.Count != 0)
				{
					query.Append(" OR ");
				}
				keys.Add(searchType.Type);
				query.AppendFormat("TYPE:{0}", searchType.Type);
			}

			query.AppendFormat(") AND (**{0}**)", searchDetails.SearchText);

			return query.ToString();
		}

		/// <summary>
		/// Returns the stored Content of a document's index entry. It queries ModelID and ID over
		/// the DOCUMENT fields, walks the hits from StartPosition and returns the last hit's
		/// content. An unknown document gives an empty string; no hit, a null document or null
		/// content throws CMSException.
		/// </summary>
		public string GetSearchableContent(int docId)
		{
			ISearchDetails searchDetails = new SearchDetails();
			CMS.Business.Doc.IDocumentInfo doc = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
			if (doc == null)
			{
				return String.Empty;
			}
			searchDetails.SearchText = String.Format("ModelID:{0} AND ID:{1}", doc.ModelId, docId);
			searchDetails.SearchOptions = new List<SearchType> { new SearchType("DOCUMENT") };
			var documents = new List<Lucene.Net.Documents.Document>();
			global::Lucene.Net.Search.IndexSearcher searcher = null;
			TopDocs searchResults = null;
			try
			{
				_readWriteLock.AcquireReaderLock(360 * 1000);

				searcher = this.luceneIndexer.IndexSearcher();

				QueryParser queryParser = CreateQueryParser(searchDetails);

				Query query = queryParser.Parse(searchDetails.SearchText);
				searchResults = searcher.Search(query, null, int.MaxValue);

				var analyzer = new ASCIIFoldingAnalyzer(new StandardAnalyzer(LuceneVersion.LUCENE_30,
					 new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<string>(SearchConstants.STOP_WORDS), false)));

				int maxDocsPerPage = searchResults.TotalHits;
				int startPosition = searchDetails.StartPosition > 0 ? searchDetails.StartPosition - 1 : 0;
				int endPosition = startPosition;
				if (searchResults.TotalHits == 0)
				{
					throw new CMS.Business.Exceptions.CMSException("Not indexed");
				}
				string str = string.Empty;
				for (endPosition = startPosition; endPosition < searchResults.TotalHits; endPosition++)
				{
                    global::Lucene.Net.Search.ScoreDoc scoreDoc = searchResults.ScoreDocs[endPosition];
					Lucene.Net.Documents.Document document = searcher.Doc(scoreDoc.Doc);
					if (document == null)
					{
						throw new CMS.Business.Exceptions.CMSException("Null lucene document");
					}
					str = document.Get("Content");
					if (str == null)
					{
						throw new CMS.Business.Exceptions.CMSException("Content is null");
					}
				}
				return str;
			}
			catch (Lucene.Net.Search.BooleanQuery.TooManyClausesException ex)
			{
				throw new Exceptions.CMSLuceneTooManyClausesException(ex.Message);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (_readWriteLock.IsReaderLockHeld)
				{
					_readWriteLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Entry point for searching. It formats the text (the wildcard form when
		/// cms.search.wildcard is true), runs GetSearchResults and maps errors: bad syntax becomes
		/// SearchTextException, too many clauses is rethrown, and anything else is logged and
		/// returns an empty result. The formatted text replaces searchDetails.SearchText, so the
		/// caller's object is changed.
		/// </summary>
		public ISearchPagedResult Search(ISearchDetails searchDetails, bool entityIndex = false)
		{
			try
			{
				long start = DateTime.Now.Ticks;

				searchDetails.SearchText = ConfigurationSettings.GetConfigBoolean("cms.search.wildcard", false) ? FormatWildcardSearchText(searchDetails) : FormatSearchText(searchDetails);
				ISearchPagedResult searchPagedResult = GetSearchResults(searchDetails, entityIndex);
				if (searchPagedResult != null && Util.CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Debug(string.Format("SearchMgmtSession found {0} results for query '{1}' in {2}", searchPagedResult.TotalResults, searchDetails.SearchText, new TimeSpan(DateTime.Now.Ticks - start)));
				}

				return searchPagedResult;
			}
			catch (Lucene.Net.QueryParsers.Classic.ParseException ex)
			{
				Util.CMSLogger.Logger.Warn(ex.Message);
				throw new Exceptions.SearchTextException("Search text was not in the correct format");
			}
			catch (Exceptions.CMSLuceneTooManyClausesException)
			{
				throw;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				return SearchPagedResult.Empty;
			}
		}
		/// <summary>
		/// Replaces an entry by removing it by search id and then adding it again. If Remove fails,
		/// Add is skipped and false is returned.
		/// </summary>
		public bool Update(CMS.Business.Util.IInfo info)
		{
			try
			{
				string searchId = LuceneHelper.FormatSearchId(info.ModelId, info.ID.ToString());
				return Remove(searchId) && Add(info);
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Builds the full document for a queue row using the contributor for the given modelId
		/// (the row's model, which may differ from info.ModelId), then adds the common fields.
		/// Every failure is logged and returns null, which the queue loop treats as a retryable
		/// failure.
		/// </summary>
		public Lucene.Net.Documents.Document ConstructDocumentForAdd(CMS.Business.Util.IInfo info, string modelId)
		{
			try
			{
				long start = DateTime.Now.Ticks;
				if (info == null)
				{
					CMSLogger.Logger.Warn("Cannot add object to index as info is null");
					return null;
				}
				if (!_contributers.ContainsKey(modelId))
				{
					CMSLogger.Logger.Warn(string.Format("Cannot add object of id {0} and model {1} to index as no contributer found", info.ID, info.ModelId));
					return null;
				}

				IIndexContributer contrib = _contributers[modelId];
				if (contrib == null)
				{
					CMSLogger.Logger.Warn(string.Format("Cannot add object of id {0} and model {1} to index as contributer is null", info.ID, info.ModelId));
					return null;
				}

				Lucene.Net.Documents.Document document = contrib.ConstructLuceneDocument(info);
				if (document == null)
				{
					Util.CMSLogger.Logger.Error("Failed to construct lucene doc for ddInfo-" + (info == null ? "?" : info.ID.ToString()));
					return null;
				}

				document = LuceneHelper.AddCommonFields(document, contrib, info);
				return document;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Applies extracted content to a document and to each of its shortcuts, then rewrites
		/// their index entries. A missing DOCUMENT or DOCUMENT_SHORTCUT contributor makes the
		/// dictionary lookup throw, which is logged. A null document contributor or an unknown
		/// document id returns without writing anything.
		/// </summary>
		public void ApplyDocumentIndexContent(int documentId, string content)
		{
			try
			{
				IIndexContributer docInfoContrib = _contributers[KnownDataDrivenEntities.DOCUMENT];
				if (docInfoContrib == null)
				{
					return;
				}

				IIndexContributer docShortcutContrib = _contributers[KnownDataDrivenEntities.DOCUMENT_SHORTCUT];
				Doc.IDocumentInfo doc = Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId);
				if (doc == null)
				{
					return;
				}

				var documentsToUpdate = new List<Lucene.Net.Documents.Document>();


				Lucene.Net.Documents.Document docUpdate = docInfoContrib.ConstructLuceneDocument(doc, content);
				docUpdate = LuceneHelper.AddCommonFields(docUpdate, docInfoContrib, doc);
				documentsToUpdate.Add(docUpdate);
				List<Doc.IDocumentShortcutInfo> shortcutInfo = Doc.DocumentMgmtSessionSingleton.MasterSession.FindShortcuts(doc.ID);
				foreach (Doc.IDocumentShortcutInfo shortcut in shortcutInfo)
				{
					Lucene.Net.Documents.Document docShortcutUpdate = docShortcutContrib.ConstructLuceneDocument(shortcut, content);
					docShortcutUpdate = LuceneHelper.AddCommonFields(docShortcutUpdate, docShortcutContrib, shortcut);
					documentsToUpdate.Add(docShortcutUpdate);
				}
				BulkWriteToIndex(documentsToUpdate);
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
		}

		public void IncrementQueueItemAttempts(long id)
		{
			try
			{
				dataSession.IncrementAttempts(id);
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
		}

		public bool DeleteQueueItem(long searchQueueId)
		{
			return DeleteQueueItems(new List<long> { searchQueueId });
		}

		/// <summary>
		/// A null or empty list succeeds without a database call. On error the ids are logged as a
		/// colon-separated list, such as :5:9, and false is returned.
		/// </summary>
		public bool DeleteQueueItems(List<long> searchQueueIds)
		{
			if (searchQueueIds == null || searchQueueIds.Count == 0)
			{
				return true;
			}

			try
			{
				return dataSession.Delete(searchQueueIds);
			}
			catch (Exception ex)
			{
				System.Text.StringBuilder ids = new System.Text.StringBuilder();
				foreach (var searchId in searchQueueIds)
				{
					ids.AppendFormat(":{0}", searchId);
				}
				Util.CMSLogger.Logger.Error(string.Format("While deleting search queue item {0}", ids.ToString()), ex);
				return false;
			}
		}

		public Dictionary<string, int> GetQueueCountInfo()
		{
			return dataSession.GetQueueCountInfo();
		}

		public IList<CMS.Search.Data.Shared.ISearchQueueItem> GetQueueItems(int total, int priorityLevelToRetrieveTo, string modelId)
		{
			return dataSession.GetQueueItems(total, priorityLevelToRetrieveTo, modelId);
		}

		/// <summary>
		/// Indexes one info immediately through WriteToIndex, bypassing the queue, and looks the
		/// contributor up by info.ModelId. The search id is only used in the debug log.
		/// </summary>
		public bool Add(CMS.Business.Util.IInfo info)
		{
			try
			{
				long start = DateTime.Now.Ticks;
				if (info == null)
				{
					CMSLogger.Logger.Warn("Cannot add object to index as info is null");
					return false;
				}
				if (!_contributers.ContainsKey(info.ModelId))
				{
					CMSLogger.Logger.Warn(string.Format("Cannot add object of id {0} and model {1} to index as no contributer found", info.ID, info.ModelId));
					return false;
				}

				string modelId = info != null ? info.ModelId : (info as DataDriven.IDDInfoDescriptor).ModelId;
				if (info is DataDriven.IClientInfoDescriptor)
					modelId = "oe.client";
				else if (info is DataDriven.ICaseInfoDescriptor)
					modelId = "oe.case";
				IIndexContributer contrib = _contributers[info.ModelId];
				if (contrib == null)
				{
					CMSLogger.Logger.Warn(string.Format("Cannot add object of id {0} and model {1} to index as contributer is null", info.ID, info.ModelId));
					return false;
				}

				Lucene.Net.Documents.Document document = contrib.ConstructLuceneDocument(info);

				if (document == null)
				{
					Util.CMSLogger.Logger.Error("Failed to construct lucene doc for ddInfo-" + (info == null ? "?" : info.ID.ToString()));
					return false;
				}

				string searchId = LuceneHelper.FormatSearchId(info.ModelId, info.ID.ToString());
				document = LuceneHelper.AddCommonFields(document, contrib, info);
				WriteToIndex(document);

				if (Util.CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Debug(string.Format("Added {0} to Index in {1}", searchId, new TimeSpan(DateTime.Now.Ticks - start)));
				}

				return true;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to save search index for ddInfo-" + info.ID.ToString(), ex);
				return false;
			}
		}

		/// <summary>
		/// Holds the writer lock throughout, so no batch write can run between the count and the
		/// delete. It returns false only when an exception occurs, and the reader is always
		/// disposed.
		/// </summary>
		public bool Remove(string searchId)
		{
			IndexReader indexReader = null;

			try
			{
				_readWriteLock.AcquireWriterLock(360 * 1000);

				long start = DateTime.Now.Ticks;

				Term term = LuceneHelper.CreateTerm(LuceneHelper.SEARCH_ID, searchId);

				// The matches are counted on a reader opened on the main index directory and deleted
				// through the shared writer. True is returned even when nothing matched.
				indexReader = DirectoryReader.Open(new SimpleFSDirectory(new DirectoryInfo(_indexLocation)));
				int removeCount = indexReader.DocFreq(term);
				luceneIndexer.IndexWriter().DeleteDocuments(term);
				luceneIndexer.IndexWriter().Commit();

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					Util.CMSLogger.Logger.Debug(string.Format("Removed {0} for id {1} from Index in {2}", removeCount, searchId, new TimeSpan(DateTime.Now.Ticks - start)));
				}

				return true;
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error("Failed to remove object from index", ex);
				return false;
			}
			finally
			{
				if (indexReader != null)
				{
					try
					{
						indexReader.Dispose();
					}
					catch (Exception)
					{
					}
				}

				if (_readWriteLock.IsWriterLockHeld)
				{
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		public void Clean()
		{
		}

		/// <summary>
		/// Reapplies runtime settings: the memory queue flag, queue configuration, index wait time
		/// and fragment size. It then restarts the content process so that process gets a freshly
		/// written config. The index thread picks up the new wait time after its current sleep.
		/// </summary>
		public void ReloadConfiguration()
		{
			try
			{
				CMSIndexQueueUtility.Instance.MemoryQueueEnabled = ConfigurationSettings.GetConfigBoolean("cms.index.memoryqueue.enabled", true);
				CMSLogger.Logger.InfoFormat("SearchMgmtSession ReloadConfiguration memory queue enabeled: {0}", CMSIndexQueueUtility.Instance.MemoryQueueEnabled);
				if (_queueConfigState != null)
				{
					_queueConfigState.Reload();
				}

				ConfigurationSettings.AppSettings.ReloadKeyFromFile(SearchConstants.INDEX_WAIT_TIME_KEY);
				_indexWaitTime = ConfigurationSettings.GetConfigInt(SearchConstants.INDEX_WAIT_TIME_KEY, 120000);

				_highlightedFragmentSize = ConfigurationSettings.GetConfigInt(SearchConstants.FRAGMENT_SIZE_KEY, 100);

				//Start content indexing process
				StopContentIndexingProcess();
				StartContentIndexingProcess();

				Util.CMSLogger.Logger.Info("SearchMgmtSession configuration reloaded");
			}
			catch (Exception ex)
			{
				Util.CMSLogger.Logger.Error(ex);
			}
		}
	}
}
