/*
 * Runs background re-index jobs, one class per kind of record: open cases, closed cases, active
 * clients, inactive clients, contacts, documents and document content. Each task's Start spawns a
 * thread that loads a list of descriptors. For most kinds, each descriptor is either queued as an
 * UPDATE through CMSIndexQueueUtility or, when the global ReindexAddToQueueConfig.AddToQueue is
 * off, loaded and passed to SearchMgmtSessionSingleton.Session.Update. After each handled item the
 * task publishes a percentage through ProgressUpdate into StateMessage, then sleeps for a delay
 * chosen by time of day. A failure on one item is logged and the loop moves on; a normal finish
 * clears IsRunning and raises TaskCompleted with the task's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.Search
{
    /// <summary>
    /// A single process-wide switch that every task reads on every item. Changing it while a task
    /// runs changes the path taken for the items that remain.
    /// </summary>
    public static class ReindexAddToQueueConfig
    {
        public static bool AddToQueue = true;
    }

    /// <summary>
    /// Base for all the tasks. It holds the running flag, the Id, the two sleep delays and the
    /// quiet-hours window, and provides the sleep and event helpers that subclasses call from their
    /// worker threads.
    /// </summary>
    public abstract class AAysncReindexTask
    {
        public abstract string ModelId { get; }
        public abstract string Name { get; }
        /// <summary>
        /// Set true by the worker when it begins and false only by InvokeTaskCompletedEvent. Start
        /// does not set it, so it can still read false just after Start returns.
        /// </summary>
        public bool IsRunning { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Both delays are milliseconds handed to Thread.Sleep.
        /// </summary>
        public int SleepQuiet { get; set; }
        public int SleepBusy { get; set; }

        /// <summary>
        /// Sleep reads only the Hours component of these two values.
        /// </summary>
        public TimeSpan QuietStart { get; set; }
        public TimeSpan QuietEnd { get; set; }

        /// <summary>
        /// Written by each subclass's OnProgressUpdate whenever ProgressUpdate fires.
        /// </summary>
        public virtual string StateMessage { get; protected set; }


        /// <summary>
        /// Assigned by each subclass's Start; Abort acts on whatever thread it last holds.
        /// </summary>
        protected Thread _thread = null;
        protected event ReindexTaskEventArgs ProgressUpdate;

        /// <summary>
        /// The attribute applies to the compiler-generated delegate field, so subscribers are left
        /// out of binary serialization.
        /// </summary>
        [field: NonSerialized()]
        public event IndexTaskCompletedEventArgs TaskCompleted;

        /// <summary>
        /// SleepBusy keeps the int default of 0, so until it is set, the busy delay only yields the
        /// thread.
        /// </summary>
        public AAysncReindexTask()
        {
            SleepQuiet = 0;
        }

        public abstract void Start();
        /// <summary>
        /// Before Start, _thread is null, and the resulting exception is caught and logged like any
        /// other. An abort ends the worker through its catch blocks, so TaskCompleted is not raised
        /// and IsRunning stays true.
        /// </summary>
        public void Abort()
        {
            try
            {
                _thread.Abort();
                
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only whole hours are compared. With QuietStart 01:00 and QuietEnd 05:00, 05:45 has Hours
        /// 5, which is at most 5, so it sleeps SleepQuiet; 06:00 has Hours 6 and sleeps SleepBusy.
        /// </summary>
        protected void Sleep()
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            bool sleepQuiet = false;

            if (now.Hours >= QuietStart.Hours && now.Hours <= QuietEnd.Hours)
            {
                sleepQuiet = true;
            }

            if (sleepQuiet)
            {
                Thread.Sleep(SleepQuiet);
            }
            else
            {
                Thread.Sleep(SleepBusy);
            }
            
        }

        /// <summary>
        /// Handlers run synchronously on the worker thread, before the task moves on to its next
        /// item.
        /// </summary>
        protected void InvokeEvent(string state)
        {
            if (ProgressUpdate != null) { ProgressUpdate(state); }
        }

        /// <summary>
        /// IsRunning is cleared before TaskCompleted is raised, so a handler already sees the task
        /// as finished.
        /// </summary>
        protected void InvokeTaskCompletedEvent()
        {
            IsRunning = false;
            if (TaskCompleted != null) { TaskCompleted(this.Id); }
        }

        
    }

    /// <summary>
    /// Re-indexes every case whose descriptor is not marked closed, under model id "oe.case".
    /// </summary>
    public class OpenCaseReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Open Case Re-Index";

        public OpenCaseReindexTask()
            : base() { }
        /// <summary>
        /// Each call creates a new worker thread and replaces _thread, and it also adds one more
        /// OnProgressUpdate handler.
        /// </summary>
        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();
            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get { return NAME; }
        }

        public override string ModelId
        {
            get { return "oe.case"; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;

                // index active cases
                List<ICaseInfoDescriptor> cids = CMS.Business.Case.DDCaseMgmtSession.Session.GetAllCaseDescriptors();
                // count rises for every descriptor, including null and closed ones, so progress
                // tracks position in the whole list. For example, the 3rd of 8 shows 37.5% even if
                // the first two were skipped.
                int count = 0;

                foreach (ICaseInfoDescriptor cind in cids)
                {
                    count++;

                    if (cind == null) { continue; }
                    if (cind.Closed) { continue; }

                    try
                    {
                        // Queue mode sends only the id, model and name with an UPDATE type. Direct
                        // mode loads the full case and indexes it on this thread; a case that is
                        // not an IDataDrivenCaseInfo reaches Update as null through the as cast.
                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                    cind.ID,
                                    "oe.case",
                                    cind.Name,
                                    CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                    null);

                        }
                        else
                        {
                            CMS.Business.DataDriven.Case.IDataDrivenCaseInfo cinfo =
                                CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(cind.ID)
                                as CMS.Business.DataDriven.Case.IDataDrivenCaseInfo;

                            SearchMgmtSessionSingleton.Session.Update(cinfo);
                        }

                        // Produces for example "Open Case Re-Index: 37.5% Complete Running".
                        string progress = String.Format("{0:0.0%}", ((double)count / cids.Count));
                        InvokeEvent(String.Format("{0}: {1} Complete Running", Name, progress));
                        // The delay follows only a handled item; skipped items and items that
                        // throw do not sleep.
                        Sleep();
                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error("ReindexUtility: Failed to index case with id " + cind.ID.ToString(), exInner);
                    }
                }

                // Reached only when the loop finishes. An exception caught below skips it, which
                // leaves IsRunning true.
                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
    /// The counterpart of OpenCaseReindexTask. It reads the same full case list and keeps only the
    /// descriptors marked closed.
    /// </summary>
    public class ClosedCaseReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Closed Case Re-Index";

        public ClosedCaseReindexTask()
            : base() { }

        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get { return NAME; }
        }
        public override string ModelId
        {
            get { return "oe.case"; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;

                List<ICaseInfoDescriptor> cids = CMS.Business.Case.DDCaseMgmtSession.Session.GetAllCaseDescriptors();
                int count = 0;

                foreach (ICaseInfoDescriptor cind in cids)
                {
                    count++;

                    if (cind == null) { continue; }
                    // Open cases are skipped but already counted, so the percentage still runs
                    // over all cases.
                    if (cind.Closed == false) { continue; }

                    try
                    {

                        // Takes the same queue-or-direct choice as the open-case task, with the
                        // same "oe.case" model id.
                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                    cind.ID,
                                    "oe.case",
                                    cind.Name,
                                    CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                    null);

                        }
                        else
                        {
                            CMS.Business.DataDriven.Case.IDataDrivenCaseInfo cinfo =
                                CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(cind.ID)
                                as CMS.Business.DataDriven.Case.IDataDrivenCaseInfo;

                            SearchMgmtSessionSingleton.Session.Update(cinfo);
                        }
                        string progress = String.Format("{0:0.0%}", ((double)count / cids.Count));
                        InvokeEvent(String.Format("{0}: {1} Complete Running", Name, progress));
                        Sleep();

                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error("ReindexUtility: Failed to index case with id " + cind.ID.ToString(), exInner);
                    }
                }

                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
    /// Re-indexes the clients the session returns as active, under "oe.client". Only null
    /// descriptors are filtered out.
    /// </summary>
    public class OpenClientReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Open Client Re-Index";

        public OpenClientReindexTask()
            : base() { }

        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get { return NAME; }
        }
        public override string ModelId
        {
            get { return "oe.client"; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;

                // The denominator below is the size of this list, so the last active client shows
                // "100.0%".
                List<IClientInfoDescriptor> desc = ClientMgmtSession.Session.GetActiveClientDescriptors();
                int count = 0;

                foreach (IClientInfoDescriptor cind in desc)
                {
                    count++;

                    if (cind == null) { continue; }

                    try
                    {
                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                    cind.ID,
                                    "oe.client",
                                    cind.Name,
                                    CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                    null);

                        }
                        else
                        {
                             // get the client, then index
                            Client.IClientInfo cinfo = ClientMgmtSession.Session.GetClientByID(cind.ID);

                            SearchMgmtSessionSingleton.Session.Update(cinfo);
                        }

                        string progress = String.Format("{0:0.0%}", ((double)count / desc.Count));
                        InvokeEvent(String.Format("{0}: {1} Complete Running", Name, progress));
                        Sleep();

                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error("ReindexUtility: Failed to index client with id " + cind.ID.ToString(), exInner);
                    }
                }

                // StateMessage is cleared to an empty string before completion; the case and
                // document tasks leave their last percentage in place.
                InvokeEvent(String.Empty);
                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
    /// Same flow as OpenClientReindexTask, but over the list of inactive clients.
    /// </summary>
    public class ClosedClientReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Closed Client Re-Index";

        public ClosedClientReindexTask()
            : base() { }

        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get { return NAME; }
        }
        public override string ModelId
        {
            get { return "oe.client"; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;


                List<IClientInfoDescriptor> desc = ClientMgmtSession.Session.GetAllInactiveClientDescriptors();
                int count = 0;

                foreach (IClientInfoDescriptor cind in desc)
                {
                    count++;

                    if (cind == null) { continue; }

                    try
                    {
                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            // Unlike the other tasks, this one passes the descriptor itself as the
                            // last argument of the queue call.
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                    cind.ID,
                                    "oe.client",
                                    cind.Name,
                                    CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                    cind);
                        }
                        else
                        {
                            Client.IClientInfo cinfo = ClientMgmtSession.Session.GetClientByID(cind.ID);

                            SearchMgmtSessionSingleton.Session.Update(cinfo);
                        }
                        string progress = String.Format("{0:0.0%}", ((double)count / desc.Count));
                        InvokeEvent(String.Format("{0}: {1} Complete Running", Name, progress));
                        Sleep();


                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error("ReindexUtility: Failed to index client with id " + cind.ID.ToString(), exInner);
                    }
                }

                // Clears StateMessage, as the active-client task does.
                InvokeEvent(String.Empty);
                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
    /// Re-indexes every contact entity that EntityUtil returns, under the CONTACT model id.
    /// </summary>
    public class ContactReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Contact Re-Index";

        public ContactReindexTask()
            : base() { }

        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get { return NAME; }
        }
        public override string ModelId
        {
            get { return CMS.Business.DataDriven.KnownDataDrivenEntities.CONTACT; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;

                List<IDataDrivenEntityInfoDescriptor> desc = EntityUtil.Instance.Session.FindAll(KnownDataDrivenEntities.CONTACT);
                int count = 0;

                foreach (IDataDrivenEntityInfoDescriptor cind in desc)
                {
                    count++;

                    if (cind == null) { continue; }

                    try
                    {
                        // There is no direct-indexing branch. With AddToQueue false, each contact
                        // is still counted, reported and followed by a sleep, but nothing is sent
                        // to the index.
                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                   cind.ID,
                                   KnownDataDrivenEntities.CONTACT,
                                   cind.Name,
                                   CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                   null);
                        }

                        string progress = String.Format("{0:0.0%}", ((double)count / desc.Count));
                        InvokeEvent(String.Format("{0}: {1} Complete Running", Name, progress));
                        Sleep();


                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error("ReindexUtility: Failed to index contact with id " + cind.ID.ToString(), exInner);
                    }
                }

                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
    /// Re-indexes document records. Its list comes from its own SQL query instead of a session
    /// call.
    /// </summary>
    public class CaseAndClientDocumentsReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Case and Client Documents Re-Index";

        public CaseAndClientDocumentsReindexTask()
            : base() { }

        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string Name
        {
            get { return NAME; }
        }

        public override string ModelId
        {
            get { return "oe.doc"; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        /// <summary>
        /// Selects non-deleted rows of [document] whose info_id_fk matches no [dddocumentlibrary]
        /// id. A NULL in any selected column fails its cast. Any error, including a timeout, is
        /// logged and yields an empty list, so the task then completes at once with nothing
        /// indexed.
        /// </summary>
        private List<IDocumentInfoDescriptor> GetDocumentDescriptors()
        {
            List<IDocumentInfoDescriptor> res = new List<IDocumentInfoDescriptor>();
            try
            {
                string sql = @"SELECT [id], [fs_id], [info_id_fk], [name] FROM [document] WHERE [document].[deleted] = 0 "
                + "AND [info_id_fk] NOT IN (SELECT DISTINCT([dddocumentlibrary].[id]) FROM [dddocumentlibrary])";


                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        conn.Open();

                        // necessary to set this property if running a query
                        // that takes more than 30 seconds to execute
                        cmd.CommandTimeout = 600;

                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // Each descriptor is built with model id "oe.doc", which the queue
                            // call below passes on through did.ModelId.
                            res.Add(new CMS.Business.Doc.Impl.DocumentInfoDescriptor("oe.doc",
                                (int)reader["id"],
                                (int)reader["fs_id"],
                                (int)reader["info_id_fk"],
                                (string)reader["name"]));
                        }
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return new List<IDocumentInfoDescriptor>(0);
            }
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;

                List<IDocumentInfoDescriptor> docDesc = GetDocumentDescriptors();
                int count = 0;

                foreach (IDocumentInfoDescriptor did in docDesc)
                {
                    try
                    {
                        count++;

                        // count has already risen, so null entries still advance the percentage.
                        if (did == null) { continue; }

                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                    did.ID,
                                    did.ModelId,
                                    did.Name,
                                    CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                    null);
                        }
                        else
                        {
                            CMS.Business.Doc.IDocumentInfo doc = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(did.ID);
                            SearchMgmtSessionSingleton.Session.Update(doc);
                        }

                        string progress = String.Format("{0:0.0%}", ((double)count / docDesc.Count));
                        // This message ends in "Complete" without the "Running" suffix that the
                        // case, client and contact tasks add.
                        InvokeEvent(String.Format("{0}: {1} Complete", Name, progress));
                        Sleep();
                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error(exInner);
                    }
                }
                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
    /// Uses the same document list as CaseAndClientDocumentsReindexTask. It queues each document
    /// under model id "oe.doccontent" and, in direct mode, indexes a DocumentInfoContentWrapper
    /// around the document.
    /// </summary>
    public class CaseAndClientDocumentContentReindexTask : AAysncReindexTask
    {
        public static readonly String NAME = "Case and Client Document Content Re-Index";

        public CaseAndClientDocumentContentReindexTask()
            : base() { }

        public override void Start()
        {
            this._thread = new System.Threading.Thread(new ThreadStart(this.OnRunTask));
            this._thread.Start();

            this.ProgressUpdate += new ReindexTaskEventArgs(OnProgressUpdate);
        }

        public override string ModelId
        {
            get
            {
                return "oe.doccontent";
            }
        }

        public override string Name
        {
            get { return NAME; }
        }

        void OnProgressUpdate(string stateMessage)
        {
            StateMessage = stateMessage;
        }

        /// <summary>
        /// This query differs from the one in CaseAndClientDocumentsReindexTask only by qualifying
        /// columns with the table name. The rows returned and the failure handling are the same.
        /// </summary>
        private List<IDocumentInfoDescriptor> GetDocumentDescriptors()
        {
            List<IDocumentInfoDescriptor> res = new List<IDocumentInfoDescriptor>();
            try
            {
                string sql = @"SELECT [document].[id], [document].[name], [document].[fs_id], [document].[info_id_fk] "
                    + "FROM [document] "
                    + "WHERE [document].[deleted] = 0 AND "
                    + "[document].[info_id_fk] NOT IN (SELECT DISTINCT([dddocumentlibrary].[id]) FROM [dddocumentlibrary])";

                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        conn.Open();

                        // necessary to set this property if running a query
                        // that takes more than 30 seconds to execute
                        cmd.CommandTimeout = 600;

                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            res.Add(new CMS.Business.Doc.Impl.DocumentInfoDescriptor("oe.doc",
                                (int)reader["id"],
                                (int)reader["fs_id"],
                                (int)reader["info_id_fk"],
                                (string)reader["name"]));
                        }
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return new List<IDocumentInfoDescriptor>(0);
            }
        }

        void OnRunTask()
        {
            try
            {
                IsRunning = true;

                List<IDocumentInfoDescriptor> docDesc = GetDocumentDescriptors();
                int count = 0;

                foreach (IDocumentInfoDescriptor did in docDesc)
                {
                    count++;
                    try
                    {
                        if (did == null) { continue; }

                        // The descriptors carry "oe.doc", so the content model id is written here
                        // explicitly instead of being taken from did.ModelId.
                        if (ReindexAddToQueueConfig.AddToQueue)
                        {
                            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
                                    did.ID,
                                    "oe.doccontent",
                                    did.Name,
                                    CMS.Business.Notification.NotificationType.UPDATE.ToString(),
                                    null);
                        }
                        else
                        {
                            CMS.Business.Doc.IDocumentInfo doc = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(did.ID);
                            // The wrapper, not the bare document, is what goes to Update.
                            CMS.Business.DataDriven.DocumentInfoContentWrapper docwrap = new CMS.Business.DataDriven.DocumentInfoContentWrapper(doc);

                            SearchMgmtSessionSingleton.Session.Update(docwrap);
                        }
                        string progress = String.Format("{0:0.0%}", ((double)count / docDesc.Count));
                        InvokeEvent(String.Format("{0}: {1} Complete", Name, progress));
                        Sleep();
                    }
                    catch (Exception exInner)
                    {
                        CMSLogger.Logger.Error(exInner);
                    }
                }
                // As in the other tasks, only a loop that runs to its end raises TaskCompleted and
                // clears IsRunning.
                InvokeTaskCompletedEvent();
            }
            catch (System.Threading.ThreadAbortException ex)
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
