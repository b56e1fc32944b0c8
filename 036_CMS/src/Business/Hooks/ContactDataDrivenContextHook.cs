/*
 * Keeps the "Contact" context rows and the category columns of contact records in step with each
 * contact's business types whenever a contact is created, updated or deleted. The hook class
 * captures the stored business types just before an update and hands them, with the new record, to
 * a singleton queue manager. The manager rebuilds the contexts and then reconciles the old and new
 * types against each case ancestor's decorators, deleting, rewriting or adding rows. Create always
 * runs on the caller's thread. Update and Delete run inline, or, when the async setting is on, go
 * into a keyed queue that a low-priority background thread drains.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Contact;
using CMS.Data;
using CMS.Business;
using CMS.Data.Contact;
using CMS.Business.Util;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Concurrent;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using CMS.Config;
using CMS.Business.Security;
using CMS.Data.Hooks;
using System;
using System.Text;

namespace CMS.Business.Hooks
{
    /// <summary>
    /// Only forwards the post-create, post-update and post-delete events to the queue manager. The
    /// one piece of state it adds is the snapshot of business types taken in PreUpdateHook and read
    /// back in PostUpdateHook.
    /// </summary>
    public class ContactDataDrivenContextHook : DataDrivenContextHook
    {
        /// <summary>
        /// Holds business types keyed by record ID between PreUpdateHook and PostUpdateHook. It is
        /// static, so the pairing works even when the two calls come from different hook instances,
        /// and it is concurrent because hooks may run on several threads.
        /// </summary>
        static ConcurrentDictionary<int, List<string>> PreUpdateDecorators = new ConcurrentDictionary<int, List<string>>();

        public ContactDataDrivenContextHook() : base() { }

        /// <summary>
        /// Always runs the create work at once, even when the manager's queue is active. Its result
        /// is whatever the manager returns, which is always true.
        /// </summary>
        public override bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return ContactDataDrivenContextHookQueueManager.Instance.Create(ddInfo, userInfo);
        }

        /// <summary>
        /// Runs before the change is stored, so the record read here still has the old business
        /// types. Those types are what PostUpdateHook later compares against the new ones.
        /// </summary>
        public override bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            IDataDrivenInfo before = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(ddInfo.Model, ddInfo.ID, null, true);
            PreUpdateDecorators[ddInfo.ID] = BusinessTypes(before);
            return base.PreUpdateHook(ddInfo, userInfo);
        }

        /// <summary>
        /// The pre-update snapshot is removed rather than read, so an entry never lingers after its
        /// update. If no snapshot exists, oldBusinessTypes stays null and _Update skips the
        /// decorator reconciliation.
        /// </summary>
        public override bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            List<string> oldBusinessTypes = null;
            PreUpdateDecorators.TryRemove(ddInfo.ID, out oldBusinessTypes);
            return ContactDataDrivenContextHookQueueManager.Instance.Update(ddInfo, userInfo, oldBusinessTypes);
        }

        /// <summary>
        /// The record is handed to the manager as it arrives. Depending on the async setting, the
        /// delete runs now or is queued.
        /// </summary>
        public override bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return ContactDataDrivenContextHookQueueManager.Instance.Delete(ddInfo, userInfo);
        }

        /// <summary>
        /// Reads the attribute with the BUSINESSTYPE role and normalises it into a list of names
        /// using the overload below.
        /// </summary>
        public static List<string> BusinessTypes(IDataDrivenInfo contactInfo)
        {
            return BusinessTypes(EntityUtil.GetAttribute(KnownContactAttributeRoles.BUSINESSTYPE, contactInfo));
        }

        /// <summary>
        /// Gives an empty list, never null, for a missing attribute or value. A plain string
        /// becomes a one-item list. A one-to-many collection becomes its items' NAME values. A
        /// value of any other type also gives an empty list.
        /// </summary>
        public static List<string> BusinessTypes(IDataDrivenAttribute attribute)
        {
            List<string> list = new List<string>();

            if (attribute == null || attribute.Value == null)
            {
                return list;
            }

            // The string is added as it stands, so an empty or blank string gives a one-item list
            // holding that string.
            if (attribute.Value is string)
            {
                list.Add(attribute.Value as string);
            }
            else if (attribute.Value is OneToManyCollection)
            {
                if ((attribute.Value as OneToManyCollection).Count != 0)
                {
                    foreach (IDataDrivenInfo info in attribute.Value as OneToManyCollection)
                    {
                        string name = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, info).Value as string;
                        // Blank names are skipped, and so are names already present in any case.
                        // For example, items named "Retail", "retail" and " " give the list
                        // ["Retail"].
                        if (!string.IsNullOrWhiteSpace(name) && !list.Contains(name, StringComparer.CurrentCultureIgnoreCase))
                        {
                            list.Add(name);
                        }
                    }
                }
            }

            return list;
        }
    }

    /// <summary>
    /// Process-wide singleton, so a single queue and at most one worker thread exist. Whether the
    /// worker exists is fixed once, when the instance is built.
    /// </summary>
    public class ContactDataDrivenContextHookQueueManager
    {
        static ContactDataDrivenContextHookQueueManager instance = new ContactDataDrivenContextHookQueueManager();
        public static ContactDataDrivenContextHookQueueManager Instance { get { return instance; } }

        public enum QueueDataAction { Create, Update, Delete }
        /// <summary>
        /// One pending unit of work. oldBusinessTypes is filled only for Update, and it is what
        /// lets the worker reconcile decorators after the record has changed.
        /// </summary>
        public class QueueData
        {
            public QueueDataAction action = QueueDataAction.Create;
            public IDataDrivenInfo info = null;
            public IUserInfo userInfo = null;
            public List<string> oldBusinessTypes = null;

            public QueueData() { }
            public QueueData(QueueDataAction action, IDataDrivenInfo info, IUserInfo userInfo) { this.action = action; this.info = info; this.userInfo = userInfo; }
            public QueueData(QueueDataAction action, IDataDrivenInfo info, IUserInfo userInfo, List<string> oldBusinessTypes) : this(action, info, userInfo) { this.oldBusinessTypes = oldBusinessTypes; }
        }

        /// <summary>
        /// Stays null when the async setting is off. In that case every Update and Delete runs on
        /// the caller's thread.
        /// </summary>
        Thread queueThread = null;
        /// <summary>
        /// Set to true only once the worker thread is started. Update and Delete check it to choose
        /// between running inline and enqueueing, and ProcessQueue loops while it holds.
        /// </summary>
        bool processQueue = false;
        /// <summary>
        /// Pending work keyed by action and record ID. A newer item with the same key replaces the
        /// older one, so at most one Update and one Delete wait per record.
        /// </summary>
        ConcurrentDictionary<string, QueueData> queueData = new ConcurrentDictionary<string, QueueData>(StringComparer.OrdinalIgnoreCase);

        ContactDataDrivenContextHookQueueManager()
        {
            // When the configuration turns async off, the constructor returns before any thread is
            // created, and processQueue stays false.
            if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT)) { return; }

            // The thread is a background thread at the lowest priority, so it never keeps the
            // process alive and yields to request threads.
            queueThread = new Thread(ProcessQueue);
            queueThread.IsBackground = true;
            queueThread.Priority = ThreadPriority.Lowest;

            processQueue = true;
            queueThread.Start();
        }

        void Enqueue(QueueData data)
        {
            // The key is "action:ID", compared ignoring case. A second pending Update for the same
            // contact replaces the first, so only the latest data and old types are processed. A
            // Delete drops any pending Update for the same contact.
            if (data.action == QueueDataAction.Delete)
            {
                // Any pending Update for this ID is discarded. A pending Create or Delete with the
                // same ID is left in place.
                QueueData pendingUpdate;
                queueData.TryRemove(string.Format("{0}:{1}", QueueDataAction.Update, data.info.ID), out pendingUpdate);
            }
            queueData[string.Format("{0}:{1}", data.action, data.info.ID)] = data;
        }

        /// <summary>
        /// Always reports success. Failures inside _Create are logged and never reach the caller.
        /// </summary>
        public bool Create(IDataDrivenInfo info, IUserInfo userInfo)
        {
            _Create(info, userInfo);
            return true;
        }

        void _Create(IDataDrivenInfo info, IUserInfo userInfo)
        {
            try
            {
                // The category columns are written before the contexts are saved. Any error from
                // either step is logged and then swallowed.
                AddBackwardContactCategory(info);
                DataDrivenContextHook.SaveContactEntityContext(info, userInfo);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Always returns true. When queued, the work runs later on the worker thread, so the
        /// caller never sees its outcome.
        /// </summary>
        public bool Update(IDataDrivenInfo info, IUserInfo userInfo, List<string> oldBusinessTypes)
        {
            if (!processQueue)
            {
                _Update(info, userInfo, oldBusinessTypes);
            }
            else
            {
                Enqueue(new QueueData(QueueDataAction.Update, info, userInfo, oldBusinessTypes));
            }
            return true;
        }

        /// <summary>
        /// Rebuilds all contexts for the contact and then reconciles the decorators that the old
        /// business types left behind. If the contact has no ENTITY attribute holding a record, the
        /// method logs a warning and does nothing else.
        /// </summary>
        void _Update(IDataDrivenInfo info, IUserInfo userInfo, List<string> oldBusinessTypes)
        {
            IDataDrivenAttribute entityAttribute = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, info);

            if (entityAttribute == null || !(entityAttribute.Value is IDataDrivenInfo))
            {
                CMSLogger.Logger.Warn(string.Format("Request to update {0}:{1} without a proper Entity object", info.Model, info.ID));
                return;
            }

            try
            {
                // Delete the existing contexts
                try
                {
                    // The old contexts are deleted and the category columns refreshed in their own
                    // try block. If either fails, the error is logged and the contexts are still
                    // saved again below.
                    EntityContextPersistence.Instance.Delete(info);
                    AddBackwardContactCategory(info);
                }
                catch (Exception exception)
                {
                    CMSLogger.Logger.Error(exception);
                }

                // run the likes of the Data Driven Hook to create context
                DataDrivenContextHook.SaveContactEntityContext(info, userInfo);

                // Find the contexts that still carry the old business types
                if (oldBusinessTypes != null && oldBusinessTypes.Count != 0)
                {

                    // The coming in businessTypes
                    List<string> businessTypes = ContactDataDrivenContextHook.BusinessTypes(info);

                    // The going out businesstypes
                    List<string> toRemove = new List<string>();

                    // The removed business types that were present
                    foreach (string businessType in oldBusinessTypes)
                    {
                        // A type counts as removed when it is gone from the new list, ignoring
                        // case. For example, old [Retail, Online] and new [Wholesale, online] give
                        // toRemove = [Retail] and, from the next loop, toAdd = [Wholesale].
                        if (!businessTypes.Contains(businessType, StringComparer.CurrentCultureIgnoreCase))
                        {
                            toRemove.Add(businessType);
                        }
                    }

                    // The business types that were not present before
                    List<string> toAdd = new List<string>();

                    foreach (string businessType in businessTypes)
                    {
                        if (!oldBusinessTypes.Contains(businessType, StringComparer.CurrentCultureIgnoreCase))
                        {
                            toAdd.Add(businessType);
                        }
                    }

                    // The decorator work is done against the aggregated entity's ID. If there is
                    // none, the method stops here, after the contexts have been rebuilt.
                    IDataDrivenInfo entity = EntityUtil.GetAggregatedEntity(info);

                    if (entity == null)
                    {
                        return;
                    }

                    // Maps each ancestor ID to its distinct decorators, compared ignoring case,
                    // gathered from that entity's Contact rows.
                    Dictionary<int, List<string>> decorators = new Dictionary<int, List<string>>();

                    using (SqlConnection connection = ConnectionManager.NewConnection)
                    {
                        using (SqlCommand command = new SqlCommand(null, connection))
                        {
                            // Every Contact context row of the entity is read. Rows whose ancestor
                            // model is not a case model are skipped below.
                            command.CommandText = string.Format("SELECT DISTINCT * FROM [EntityContext] WHERE [fk_entity_id]={0} AND [contexttype]='Contact'", entity.ID.ToString());
                            command.Connection.Open();
                            SqlDataReader reader = command.ExecuteReader();
                            // For each ancestor ID, holds two values taken from the first row seen
                            // for it: the case model's ID at index 0 and the ancestor name at
                            // index 1. Save uses both later.
                            Dictionary<int, List<string>> ancestors = new Dictionary<int, List<string>>();

                            while (reader.Read())
                            {
                                IDataDrivenCaseModel ancestor = DDMdlCache.Instance.GetModel((string)reader["ancestor_modelid"]) as IDataDrivenCaseModel;
                                if (ancestor == null)
                                {
                                    continue;
                                }

                                // An ancestor is registered on its first qualifying row. Later
                                // rows for the same ancestor only add decorators that are not
                                // already in its list.
                                int ancestorid = (int)reader["fk_ancestor_id"];
                                if (!decorators.ContainsKey(ancestorid))
                                {
                                    decorators[ancestorid] = new List<string>();
                                    ancestors[ancestorid] = new List<string>() { ancestor.ID, (string)reader["ancestorname"] };
                                }

                                string decorator = (string)reader["decorator"];
                                if (!decorators[ancestorid].Contains(decorator, StringComparer.CurrentCultureIgnoreCase))
                                {
                                    decorators[ancestorid].Add(decorator);
                                }
                            }

                            reader.Close();

                            // Each ancestor is handled on its own. The same open command is
                            // reused, and its text and parameters are reset for every statement.
                            foreach (int ancestorid in decorators.Keys)
                            {
                                List<string> toDelete = new List<string>();
                                Dictionary<string, List<string>> toBeUpdated = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

                                foreach (string decorator in decorators[ancestorid])
                                {
                                    // if removing businesstype is in decorator, we will be removing/replacing at least one
                                    bool toBeRemoved = true;
                                    // A decorator that holds any removed type as whole words goes
                                    // to toDelete. The flag is set to false here, and that false
                                    // is what sends the decorator to the delete list just below.
                                    foreach (string remove in toRemove)
                                    {
                                        if (In(remove, decorator))
                                        {
                                            toBeRemoved = false;
                                            break;
                                        }
                                    }
                                    if (!toBeRemoved)
                                    {
                                        toDelete.Add(decorator);
                                        continue;
                                    }

                                    // the decorator has one of the businesstypes on it. Check if it will have the new one
                                    toBeRemoved = false;
                                    // A decorator that holds none of the removed types is kept
                                    // only if it holds a current type. If it names that type with
                                    // extra words, and types are being added, it is also filed
                                    // under that type in toBeUpdated. For example, "Acme Online"
                                    // under the type "Online".
                                    foreach (string businessType in businessTypes)
                                    {
                                        if (In(businessType, decorator))
                                        {
                                            toBeRemoved = true;

                                            // if we are going to add, and the decorator holds the businesstype but is not exactly the businesstype name
                                            if (toAdd.Count != 0 && string.Compare(businessType, decorator, true) != 0)
                                            {
                                                if (!toBeUpdated.ContainsKey(businessType))
                                                {
                                                    toBeUpdated[businessType] = new List<string>();
                                                }
                                                toBeUpdated[businessType].Add(decorator);
                                            }

                                            break;
                                        }
                                    }

                                    // A decorator that holds neither a removed type nor a current
                                    // type is marked for deletion.
                                    if (!toBeRemoved)
                                    {
                                        toDelete.Add(decorator);
                                        continue;
                                    }
                                }

                                command.Parameters.Clear();
                                // This parameter is used only by the DELETE statements in the else
                                // branch. The swap branch clears it before adding its own
                                // parameters.
                                command.Parameters.Add("@decorator", SqlDbType.NVarChar, 250).Value = string.Empty;

                                // With exactly one type swapped for another, matching suffixes are
                                // rewritten in place for the ancestor's Contact rows of the entity. Example:
                                // "Acme Retail" with Retail (length 6) swapped for Wholesale gives
                                // LEFT(..., len-6) + "Wholesale" = "Acme Wholesale".
                                if (toAdd.Count == 1 && toRemove.Count == 1)
                                {
                                    // One business type replaced by another, fast db update
                                    command.Parameters.Clear();
                                    // Reopening is needed because the else branch closes the
                                    // connection at the end of each ancestor's pass.
                                    if (command.Connection.State == ConnectionState.Closed)
                                    {
                                        command.Connection.Open();
                                    }
                                    string businessRemove = toRemove[0];
                                    string businessAdd = toAdd[0];
                                    command.CommandText = string.Format("UPDATE [EntityContext] SET [decorator] = LEFT([decorator], LEN([decorator]) - {4}) + @businessAdd WHERE [fk_entity_id]={1} AND [contexttype]='Contact' AND [fk_ancestor_id]=@ancestorId AND RIGHT([decorator], {4}) = @businessRemove", businessAdd, entity.ID.ToString(), ancestorid, businessRemove, businessRemove.Length);
                                    command.Parameters.AddWithValue("@businessAdd", businessAdd);
                                    command.Parameters.AddWithValue("@businessRemove", businessRemove);
                                    command.Parameters.AddWithValue("@ancestorId", ancestorid);
                                    command.ExecuteNonQuery();

                                    // When the removed type contains spaces, a second pass matches
                                    // decorators that end with its space-free form. For example,
                                    // "Fast Food" also matches "AcmeFastFood", which becomes
                                    // "AcmeWholesale".
                                    string noSpace = businessRemove.Replace(" ", string.Empty);
                                    if (noSpace != businessRemove)
                                    {
                                        command.CommandText = string.Format("UPDATE [EntityContext] SET [decorator] = LEFT([decorator], LEN([decorator]) - {4}) + @businessAdd WHERE [fk_entity_id]={1} AND [contexttype]='Contact' AND [fk_ancestor_id]=@ancestorId AND RIGHT([decorator], {4}) = @businessRemove", businessAdd, entity.ID.ToString(), ancestorid, noSpace, noSpace.Length);
                                        command.Parameters["@businessRemove"].Value = noSpace;
                                        command.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // In this branch, toDelete and toBeUpdated are applied. The
                                    // swap branch above does not use them.
                                    foreach (string delete in toDelete)
                                    {
                                        if (command.Connection.State == ConnectionState.Closed)
                                        {
                                            command.Connection.Open();
                                        }

                                        string noSpaceDecorator = delete.Replace(" ", string.Empty);
                                        // Spaces are ignored on both sides, and a row matches when
                                        // its space-free decorator ends with the space-free
                                        // target. For example, target "Acme Retail" gives
                                        // "AcmeRetail", which deletes rows "Acme Retail" and "Big
                                        // AcmeRetail" for this ancestor.
                                        command.CommandText = string.Format("DELETE FROM [EntityContext] WHERE [fk_entity_id]={0} AND [contexttype]='Contact' AND [fk_ancestor_id]={1} AND RIGHT(REPLACE([decorator], ' ', ''), {3})=@decorator", entity.ID.ToString(), ancestorid, noSpaceDecorator, noSpaceDecorator.Length);
                                        command.Parameters["@decorator"].Value = noSpaceDecorator;
                                        command.ExecuteNonQuery();
                                    }

                                    // The connection is closed before the Save calls below. The
                                    // next ancestor's pass reopens it if it needs to.
                                    command.Connection.Close();

                                    foreach (string businessTypeToUpdate in toBeUpdated.Keys)
                                    {
                                        foreach (string decorator in toBeUpdated[businessTypeToUpdate])
                                        {
                                            foreach (string businessTypeToAdd in toAdd)
                                            {
                                                // For each added type, a new Contact context is
                                                // saved with the kept type's text replaced. For
                                                // example, "Acme Online" with Online kept and
                                                // Wholesale added saves "Acme Wholesale". The
                                                // replacement is case-sensitive and changes every
                                                // occurrence in the decorator.
                                                EntityContextPersistence.Instance.Save(ancestorid, ancestors[ancestorid][0], entity.ID, ancestors[ancestorid][1], "Contact", decorator.Replace(businessTypeToUpdate, businessTypeToAdd));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Same inline-or-queued choice as Update. When the item is queued, it also cancels any
        /// pending Update for this record.
        /// </summary>
        public bool Delete(IDataDrivenInfo info, IUserInfo userInfo)
        {
            if (!processQueue)
            {
                _Delete(info, userInfo);
            }
            else
            {
                Enqueue(new QueueData(QueueDataAction.Delete, info, userInfo));
            }
            return true;
        }

        /// <summary>
        /// Removes every context of the record. A failure is logged and not rethrown.
        /// </summary>
        void _Delete(IDataDrivenInfo info, IUserInfo userInfo)
        {
            try
            {
                EntityContextPersistence.Instance.Delete(info);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// True when the phrase equals the sentence ignoring case, or appears in it as whole words,
        /// with a space or the sentence's edge on either side.
        /// </summary>
        static bool In(string phrase, string sentence)
        {
            // The text is padded on both sides with spaces so that only whole words match. For
            // example, "Retail" is in "Acme Retail Shop", but it is not in "Retailers".
            return string.Compare(phrase, sentence, true) == 0 ||
                    string.Format(" {0} ", sentence).IndexOf(string.Format(" {0} ", phrase), StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Writes the contact's category ID and category type columns straight to its table. It
        /// returns without changes when the contact has no business types, or lacks either the
        /// "Category ID" or the "Category Type" attribute. Errors are logged and swallowed.
        /// </summary>
        void AddBackwardContactCategory(IDataDrivenInfo contactInfo)
        {
            try
            {
                // Only the first type in attribute order picks the category. The list is sorted
                // further down, after that choice has been made.
                List<string> types = ContactDataDrivenContextHook.BusinessTypes(contactInfo);
                if (types.Count == 0)
                {
                    return;
                }

                IDataDrivenAttribute idAttribute = EntityUtil.GetAttribute("Category ID", contactInfo);
                if (idAttribute == null)
                {
                    return;
                }

                IDataDrivenAttribute typeAttribute = EntityUtil.GetAttribute("Category Type", contactInfo);
                if (typeAttribute == null)
                {
                    return;
                }

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    // An existing category matches when its replacement prefix equals the type
                    // without spaces, or its name equals the type. For example, "Fast Food"
                    // matches prefix "FastFood" or name "Fast Food".
                    using (SqlCommand command = new SqlCommand("select distinct [id] from [contactcategory] where [replacementprefix]=@value1 or [name]=@value2", connection))
                    {
                        command.Parameters.Add("@value1", SqlDbType.NVarChar, 50).Value = types[0].Replace(" ", string.Empty);
                        command.Parameters.Add("@value2", SqlDbType.NVarChar, 50).Value = types[0];
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        // Only the first row that comes back is used. No row means no matching
                        // category exists yet.
                        int id = reader.Read() ? (int)reader["id"] : InfoBase.INVALID_ID;
                        reader.Close();

                        if (id == InfoBase.INVALID_ID)
                        {
                            // A missing category is created, with the type as its name and the
                            // type without spaces as its prefix.
                            id = ContactCategoryDataSession.Instance.Create(new ContactCategoryInfo(InfoBase.INVALID_ID, types[0], types[0].Replace(" ", string.Empty))).ID;
                        }
                        command.Parameters.Clear();

                        // The ID column is written only when it is missing, not an int, invalid,
                        // or different from the resolved category. An unchanged ID causes no
                        // write.
                        if (!(idAttribute.Value != null && idAttribute.Value is int && ((int)idAttribute.Value) != InfoBase.INVALID_ID && ((int)idAttribute.Value == id)))
                        {
                            command.CommandText = string.Format("update [{0}] set [{0}].[{1}]={2} where [{0}].[id]={3}", contactInfo.Model.SqlName, idAttribute.Model.SqlName, id, contactInfo.ID);
                            command.ExecuteNonQuery();
                        }

                        StringBuilder sb = new StringBuilder();
                        // The types are sorted and joined with ";". For example, [Wholesale,
                        // Retail] is stored as "Retail;Wholesale". The parameter size comes from
                        // the attribute's SqlSize, or 250 when that is empty.
                        types.Sort();
                        foreach (string type in types)
                        {
                            if (sb.Length != 0)
                            {
                                sb.Append(";");
                            }
                            sb.Append(type);
                        }

                        command.CommandText = string.Format("update [{0}] set [{0}].[{1}]=@categorytype where [{0}].[id]={2}", contactInfo.Model.SqlName, typeAttribute.Model.SqlName, contactInfo.ID);
                        command.Parameters.Add("@categorytype", SqlDbType.NVarChar, string.IsNullOrEmpty(typeAttribute.Model.SqlSize) ? 250 : Convert.ToInt32(typeAttribute.Model.SqlSize)).Value = sb.ToString();
                        command.ExecuteNonQuery();

                        command.Connection.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Runs on the worker thread until processQueue turns false. Each round it sleeps,
        /// snapshots the keys, and handles at most maxIteration of them, pausing queueChoke
        /// milliseconds before each.
        /// </summary>
        void ProcessQueue()
        {
            // The choke and the iteration cap are read once, when the thread starts. The sleep
            // between rounds is read again on every round.
            int queueChoke = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE, EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
            int maxIteration = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION, EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);

            // All queued work runs under an admin logon context, not under the principal of the
            // user who made the change.
            Thread.CurrentPrincipal = new AdminUserLogonContext().CreateContext("ContactDataContextHooks");

            while (processQueue)
            {
                try
                {
                    // The sleep happens before the empty check, so a new item waits at least one
                    // sleep interval before it is handled.
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP, EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT));
                    if (queueData == null || queueData.Count == 0)
                    {
                        continue;
                    }

                    CMSLogger.Logger.Debug(string.Format("PQ: EntityDataDrivenContextHook for {0} items", queueData.Count));
                    // The keys are snapshotted, and items added during a round wait for the next
                    // one. A ConcurrentDictionary does not guarantee key order, so items may run
                    // in a different order than they were queued.
                    List<string> allKeys = new List<string>(queueData.Keys);
                    List<string> toProcessKeys = new List<string>();
                    for (int i = 0; i < maxIteration && i < allKeys.Count; i++)
                    {
                        toProcessKeys.Add(allKeys[i]);
                    }

                    foreach (string keyToProcess in toProcessKeys)
                    {
                        if (queueChoke != 0)
                        {
                            Thread.Sleep(queueChoke);
                        }

                        QueueData toProcess = null;

                        // TryRemove claims the item. If an Enqueue since the snapshot replaced it,
                        // the newer data is the one processed. If a Delete dropped a pending
                        // Update, that key is skipped.
                        if (queueData.ContainsKey(keyToProcess) && queueData.TryRemove(keyToProcess, out toProcess))
                        {
                            switch (toProcess.action)
                            {
                                case QueueDataAction.Create:
                                    _Create(toProcess.info, toProcess.userInfo);
                                    break;
                                case QueueDataAction.Update:
                                    _Update(toProcess.info, toProcess.userInfo, toProcess.oldBusinessTypes);
                                    break;
                                case QueueDataAction.Delete:
                                    _Delete(toProcess.info, toProcess.userInfo);
                                    break;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Errors are logged and the loop keeps going. An error in one round stops the
                    // rest of that round's keys, but they stay queued for the next round.
                    CMSLogger.Logger.Error(exception);
                }
            }
        }
    }
}
