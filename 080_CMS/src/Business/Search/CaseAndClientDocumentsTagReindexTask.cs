/*
 * Background re-index jobs that each run on their own thread, launched by Start. ReindexUtility
 * finds them as plug-ins, keys them by Name and groups them by ModelId. Two jobs read rows
 * straight from SQL: tagged non-library documents, and shortcuts. For each row they either queue
 * an UPDATE notification or update the search index directly, depending on
 * ReindexAddToQueueConfig.AddToQueue, and raise a progress message. The three library jobs instead
 * hand the whole run, with the throttling values ReindexUtility copies in, to the first
 * ILibraryDocumentIndexUtility plug-in found, and report that plug-in's own status text. Every job
 * logs failures instead of throwing and reaches InvokeTaskCompletedEvent only when no exception
 * escapes its run.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Tag;

namespace CMS.Business.Search
{
    /// <summary>
    /// Re-indexes the tags of documents outside the document library that have at least one tag
    /// row, one document at a time.
    /// </summary>
    public class CaseAndClientDocumentsTagReindexTask : AAysncReindexTask
    {
        /// <summary>
        /// ReindexUtility maps a task name to this type by this text, so StartReindexTask must be
        /// given exactly this string to run the task.
        /// </summary>
        public static readonly string NAME = "Case and Client Documents Tag Re-Index";

        public CaseAndClientDocumentsTagReindexTask()
        {
        }



        /// <summary>
        /// Runs OnRunTask on a new thread, then subscribes OnProgressUpdate so each ProgressUpdate
        /// message is stored in StateMessage, which ReindexUtility.GetTaskStatuses reports while
        /// IsRunning is true.
        /// </summary>
        public override void Start()
        {
            _thread = new Thread(new ThreadStart(OnRunTask));
            _thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        /// <summary>
        /// Shared with LibraryDocumentTagsReindexTask, so
        /// ReindexUtility.GetTaskNamesForModelId("oe.infotags") returns both task names.
        /// </summary>
        public override string ModelId
        {
            get { return "oe.infotags"; }
        }

        private void OnProgressUpdate(string stateMessage)
        {
            this.StateMessage = stateMessage;
        }


        /// <summary>
        /// Loads one descriptor per row of document joined to tag, skipping deleted documents and
        /// any whose info_id_fk equals an id in dddocumentlibrary. The inner join gives one row per
        /// matching tag row, so a document with three tag rows is returned three times and one with
        /// none is not returned. Any failure, including a NULL in a cast column, is logged and an
        /// empty list is returned, dropping rows already read.
        /// </summary>
        private List<IDocumentInfoDescriptor> GetDocumentDescriptors()
        {
            List<IDocumentInfoDescriptor> descriptors = new List<IDocumentInfoDescriptor>();

            try
            {
                string query = "SELECT [document].[id], [document].[name], [document].[fs_id], [document].[info_id_fk] FROM [document] " +
                    "INNER JOIN [tag] on [tag].[id_fk] = [document].[id] " +
                    "WHERE [document].[deleted] = 0 AND [info_id_fk] NOT IN " + 
                    "(SELECT DISTINCT([dddocumentlibrary].[id]) FROM [dddocumentlibrary])";

                using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                    {
                        sqlConnection.Open();
                        // Allows the query up to 600 seconds; CommandTimeout is read when
                        // ExecuteReader runs, so setting it after Open still applies.
                        sqlCommand.CommandTimeout = 600;
                        SqlDataReader reader = sqlCommand.ExecuteReader();

                            while (reader.Read())
                            {
                                // Descriptors carry model id "oe.doc"; the direct casts need
                                // non-NULL int columns and a non-NULL string name.
                                descriptors.Add(new DocumentInfoDescriptor("oe.doc", (int)reader["id"], (int)reader["fs_id"], (int)reader["info_id_fk"], (string)reader["name"]));
                            }
                    }
                }


                return descriptors;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return new List<IDocumentInfoDescriptor>(0);
            }
        }


        /// <summary>
        /// Runs on the thread created in Start: resolves the tag session, reads all descriptors,
        /// then fetches each document's tags and indexes an InfoTagsWrapper only when tags exist.
        /// An exception for one descriptor is logged and the loop moves on; an exception outside
        /// the loop skips InvokeTaskCompletedEvent.
        /// </summary>
        private void OnRunTask()
        {
            try
            {
                IsRunning = true;
                // Resolved once for the run; if the cast yields null, every GetTags call throws
                // inside the per-item catch, so each descriptor is logged as an error and nothing
                // is indexed.
                ITagMgmtSession tagSession = SessionResolver.Resolve(typeof(ITagMgmtSession), "TagMgmtSession") as ITagMgmtSession;
                List<IDocumentInfoDescriptor> entities = GetDocumentDescriptors();

                // Counts every entry, null ones too, so null entries advance the percentage but
                // emit no message of their own.
                int i = 0;
                foreach (IDocumentInfoDescriptor descriptor in entities)
                {
                    i++;
                    try
                    {
                        if (descriptor == null)
                            continue;

                        // Tags are looked up by descriptor.ID, the document id read from the
                        // query.
                        List<Business.Diary.ITag> tags = tagSession.GetTags(descriptor.ID);
                        InfoTagsWrapper infoTagWrapper = new InfoTagsWrapper();
                        infoTagWrapper.ID = descriptor.ID;
                        infoTagWrapper.Name = descriptor.Name;
                        infoTagWrapper.Tags = tags;
                        infoTagWrapper.InfoDescriptor = descriptor;
                        // Only documents with at least one tag are queued or updated; an empty tag
                        // list just advances progress.
                        if (tags.Count > 0)
                        {
                            // With the queue option on, an UPDATE notification is queued using the
                            // wrapper's ModelId; otherwise the search index is updated
                            // synchronously on this thread.
                            if (ReindexAddToQueueConfig.AddToQueue)
                            {
                                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(infoTagWrapper.ID, infoTagWrapper.ModelId, infoTagWrapper.Name, NotificationType.UPDATE.ToString(), null);
                            }
                            else
                            {
                                SearchMgmtSessionSingleton.Session.Update(infoTagWrapper);//update index only info 
                            }
                        }
                    
                        // Fraction of the list handled so far, formatted with the percent
                        // specifier, which multiplies by 100: item 3 of 8 gives 0.375, shown as
                        // "37.5%".
                        string percentage = string.Format("{0:0.0%}", (double)i / entities.Count);
                        InvokeEvent(string.Format("{0}: {1} Complete.", this.Name, percentage));
                        // The base class Sleep is called after every non-null item, including
                        // those without tags.
                        Sleep();
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }

                InvokeTaskCompletedEvent();
            }
            catch (ThreadAbortException ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    /// <summary>
    /// Delegates tag re-indexing of library documents to the ILibraryDocumentIndexUtility plug-in
    /// and does no indexing itself.
    /// </summary>
    public class LibraryDocumentTagsReindexTask : AAysncReindexTask
    {
        public static readonly string NAME = "Library Document Tags Re-Index";
        private ILibraryDocumentIndexUtility _libraryIndexUtil = null;

        /// <summary>
        /// Takes the first plug-in implementing ILibraryDocumentIndexUtility; with none,
        /// _libraryIndexUtil stays null, the run completes at once and StateMessage is empty.
        /// ReindexUtility's constructor instantiates each task plug-in, so this lookup runs then as
        /// well.
        /// </summary>
        public LibraryDocumentTagsReindexTask()
        {
            CMS.Business.Plugin.PluginManager pluginManager = new CMS.Business.Plugin.PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ILibraryDocumentIndexUtility);

            System.Collections.ArrayList pluginList = pluginManager.GetPlugins();

            if (pluginList.Count > 0)
            {
                _libraryIndexUtil = pluginList[0] as ILibraryDocumentIndexUtility;
            }

        }

        public override void Start()
        {
            _thread = new Thread(new ThreadStart(OnRunTask));
            _thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }


        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        public override string ModelId
        {
            get { return "oe.infotags"; }
        }

        /// <summary>
        /// Always read from the plug-in's IndexAllTagsMessage; the setter discards values, so
        /// OnProgressUpdate has no visible effect on what GetTaskStatuses reports.
        /// </summary>
        public override string StateMessage
        {
            get
            {
                return _libraryIndexUtil != null ? _libraryIndexUtil.IndexAllTagsMessage : string.Empty;
            }

            protected set
            {
            }
        }


        private void OnProgressUpdate(string stateMessage)
        {
            this.StateMessage = stateMessage;
        }


        /// <summary>
        /// Passes the throttling values set by ReindexUtility.StartReindexTask to the plug-in; the
        /// completion event is raised once that call returns without throwing.
        /// </summary>
        private void OnRunTask()
        {
            try
            {
                IsRunning = true;

                if (_libraryIndexUtil != null)
                {
                    _libraryIndexUtil.IndexAllLibraryDocumentsTags(SleepBusy, SleepQuiet, QuietStart, QuietEnd);
                }
                InvokeTaskCompletedEvent();
               
            }
            catch (ThreadAbortException ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    /// <summary>
    /// Same pattern as LibraryDocumentTagsReindexTask, but calls the plug-in's content method and
    /// is registered under model id "oe.doccontent".
    /// </summary>
    public class LibraryDocumentContentReindexTask : AAysncReindexTask
    {
        public static readonly string NAME = "Library Document Content Re-Index";
        private ILibraryDocumentIndexUtility _libraryIndexUtil = null;

        public LibraryDocumentContentReindexTask()
        {
            CMS.Business.Plugin.PluginManager pluginManager = new CMS.Business.Plugin.PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ILibraryDocumentIndexUtility);

            System.Collections.ArrayList pluginList = pluginManager.GetPlugins();

            if (pluginList.Count > 0)
            {
                _libraryIndexUtil = pluginList[0] as ILibraryDocumentIndexUtility;
            }
        }

        public override void Start()
        {
            _thread = new Thread(new ThreadStart(OnRunTask));
            _thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }


        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        public override string ModelId
        {
            get { return "oe.doccontent"; }
        }

        /// <summary>
        /// Reports the plug-in's IndexAllContentMessage; values set through the setter are
        /// discarded.
        /// </summary>
        public override string StateMessage
        {
            get
            {
                return _libraryIndexUtil != null ? _libraryIndexUtil.IndexAllContentMessage : string.Empty;
            }

            protected set
            {
            }
        }


        private void OnProgressUpdate(string stateMessage)
        {
            this.StateMessage = stateMessage;
        }


        private void OnRunTask()
        {
            try
            {
                IsRunning = true;
                if (_libraryIndexUtil != null)
                {
                    _libraryIndexUtil.IndexAllLibraryDocumentsContent(SleepBusy, SleepQuiet, QuietStart, QuietEnd);
                }
                InvokeTaskCompletedEvent();

            }
            catch (ThreadAbortException ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    /// <summary>
    /// Full library document re-index, registered under model id "oe.doc" and reporting the
    /// plug-in's IndexAllStatusMessage.
    /// </summary>
    public class LibraryDocumentsReindexTask : AAysncReindexTask
    {
        public static readonly string NAME = "Library Documents Re-Index";
        private ILibraryDocumentIndexUtility _libraryIndexUtil = null;

        public LibraryDocumentsReindexTask()
        {
            CMS.Business.Plugin.PluginManager pluginManager = new CMS.Business.Plugin.PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ILibraryDocumentIndexUtility);

            System.Collections.ArrayList pluginList = pluginManager.GetPlugins();

            if (pluginList.Count > 0)
            {
                _libraryIndexUtil = pluginList[0] as ILibraryDocumentIndexUtility;
            }

        }

        public override void Start()
        {
            _thread = new Thread(new ThreadStart(OnRunTask));
            _thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }


        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        public override string ModelId
        {
            get { return "oe.doc"; }
        }

        public override string StateMessage
        {
            get
            {
                return _libraryIndexUtil != null ? _libraryIndexUtil.IndexAllStatusMessage : string.Empty;
            }

            protected set
            {
            }
        }


        private void OnProgressUpdate(string stateMessage)
        {
            this.StateMessage = stateMessage;
        }


        private void OnRunTask()
        {
            try
            {
                IsRunning = true;
                if (_libraryIndexUtil != null)
                {
                    _libraryIndexUtil.IndexAllLibraryDocuments(SleepBusy, SleepQuiet, QuietStart, QuietEnd);
                }
                InvokeTaskCompletedEvent();

            }
            catch (ThreadAbortException ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    /// <summary>
    /// Re-indexes every non-deleted document shortcut row under the DOCUMENT_SHORTCUT model id.
    /// </summary>
    public class DocumentShortcutsDocumentsReindexTask : AAysncReindexTask
    {
        public static readonly string NAME = "Shortcuts Re-Index";

        public DocumentShortcutsDocumentsReindexTask()
        {
        }



        public override void Start()
        {
            _thread = new Thread(new ThreadStart(OnRunTask));
            _thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        public override string ModelId
        {
            get { return KnownDataDrivenEntities.DOCUMENT_SHORTCUT; }
        }

        private void OnProgressUpdate(string stateMessage)
        {
            this.StateMessage = stateMessage;
        }


        /// <summary>
        /// Reads all non-deleted document_shortcut rows; with no join, each row gives exactly one
        /// descriptor. As in the tag task, any failure is logged and yields an empty list,
        /// discarding rows already read.
        /// </summary>
        private List<IDocumentInfoDescriptor> GetDocumentDescriptors()
        {
            List<IDocumentInfoDescriptor> descriptors = new List<IDocumentInfoDescriptor>();

            try
            {
                string query = "SELECT [id], [name], [fs_id], [info_id_fk] FROM [document_shortcut] " +
                    "WHERE [document_shortcut].[deleted] = 0";

                using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                    {
                        sqlConnection.Open();
                        sqlCommand.CommandTimeout = 600;
                        SqlDataReader reader = sqlCommand.ExecuteReader();

                        while (reader.Read())
                        {
                            descriptors.Add(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT_SHORTCUT, (int)reader["id"], (int)reader["fs_id"], (int)reader["info_id_fk"], (string)reader["name"]));
                        }
                    }
                }

                return descriptors;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return new List<IDocumentInfoDescriptor>(0);
            }
        }


        /// <summary>
        /// Unlike the tag task, every non-null shortcut is indexed. In direct mode the document is
        /// fetched from the master session by descriptor.ID and that document, not the descriptor,
        /// is passed to the search session's Update.
        /// </summary>
        private void OnRunTask()
        {
            try
            {
                IsRunning = true;
                List<IDocumentInfoDescriptor> entities = GetDocumentDescriptors();

                int i = 0;
                foreach (IDocumentInfoDescriptor descriptor in entities)
                {
                    try
                    {
                        i++;
                        if (descriptor == null)
                            continue;

                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(descriptor.ID, descriptor.ModelId, descriptor.Name, NotificationType.UPDATE.ToString(), null);
                        }
                        else
                        {
                            IDocumentInfo document = Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(descriptor.ID);
                            SearchMgmtSessionSingleton.Session.Update(document);
                        }
                       
                        string percentage = string.Format("{0:0.0%}", (double)i / entities.Count);
                        InvokeEvent(string.Format("{0}: {1} Complete", this.Name, percentage));
                        Sleep();
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }

                InvokeTaskCompletedEvent();
            }
            catch (ThreadAbortException ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
