/*
 * Keeps reminder tasks and date fields on data-driven entities in step, in both directions. When
 * an entity is created or updated, ScheduleTasks walks its object graph for DateTime attributes
 * flagged with the schedule.task property. For each one it computes a due time and creates,
 * relinks or updates a ReminderInfo, recording the link in the InfoScheduledTask table as task ID,
 * key-date record ID and parent FKID. The static methods go the other way: VerifyInfoExists and
 * SyncWithInfo copy a task's values back into its linked key-date records, and DeleteInfo removes
 * the links and the records. The static dictionaries IgnoreSync and TaskUpdateTimestamp mark a
 * task while one direction is writing it, so that the other direction can skip repeating the
 * change.
 */
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.User;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace CMS.Business.Hooks
{
    /// <summary>
    /// Hook for data-driven CRUD events. Only the create and update hooks do any work; every other
    /// hook returns true and does nothing.
    /// </summary>
    public class ScheduleTaskHook : DataDriven.IDDServerCrudHook
    {
        /// <summary>
        /// Unit names for the schedule.task.unit setting. GetDueTime matches them with a
        /// case-sensitive switch. MINUTE is the default when an attribute model has no unit
        /// setting.
        /// </summary>
        public const string MINUTE = "Minute";
        public const string HOUR = "Hour";
        public const string DAY = "Day";
        public const string BUSINESSDAY = "Business Day";
        public const string WEEK = "Week";
        public const string MONTH = "Month";
        public const string YEAR = "Year";
        public const string NOW = "Now";

        /// <summary>
        /// Process-wide flag. Once it is true, ValidateDatabase returns true at once without
        /// querying. It is set before the table check runs.
        /// </summary>
        private static bool validated = false;
        /// <summary>
        /// Property keys read from attribute models. SCHEDULE_TASK must equal "True" (ignoring
        /// case) to mark a key date. USER, TIME, MESSAGE and HANDLED name sibling attributes on the
        /// same record; HANDLED may list several names separated by ';'. TIMELINE, UNIT and OFFSET
        /// hold literal values, and an attribute carrying that role on the record overrides them.
        /// </summary>
        public static string SCHEDULE_TASK = "schedule.task";
        public static string SCHEDULE_TASK_USER = "schedule.task.user";
        public static string SCHEDULE_TASK_TIME = "schedule.task.time";
        public static string SCHEDULE_TASK_MESSAGE = "schedule.task.message";
        public static string SCHEDULE_TASK_TIMELINE = "schedule.task.timeline";
        public static string SCHEDULE_TASK_UNIT = "schedule.task.unit";
        public static string SCHEDULE_TASK_OFFSET = "schedule.task.offset";
        public static string SCHEDULE_TASK_HANDLED = "schedule.task.handled";
        /// <summary>
        /// The reminder session is resolved on first use and then cached in taskSession for the
        /// life of this hook instance.
        /// </summary>
        public Reminder.ReminderMgmtSession Session
        {
            get
            {
                if (taskSession == null)
                    taskSession = (Reminder.ReminderMgmtSession)Util.SessionResolver.Resolve(typeof(Reminder.ReminderMgmtSession), "ReminderMgmtSession");
                return taskSession;
            }
        }
        private Reminder.ReminderMgmtSession taskSession = null;
        /// <summary>
        /// Keyed by entity ID. PreUpdateHook writes the tick count and PostUpdateHook removes it.
        /// If there is no entry, the post-update sync is skipped.
        /// </summary>
        private static ConcurrentDictionary<int, long> CanPostUpdate = new ConcurrentDictionary<int, long>();

        /// <summary>
        /// Keyed by task ID. VerifyInfoExists sets the entry when it starts and removes it only
        /// when it succeeds. ScheduleTasks removes an entry it finds and skips that task's update
        /// once.
        /// </summary>
        private static ConcurrentDictionary<int, long> TaskUpdateTimestamp = new ConcurrentDictionary<int, long>();

        private static ConcurrentDictionary<int, bool> TaskUpdating = new ConcurrentDictionary<int, bool>();
        /// <summary>
        /// Keyed by task ID, holding the entity ScheduleTasks is writing the task for. The entry
        /// exists only while CreateReminder or UpdateReminder runs. VerifyInfoExists returns the
        /// stored entity instead of querying.
        /// </summary>
        private static ConcurrentDictionary<int, DataDriven.IDataDrivenInfo> IgnoreSync = new ConcurrentDictionary<int, DataDriven.IDataDrivenInfo>();
        /// <summary>
        /// Caches each model ID against the name of its key-date collection attribute. An empty
        /// string caches "none found". Model IDs are compared ignoring case.
        /// </summary>
        private static ConcurrentDictionary<string, string> KeyDateAttribute = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ScheduleTaskHook()
        {
        }


        #region Static
        /// <summary>
        /// Returns the key-date record linked to the task, or creates one when create is true and
        /// none is found. Returns null when the task is not a key-date task, when its Info is not a
        /// case descriptor, when nothing is found and create is false, or when an exception is
        /// caught.
        /// </summary>
        public static DataDriven.IDataDrivenInfo VerifyInfoExists(ReminderInfo taskInfo, bool create = false)
        {
            if (taskInfo == null || !taskInfo.KeyDate || !(taskInfo.Info is DataDriven.ICaseInfoDescriptor))
                return null;

            // A task that ScheduleTasks is currently writing gets back the entity being written,
            // with no database access.
            if (IgnoreSync.ContainsKey(taskInfo.ID))
                return IgnoreSync[taskInfo.ID];

            // Marks the task so that a ScheduleTasks update running meanwhile skips it. The entry
            // is removed below only on the success path.
            TaskUpdateTimestamp[taskInfo.ID] = DateTime.Now.Ticks;
            CMSLogger.Logger.Debug(string.Format("Syncing Task to Key Dates for {0}", taskInfo.ID));
            try
            {
                // Maps each linked key-date record ID to its model name from dd_manytomany. Only
                // the first row per ID is kept, because of the break below.
                Dictionary<int, string> infoModels = new Dictionary<int, string>();
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT [fk_info_id] FROM [InfoScheduledTask] WHERE [InfoScheduledTask].[fk_task_id]={0}", taskInfo.ID), conn))
                    {
                        cmd.Connection.Open();
                        // The IDs are read into a list and the reader is closed before the second
                        // query, because a SqlConnection allows only one open reader unless
                        // multiple active result sets are enabled.
                        SqlDataReader reader = cmd.ExecuteReader();
                        var infoIds = new List<int>();
                        while (reader.Read())
                        {
                            infoIds.Add(reader.GetInt32(0));
                        }
                        reader.Close();

                        foreach (var id in infoIds)
                        {
                            cmd.CommandText = string.Format("SELECT distinct [modelname] FROM [dd_manytomany] WHERE [dd_manytomany].[pkid]={0}", id);
                            reader = cmd.ExecuteReader();
                            var modelName = string.Empty;
                            while (reader.Read())
                            {
                                // The break keeps the first model name. An ID with no
                                // dd_manytomany row never enters infoModels.
                                infoModels[id] = (string)reader["modelname"];
                                break;
                            }
                            reader.Close();
                        }
                    }
                }


                DataDriven.IDataDrivenInfo keyDateInfo = null;
                // The first record that loads wins. The order follows Dictionary enumeration, not
                // the database order.
                foreach (int pkid in infoModels.Keys)
                {
                    string modelName = infoModels[pkid];
                    if (string.IsNullOrWhiteSpace(modelName))
                        continue;
                    keyDateInfo = DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(modelName, pkid);
                    if (keyDateInfo != null)
                        break;
                }

                // Creation path. The new record goes into the collection attribute that
                // GetKeyDateAttribute finds on the task owner's model.
                if (keyDateInfo == null && create)
                {
                    var model = DataDriven.DDMdlCache.Instance.GetModel(taskInfo.Info.ModelId);
                    if (model == null)
                        return null;
                    var attrModel = GetKeyDateAttribute(model);
                    if (attrModel == null)
                    {
                        CMSLogger.Logger.Error(String.Format("Could not find key date attribute on model {0}", model.ID));
                        return null;
                    }
                    // The collection's element model is named by the "model" entry of the
                    // attribute's SQL class.
                    var modelName = attrModel.SqlClass.Attributes["model"];
                    keyDateInfo = DataDriven.DDMdlCache.Instance.MakeInstance(modelName as string, true);
                    if (keyDateInfo == null)
                        return null;

                    // keyDateInfo is passed by ref, so the ID and FKID used on the next line come
                    // from whatever instance the call leaves in the variable.
                    DataDriven.EntityUtil.Instance.Session.AddCollectionValue(taskInfo.Info.ModelId, taskInfo.Info.ID, attrModel.Name, ref keyDateInfo);
                    _SaveTaskId(keyDateInfo.ID, taskInfo.ID, (keyDateInfo as DataDriven.IDataDrivenOneToManyInfo).FKID);
                    // Fills the new record with the task's date, user, name, message and handled
                    // values.
                    SyncWithInfo(taskInfo, new List<DataDriven.IDataDrivenInfo> { keyDateInfo });
                }
                long val;
                TaskUpdateTimestamp.TryRemove(taskInfo.ID, out val);

                return keyDateInfo;
            }
            catch (Exception er)
            {
                // After an error the method returns null, and the TaskUpdateTimestamp entry stays
                // in place until ScheduleTasks consumes it.
                Util.CMSLogger.Logger.Error(er);
            }
            return null;
        }

        /// <summary>
        /// Finds the attribute on model whose referenced model has an attribute flagged
        /// schedule.task=True. Every attribute is scanned, so if several qualify the last one wins.
        /// The result is cached per model ID.
        /// </summary>
        public static DataDriven.IDataDrivenAttributeModel GetKeyDateAttribute(DataDriven.IDataDrivenModel model)
        {
            if (!KeyDateAttribute.ContainsKey(model.ID))
            {
                // The empty placeholder is written first, so a model with no match is remembered
                // as having none and is not scanned again.
                KeyDateAttribute[model.ID] = string.Empty;
                foreach (var attr in model.AttributeModels)
                {
                    if (attr.SqlClass != null && attr.SqlClass.Attributes.ContainsKey("model"))
                    {
                        var refModel = DataDriven.DDMdlCache.Instance.GetModel(attr.SqlClass.Attributes["model"] as string);
                        if (refModel == null)
                            continue;
                        foreach (var refAttr in refModel.AttributeModels)
                        {
                            if (string.Compare(refAttr.Attributes.GetString(ScheduleTaskHook.SCHEDULE_TASK, string.Empty), Boolean.TrueString, true) == 0)
                            {
                                KeyDateAttribute[model.ID] = attr.Name;
                            }
                        }
                    }
                }
            }
            // The cached name is resolved through GetAttributeModel on each call; an empty name
            // gives null.
            return KeyDateAttribute[model.ID] == string.Empty ? null : model.GetAttributeModel(KeyDateAttribute[model.ID]);
        }

        /// <summary>
        /// Pushes the task into every linked key-date record that loads, not just the first one.
        /// Unlike VerifyInfoExists, it does not check IgnoreSync, does not create records and does
        /// not touch TaskUpdateTimestamp.
        /// </summary>
        public static void SyncWithInfo(ReminderInfo taskInfo)
        {
            if (taskInfo == null)
                return;

            CMSLogger.Logger.Debug(string.Format("Syncing Task to Key Dates for {0}", taskInfo.ID));
            try
            {
                Dictionary<int, string> infoModels = new Dictionary<int, string>();
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT [fk_info_id] FROM [InfoScheduledTask] WHERE [InfoScheduledTask].[fk_task_id]={0}", taskInfo.ID), conn))
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        var infoIds = new List<int>();
                        while (reader.Read())
                        {
                            infoIds.Add(reader.GetInt32(0));
                        }
                        reader.Close();

                        foreach (var id in infoIds)
                        {
                            cmd.CommandText = string.Format("SELECT distinct [modelname] FROM [dd_manytomany] WHERE [dd_manytomany].[pkid]={0}", id);
                            reader = cmd.ExecuteReader();
                            var modelName = string.Empty;
                            while (reader.Read())
                            {
                                infoModels[id] = (string)reader["modelname"];
                                break;
                            }
                            reader.Close();
                        }

                        // Records whose model name is blank, or that fail to load, are skipped
                        // without notice.
                        var infos = new List<DataDriven.IDataDrivenInfo>();
                        foreach (int pkid in infoModels.Keys)
                        {
                            string modelName = infoModels[pkid];
                            if (string.IsNullOrWhiteSpace(modelName))
                                continue;
                            var info = DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(modelName, pkid);
                            if (info == null)
                                continue;
                            infos.Add(info);
                        }
                        SyncWithInfo(taskInfo, infos);
                    }
                }

            }
            catch (Exception er)
            {
                Util.CMSLogger.Logger.Error(er);
            }
        }

        /// <summary>
        /// For each given entity, writes the task's values into every flagged DateTime attribute
        /// found by GetAttributes, and into that record's time, user, message and handled
        /// attributes. It then saves the top-level entity.
        /// </summary>
        public static void SyncWithInfo(ReminderInfo taskInfo, List<DataDriven.IDataDrivenInfo> infos)
        {
            if (taskInfo == null)
                return;

            // Uses the logged-on user's time zone, not the task owner's, for date-only values.
            var userInfo = UserDataSession.Instance.FindByPrimaryKey(Business.Security.Shared.UserLogonContextHelper.LoggedOnUserId);
            try
            {                
                for (var i = 0; i < infos.Count; i++)
                {
                    var info = infos[i];                    
                    CMSLogger.Logger.Debug(string.Format("    Syncing Task to Key Date Object {0}:{1}", info.ID, info.ModelId));
                    Dictionary<DataDriven.IDataDrivenOneToManyInfo, List<DataDriven.IDataDrivenAttribute>> attributes = new Dictionary<DataDriven.IDataDrivenOneToManyInfo, List<DataDriven.IDataDrivenAttribute>>();
                    // Fresh lists for each entity mean an ID visited under one entity is still
                    // walked under the next.
                    ScheduleTaskHook.GetAttributes(SCHEDULE_TASK, Boolean.TrueString, info, attributes, new List<int>(), new List<int>());
                    foreach (var ddInfo in attributes.Keys)
                    {                        
                        CMSLogger.Logger.Debug(string.Format("        Syncing Task to Key Date {0}:{1}", ddInfo.ID, ddInfo.ModelId));
                        foreach (var attr in attributes[ddInfo])
                        {                            
                            CMSLogger.Logger.Debug(string.Format("        Syncing Key Date Attribute {0}", attr.Model.Name));
                            // An attribute named "Date" keeps its value once the task is handled;
                            // every other flagged attribute is always overwritten. A date-only
                            // attribute gets the user's local calendar date marked as UTC: if When
                            // is 23:30 UTC and the user is two hours ahead, the stored value is
                            // midnight of the next day.
                            if (!attr.Model.Name.Equals("Date", StringComparison.InvariantCultureIgnoreCase) || taskInfo.Status != ReminderStatus.Handled)
                                attr.Value = DateOnly(attr) ? DateTime.SpecifyKind(TimeZoneInfo.ConvertTime(taskInfo.When, userInfo.Timezone), DateTimeKind.Utc).Date : taskInfo.When;
                            // A DateTime time attribute gets the full When, and a TimeSpan gets
                            // only its time of day. Attributes of any other type are left as they
                            // are.
                            var time = attr.Model.Attributes.GetString(SCHEDULE_TASK_TIME, string.Empty);
                            if (!String.IsNullOrEmpty(time))
                            {
                                var timeAttr = DataDriven.EntityUtil.GetAttribute(time, ddInfo);
                                if (timeAttr != null && timeAttr.Value is DateTime)
                                    timeAttr.Value = taskInfo.When;
                                else if (timeAttr != null && timeAttr.Value is TimeSpan)
                                    timeAttr.Value = taskInfo.When.TimeOfDay;
                            }
                            var toUser = attr.Model.Attributes.GetString(SCHEDULE_TASK_USER, string.Empty);
                            if (!String.IsNullOrEmpty(toUser))
                            {
                                var userAttr = DataDriven.EntityUtil.GetAttribute(toUser, ddInfo);
                                if (userAttr != null)
                                    userAttr.Value = taskInfo.ToUser;
                            }
                            // The record's name follows the task name. This runs once per flagged
                            // attribute, with the same value each time.
                            ddInfo.Name = taskInfo.Name;
                            var toMessage = attr.Model.Attributes.GetString(SCHEDULE_TASK_MESSAGE, string.Empty);
                            if (!String.IsNullOrEmpty(toMessage))
                            {
                                var messAttr = DataDriven.EntityUtil.GetAttribute(toMessage, ddInfo);
                                if (messAttr != null)
                                    messAttr.Value = taskInfo.MessageBody;
                            }
                            // Each named handled attribute is set by its current type. A bool gets
                            // true or false and a string gets "Yes" or "No". A DateTime is stamped
                            // with the current UTC date when the task becomes handled and is
                            // unset, and is cleared to MIN_VALUE when the task becomes unhandled
                            // and is set.
                            var toHandled = attr.Model.Attributes.GetString(SCHEDULE_TASK_HANDLED, string.Empty);
                            if (!String.IsNullOrEmpty(toHandled))
                            {
                                foreach (var handled in toHandled.Split(';'))
                                {
                                    if (string.IsNullOrWhiteSpace(handled))
                                        continue;
                                    var handledAttr = DataDriven.EntityUtil.GetAttribute(handled.Trim(), ddInfo);
                                    if (handledAttr != null && handledAttr.Value is bool)
                                        handledAttr.Value = (taskInfo.Status == ReminderStatus.Handled);
                                    else if (handledAttr != null && handledAttr.Value is string)
                                        handledAttr.Value = (taskInfo.Status == ReminderStatus.Handled) ? "Yes" : "No";
                                    else if (handledAttr != null && handledAttr.Value is DateTime)
                                    {
                                        if (taskInfo.Status == ReminderStatus.Handled && (DateTime)handledAttr.Value <= DateTimeUtil.MIN_VALUE)
                                            handledAttr.Value = DateTimeUtil.CurrentDateAsUtc;
                                        else if (taskInfo.Status == ReminderStatus.Unhandled && (DateTime)handledAttr.Value > DateTime.MinValue)
                                            handledAttr.Value = DateTimeUtil.MIN_VALUE;
                                    }
                                }

                            }
                        }
                        // Saves the top-level entity from infos, not ddInfo, once for every record
                        // found under it.
                        DataDriven.EntityUtil.Instance.Session.Update(ref info);
                    }
                }
            }
            catch (Exception er)
            {
                // An exception stops the remaining entities in the list; it is only logged.
                Util.CMSLogger.Logger.Error(er);
            }
        }

        /// <summary>
        /// Removes the task's link rows, then deletes each linked key-date record and its
        /// dd_manytomany row. A single model, taken from the first record whose model name
        /// resolves, supplies the table name for all of them. Returns early when the task has no
        /// links.
        /// </summary>
        public static void DeleteInfo(ReminderInfo taskInfo)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT * FROM [InfoScheduledTask] WHERE [InfoScheduledTask].[fk_task_id]={0}", taskInfo.ID), conn))
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        Dictionary<int, int> infoIds = new Dictionary<int, int>();
                        while (reader.Read())
                        {
                            // Maps record ID to parent FKID. If a record ID appears in several
                            // rows, the last FKID wins.
                            infoIds[(int)reader["fk_info_id"]] = (int)reader["fk_fkid"];
                        }
                        reader.Close();

                        if (infoIds.Count == 0)
                        {
                            cmd.Connection.Close();
                            return;
                        }

                        // The links are deleted before the records, so later steps read IDs only
                        // from the infoIds copy.
                        cmd.CommandText = string.Format("DELETE FROM [InfoScheduledTask] WHERE [fk_task_id]={0}", taskInfo.ID);
                        cmd.ExecuteNonQuery();

                        DataDriven.IDataDrivenModel model = null;
                        foreach (var pkid in infoIds.Keys)
                        {
                            cmd.CommandText = string.Format("SELECT [modelname] FROM [dd_manytomany] WHERE [dd_manytomany].[pkid]={0} AND [dd_manytomany].[fkid]={1}", pkid, infoIds[pkid]);
                            reader = cmd.ExecuteReader();
                            if (reader.Read())
                            {
                                model = DataDriven.DDMdlCache.Instance.GetModel((string)reader["modelname"]);
                            }
                            reader.Close();

                            if (model != null)
                                break;
                        }

                        foreach (var pkid in infoIds.Keys)
                        {
                            cmd.CommandText = string.Format("DELETE FROM [dd_manytomany] WHERE [pkid]={0} AND [fkid]={1}", pkid, infoIds[pkid]);
                            cmd.ExecuteNonQuery();
                            if (model != null && !string.IsNullOrWhiteSpace(model.SqlName))
                            {
                                // Deletes the key-date row from the model's own table by its id
                                // and parent fkid. This is skipped when no model or SQL table name
                                // was found.
                                cmd.CommandText = string.Format("DELETE FROM [{0}] WHERE [id]={1} AND [fkid]={2}", model.SqlName, pkid, infoIds[pkid]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception er)
            {
                Util.CMSLogger.Logger.Error(er);
            }
        }

        /// <summary>
        /// Walks info recursively. It collects DateTime attributes whose model has property equal
        /// to value, ignoring case, grouped by the one-to-many record that owns them. It adds to
        /// fkIds the parent FKs of those records and of any collection whose element model has such
        /// an attribute. encountered stops revisits by ID, so cycles end. The result is true only
        /// for a direct match on this record, not for nested ones. checkForDirty applies only to
        /// the top call, because recursive calls use the default.
        /// </summary>
        private static bool GetAttributes(string property, string value, DataDriven.IDataDrivenInfo info, Dictionary<DataDriven.IDataDrivenOneToManyInfo, List<DataDriven.IDataDrivenAttribute>> attributes, List<int> fkIds, List<int> encountered, bool checkForDirty = false)
        {
            if (encountered.Contains(info.ID))
                return false;
            encountered.Add(info.ID);

            bool foundOne = false;
            foreach (var attribute in info.Attributes)
            {
                // Null-valued attributes are never matched or walked into.
                if (attribute.Value == null || (checkForDirty && !attribute.IsDirty))
                    continue;

                if (string.Compare(attribute.Model.Attributes.GetString(property, string.Empty), value, true) == 0 && (attribute.Value is DateTime))
                {
                    // A matching attribute on a record that is not one-to-many is neither
                    // collected nor walked.
                    if (info is DataDriven.IDataDrivenOneToManyInfo)
                    {
                        var ddInfo = info as DataDriven.IDataDrivenOneToManyInfo;
                        if (!attributes.ContainsKey(ddInfo))
                            attributes.Add(ddInfo, new List<DataDriven.IDataDrivenAttribute>());
                        attributes[ddInfo].Add(attribute);
                        if (ddInfo.FKID != InfoBase.INVALID_ID && !fkIds.Contains(ddInfo.FKID))
                            fkIds.Add(ddInfo.FKID);
                        foundOne = true;
                    }
                }
                else if (attribute.Value is DataDriven.IDataDrivenInfo)
                {
                    ScheduleTaskHook.GetAttributes(property, value, attribute.Value as DataDriven.IDataDrivenInfo, attributes, fkIds, encountered);
                }
                else if (attribute.Value is DataDriven.OneToManyCollection)
                {
                    // A collection's FK is recorded even when the collection is empty.
                    // ScheduleTasks then still loads the tasks linked under it and purges those
                    // whose records were removed.
                    if ((attribute.Value as DataDriven.OneToManyCollection).FKId != InfoBase.INVALID_ID
                        && !fkIds.Contains((attribute.Value as DataDriven.OneToManyCollection).FKId)
                        && attribute.Model.SqlClass != null
                        && attribute.Model.SqlClass.Attributes.ContainsKey("model"))
                    {
                        var refModel = DataDriven.DDMdlCache.Instance.GetModel(attribute.Model.SqlClass.Attributes["model"] as string);
                        if (refModel != null)
                            foreach (var attrModel in refModel.AttributeModels)
                            {
                                if (string.Compare(attrModel.Attributes.GetString(property, string.Empty), value, true) == 0)
                                {
                                    fkIds.Add((attribute.Value as DataDriven.OneToManyCollection).FKId);
                                    break;
                                }
                            }
                    }
                    // A nested item with a direct match also registers the collection's FK, which
                    // covers collections skipped by the check above.
                    foreach (DataDriven.IDataDrivenInfo item in (attribute.Value as DataDriven.OneToManyCollection))
                        if (ScheduleTaskHook.GetAttributes(property, value, item, attributes, fkIds, encountered))
                        {
                            var fkid = (attribute.Value as DataDriven.OneToManyCollection).FKId;
                            if (fkid != InfoBase.INVALID_ID && !fkIds.Contains(fkid))
                                fkIds.Add(fkid);
                        }
                }
            }
            return foundOne;
        }
        /// <summary>
        /// Makes sure the InfoScheduledTask table exists with its fk_fkid column. If the table is
        /// missing, it is created with all three columns. Otherwise ValidateFKIDColumn adds the
        /// column if it is absent. Returns false when an error is caught.
        /// </summary>
        public static bool ValidateDatabase()
        {
            if (validated)
                return true;
            validated = true;
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    try
                    {
                        // The table is found by name in sysobjects; any row counts as existing.
                        cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='InfoScheduledTask'";
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        bool lstExists = reader.Read();
                        reader.Close();
                        StringBuilder sqlBuilder = null;

                        if (!lstExists)
                        {
                            sqlBuilder = new StringBuilder();
                            sqlBuilder.Append("CREATE TABLE dbo.[InfoScheduledTask](");
                            // fk_task_id is the primary key, so each task has at most one link
                            // row. Inserting a second link for the same task ID fails.
                            sqlBuilder.Append("[fk_task_id] int not null primary key,");
                            sqlBuilder.Append("[fk_info_id] int not null,");
                            sqlBuilder.Append("[fk_fkid] int not null)");
                            cmd.CommandText = sqlBuilder.ToString();
                            cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            // A table created here already has fk_fkid, so the column check is
                            // skipped.
                            return true;
                        }

                        ValidateFKIDColumn();
                    }
                    catch (Exception er)
                    {
                        Util.CMSLogger.Logger.Error("While attempting to validate InfoScheduledTask table", er);
                        return false;
                    }

                }

            }
            return true;
        }

        /// <summary>
        /// Uses sp_columns; any returned row means fk_fkid is already there. This opens a separate
        /// connection from the caller's.
        /// </summary>
        private static void ValidateFKIDColumn()
        {
            bool fkidExists = false;
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("sp_columns [InfoScheduledTask], @column_name=[fk_fkid]"), conn))
                {
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    fkidExists = reader.Read();
                    reader.Close();

                    if (!fkidExists)
                    {
                        // The default of -1 fills existing rows, and FindTaskIdsByFKID treats that
                        // value as having no parent.
                        cmd.CommandText = "alter table [InfoScheduledTask] add [fk_fkid] int not null default(-1)";
                        cmd.ExecuteNonQuery();
                    }
                    cmd.Connection.Close();
                }
            }
        }
        #endregion

        #region Hooks
        public bool PreCreateHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        /// <summary>
        /// Syncs dates to tasks for one entity. It collects the flagged attributes and parent FKs,
        /// and snapshots the task IDs already linked under each FK. For each attribute it builds a
        /// ReminderInfo and then creates it, relinks it or updates it. Tasks still left in the
        /// snapshot are deleted as orphans.
        /// </summary>
        private void ScheduleTasks(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo, long updateTimeStamp)
        {
            CMSLogger.Logger.Debug(string.Format("Syncing Key Dates to Task for {0}:{1}", ddInfo.ID, ddInfo.ModelId));

            Dictionary<DataDriven.IDataDrivenOneToManyInfo, List<DataDriven.IDataDrivenAttribute>> attributes;
            List<int> fkIds;
            Dictionary<int, List<int>> foundTasks;

            // Any exception escaping ValidateDatabase aborts the whole sync before any attribute
            // is read.
            try { ValidateDatabase(); } catch (Exception er) { CMSLogger.Logger.Error(er); return; }
            attributes = new Dictionary<DataDriven.IDataDrivenOneToManyInfo, List<DataDriven.IDataDrivenAttribute>>();
            fkIds = new List<int>();
            GetAttributes(SCHEDULE_TASK, Boolean.TrueString, ddInfo, attributes, fkIds, new List<int>());
            foundTasks = new Dictionary<int, List<int>>();

            // Search for old tasks to remove
            foreach (var fkid in fkIds)
            {

                // foundTasks maps each parent FK to all task IDs linked under it. Tasks matched in
                // the loop below are removed from these lists, so what remains at the end are
                // orphans.
                if (!foundTasks.ContainsKey(fkid))
                    foundTasks[fkid] = FindTaskIdsByFKID(fkid);
            }

            foreach (var info in attributes.Keys)
            {
                CMSLogger.Logger.Debug(string.Format("    Syncing Key Date {0}:{1}", info.ID, info.ModelId));
                foreach (var attr in attributes[info])
                {
                    try
                    {
                        CMSLogger.Logger.Debug(string.Format("    Syncing Key Date Attribute {0}", attr.Model.Name));
                        // The acting user is the recipient unless a schedule.task.user attribute
                        // holds a valid IUserInfo.
                        var toUser = userInfo;
                        var user = attr.Model.Attributes.GetString(SCHEDULE_TASK_USER, string.Empty);
                        if (!String.IsNullOrEmpty(user))
                        {
                            var userAttr = DataDriven.EntityUtil.GetAttribute(user, info);
                            if (userAttr != null && userAttr.Value is IUserInfo)
                                toUser = userAttr.Value as IUserInfo;
                        }
                        if (toUser == null || toUser.ID == UserInfo.INVALID_USER_ID)
                            toUser = userInfo;
                        var toMessage = string.Empty;
                        var message = attr.Model.Attributes.GetString(SCHEDULE_TASK_MESSAGE, string.Empty);
                        if (!String.IsNullOrEmpty(message))
                        {
                            var messAttr = DataDriven.EntityUtil.GetAttribute(message, info);
                            if (messAttr != null)
                                toMessage = Convert.ToString(messAttr.Value);
                        }
                        int sign = 1;
                        string timeline = string.Empty;
                        // A timeline-role attribute on the record overrides the model setting.
                        // Only "Before", ignoring case, makes the offset negative; null or any
                        // other value counts as after.
                        var attrTimeline = DataDriven.EntityUtil.GetAttributeByRole(SCHEDULE_TASK_TIMELINE, info);
                        if (attrTimeline != null)
                            timeline = attrTimeline.Value as string;
                        else
                            timeline = attr.Model.Attributes.GetString(SCHEDULE_TASK_TIMELINE, string.Empty);
                        if (string.Compare(timeline, "Before", true) == 0)
                        {
                            sign = -1;
                        }
                        // A unit-role attribute overrides the model setting. If its value is not a
                        // string, unit becomes null, and GetDueTime then returns the current time.
                        var unit = attr.Model.Attributes.GetString(SCHEDULE_TASK_UNIT, ScheduleTaskHook.MINUTE);
                        var attrUnit = DataDriven.EntityUtil.GetAttributeByRole(SCHEDULE_TASK_UNIT, info);
                        if (attrUnit != null)
                            unit = attrUnit.Value as string;
                        // An unparsable offset leaves 0. An offset-role attribute is cast straight
                        // to int; a value of another type throws, and the per-attribute catch logs
                        // it.
                        var interval = 0;
                        var offset = attr.Model.Attributes.GetString(SCHEDULE_TASK_OFFSET, string.Empty);
                        if (!string.IsNullOrEmpty(offset))
                        {
                            int.TryParse(offset, out interval);
                        }
                        var attrOffset = DataDriven.EntityUtil.GetAttributeByRole(SCHEDULE_TASK_OFFSET, info);
                        if (attrOffset != null)
                            interval = (int)attrOffset.Value;
                        // Every listed handled attribute is checked in turn, and the last one that
                        // resolves decides the status. A string of "True" or "False" (ignoring
                        // case) acts as a bool. Any other non-empty string means handled only if
                        // it is "Yes", so "yes" gives Handled and "No" or "" gives Unhandled. A
                        // DateTime means handled when it is later than MIN_VALUE.
                        ReminderStatus status = ReminderStatus.Unhandled;
                        var handled = attr.Model.Attributes.GetString(SCHEDULE_TASK_HANDLED, string.Empty);
                        if (!string.IsNullOrEmpty(handled))
                        {
                            foreach (var handledAttr in handled.Split(';'))
                            {
                                var handled2Attr = DataDriven.EntityUtil.GetAttribute(handledAttr, info);
                                if (handled2Attr != null && handled2Attr.Value is bool)
                                    status = ((bool)handled2Attr.Value) ? ReminderStatus.Handled : ReminderStatus.Unhandled;
                                else if (handled2Attr != null && handled2Attr.Value is string)
                                {
                                    var val = Convert.ToString(handled2Attr.Value);
                                    status = (string.Compare(val, Boolean.TrueString, true) == 0) ? ReminderStatus.Handled : ReminderStatus.Unhandled;
                                    if (!String.IsNullOrEmpty(val) && string.Compare(val, bool.TrueString, true) != 0 && string.Compare(val, bool.FalseString, true) != 0)
                                        status = (string.Compare(val, "Yes", true) == 0) ? ReminderStatus.Handled : ReminderStatus.Unhandled;
                                }
                                else if (handled2Attr != null && handled2Attr.Value is DateTime)
                                    status = ((DateTime)handled2Attr.Value > DateTimeUtil.MIN_VALUE) ? ReminderStatus.Handled : ReminderStatus.Unhandled;
                            }
                        }
                        // Copies the attribute's ticks and Kind so the conversions below do not
                        // change the stored value.
                        DateTime dateTime = new DateTime(((DateTime)attr.Value).Ticks, ((DateTime)attr.Value).Kind);
                        if (DateOnly(attr))
                        {
                            // A date-only value becomes local midnight. Otherwise a UTC value is
                            // converted to local time, and any other Kind is only relabelled as
                            // local.
                            dateTime = DateTimeUtil.AsKind(dateTime.Date, DateTimeKind.Local);
                        }
                        else
                        {
                            dateTime = dateTime.Kind == DateTimeKind.Utc ? DateTimeUtil.ToLocalDt(dateTime) : DateTimeUtil.AsKind(dateTime, DateTimeKind.Local);
                        }

                        // The time attribute's time of day is added to the date. An Unspecified
                        // DateTime is read as local time, and any other Kind is converted to
                        // local. For example, a midnight key date plus 14:30 gives 14:30. With
                        // unit Hour, offset 2 and timeline Before, the due time becomes 12:30.
                        var time = attr.Model.Attributes.GetString(SCHEDULE_TASK_TIME, string.Empty);
                        if (!String.IsNullOrEmpty(time))
                        {
                            var timeAttr = DataDriven.EntityUtil.GetAttribute(time, info);
                            TimeSpan timeSpan = new TimeSpan(0);
                            if (timeAttr != null && timeAttr.Value is DateTime)
                            {
                                var attrVal = (DateTime)timeAttr.Value;
                                attrVal = attrVal.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsLocalDt(attrVal) : DateTimeUtil.ToLocalDt(attrVal);
                                timeSpan = attrVal.TimeOfDay;
                            }
                            else if (timeAttr != null && timeAttr.Value is TimeSpan)
                                timeSpan = (TimeSpan)timeAttr.Value;
                            dateTime = dateTime.AddTicks(timeSpan.Ticks);
                        }

                        // The task takes its name from the key-date record but its descriptor from
                        // the top-level entity ddInfo.
                        var newTask = new ReminderInfo(InfoBase.INVALID_ID, info.Name, GetDueTime(dateTime, unit, interval * sign), toMessage, userInfo, toUser, status,
                                                    ConvertUtil.ToDescriptor(ddInfo));
                        // KeyDate marks this as a synced task; VerifyInfoExists ignores tasks
                        // without it.
                        newTask.KeyDate = true;
                        // Looks up the existing link by the key-date record's ID; only the first
                        // matching row is used.
                        int taskId = FindTaskId(info.ID);
                        if (taskId == InfoBase.INVALID_ID)
                        {
                            // The ID is taken before CreateReminder so IgnoreSync can be keyed by
                            // it for the duration of the call.
                            taskId = newTask.ID = UidGenerater.Instance.Next;
                            CMSLogger.Logger.Debug(string.Format("Creating new Task Link task:{0} keydate:{1}", taskId, info.ID));
                            IgnoreSync[taskId] = info;
                            Session.CreateReminder(ref newTask, userInfo, true);
                            SaveTaskId(info.ID, newTask.ID, info.FKID);
                            DataDriven.IDataDrivenInfo val = null;
                            IgnoreSync.TryRemove(taskId, out val);
                        }
                        else
                        {
                            CMSLogger.Logger.Debug(string.Format("Updating Task Link task:{0} keydate:{1}", taskId, info.ID));
                            // Removing the ID keeps this task out of the orphan purge at the end.
                            if (foundTasks.ContainsKey(info.FKID))
                                foundTasks[info.FKID].Remove(taskId);
                            var reminders = Session.GetReminders(new int[] { taskId });
                            // The link exists but the reminder is gone, so the old link rows for
                            // that ID are dropped and the reminder is recreated under the same ID.
                            if (reminders == null || reminders.Count == 0 || !reminders.ContainsKey(taskId) || (reminders.ContainsKey(taskId) && reminders[taskId] == null))
                            {
                                CMSLogger.Logger.Debug(string.Format("Relinking Task Link task:{0} keydate:{1}", taskId, info.ID));
                                IgnoreSync[taskId] = info;
                                DeleteTaskId(taskId);
                                newTask.ID = taskId;
                                Session.CreateReminder(ref newTask, userInfo, true);
                                SaveTaskId(info.ID, newTask.ID, info.FKID);
                                DataDriven.IDataDrivenInfo val = null;
                                IgnoreSync.TryRemove(taskId, out val);
                            }
                            else
                            {
                                CMSLogger.Logger.Debug(string.Format("Updating Task Link task:{0} keydate:{1}", taskId, info.ID));

                                var taskInfo = reminders[taskId] as ReminderInfo;
                                // Deleting and reinserting the link sets fk_fkid to the record's
                                // current FKID, for example after the record moved to another
                                // parent.
                                DeleteTaskId(info.ID, taskInfo.ID);
                                SaveTaskId(info.ID, taskInfo.ID, info.FKID);

                                long val = 0;
                                // The update is skipped when VerifyInfoExists left a timestamp for
                                // this task, or when user, name, status, due time and message all
                                // match. The link has already been refreshed either way.
                                if (TaskUpdateTimestamp.TryRemove(taskInfo.ID, out val) || (taskInfo.ToUser.ID == newTask.ToUser.ID && taskInfo.Name == newTask.Name && taskInfo.Status == newTask.Status
                                    && taskInfo.When == newTask.When && taskInfo.MessageBody == newTask.MessageBody))
                                    continue;

                                taskInfo.ToUser = newTask.ToUser;
                                taskInfo.Name = newTask.Name;
                                // The due time is stored as local time; only a UTC value is
                                // converted.
                                taskInfo.When = newTask.When.Kind == DateTimeKind.Utc ? DateTimeUtil.ToLocalDt(newTask.When) : newTask.When;
                                taskInfo.MessageBody = newTask.MessageBody;
                                taskInfo.Status = newTask.Status;
                                taskInfo.KeyDate = true;

                                IgnoreSync[taskInfo.ID] = info;
                                Session.UpdateReminder(taskInfo, userInfo);
                                DataDriven.IDataDrivenInfo val2 = null;
                                IgnoreSync.TryRemove(taskInfo.ID, out val2);
                            }
                        }
                    }
                    catch (Exception er)
                    {
                        // Errors are caught per attribute, so one bad attribute does not stop the
                        // others or the purge.
                        Util.CMSLogger.Logger.Error(er);
                    }

                }
            }

            CMSLogger.Logger.Debug(string.Format("Purging Orphan Key Dates Tasks for {0}:{1}", ddInfo.ID, ddInfo.ModelId));

            // Remove any old tasks
            try {
                // Deletes every reminder still in the snapshot. Null entries returned by
                // GetReminders are skipped.
                foreach (var fkid in foundTasks.Keys)
                {
                    if (foundTasks[fkid].Count == 0)
                        continue;
                    var reminders = Session.GetReminders(foundTasks[fkid].ToArray());
                    foreach (var reminder in reminders.Values)
                    {
                        if (reminder != null)
                            Session.DeleteReminder(reminder as ReminderInfo, false, userInfo);
                    }
                }
            }
            catch (Exception er)
            {
                Util.CMSLogger.Logger.Error(er);
            }
        }

        /// <summary>
        /// Decides whether the attribute holds only a date. No UI control means date only, and any
        /// "timeformat" means it has a time. A "dateformat" has a time if it contains hh (in any
        /// case), mm, ss or tt; mm, ss and tt are matched case-sensitively. So "dd/MM/yyyy" gives
        /// true and "dd/MM/yyyy HH:mm" gives false.
        /// </summary>
        public static bool DateOnly(DataDriven.IDataDrivenAttribute attribute)
        {
            if (attribute.Model.UiControl == null)
                return true;
            else if (attribute.Model.UiControl.Attributes.ContainsKey("timeformat"))
                return false;
            else if (attribute.Model.UiControl.Attributes.ContainsKey("dateformat"))
            {
                var dateFormat = attribute.Model.UiControl.Attributes["dateformat"].ToString();
                return (dateFormat.IndexOf("hh", StringComparison.CurrentCultureIgnoreCase) == -1 && dateFormat.IndexOf("mm") == -1 && dateFormat.IndexOf("ss") == -1 && dateFormat.IndexOf("tt") == -1);
            }

            return true;
        }

        /// <summary>
        /// Shifts dateTime by interval units, where a negative interval moves it earlier. For
        /// example, 3 with Week adds 21 days, and -2 with Business Day goes back two working days
        /// through DateTimeUtil. A null or empty unit returns the current time and ignores
        /// dateTime. "Now" and any unknown unit return dateTime unchanged.
        /// </summary>
        private DateTime GetDueTime(DateTime dateTime, string unit, int interval)
        {
            if (String.IsNullOrEmpty(unit))
                return DateTime.Now;

            switch (unit)
            {
                case ScheduleTaskHook.MINUTE:
                    return dateTime.AddMinutes(interval);
                case ScheduleTaskHook.HOUR:
                    return dateTime.AddHours(interval);
                case ScheduleTaskHook.DAY:
                    return dateTime.AddDays(interval);
                case ScheduleTaskHook.BUSINESSDAY:
                    return DateTimeUtil.AddWorkingDays(dateTime, Convert.ToInt32(interval));
                case ScheduleTaskHook.WEEK:
                    return dateTime.AddDays(Convert.ToInt32(interval) * 7);
                case ScheduleTaskHook.MONTH:
                    return dateTime.AddMonths(Convert.ToInt32(interval));
                case ScheduleTaskHook.YEAR:
                    return dateTime.AddYears(Convert.ToInt32(interval));
                case ScheduleTaskHook.NOW:
                    break;
            }
            return dateTime;
        }

        private List<int> FindTaskIdsByFKID(int fkid)
        {
            List<int> ids = new List<int>();

            // -1, the column's default value, means no parent, so nothing is queried.
            if (fkid == -1)
                return ids;

            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("SELECT [fk_task_id] FROM [InfoScheduledTask] WHERE [InfoScheduledTask].[fk_fkid]={0}", fkid), conn))
                {
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        ids.Add((int)reader["fk_task_id"]);
                    }
                    reader.Close();
                    cmd.Connection.Close();
                }
            }

            return ids;
        }

        /// <summary>
        /// Returns the task linked to the key-date record, or INVALID_ID when there is no link. If
        /// several rows exist, the first one read wins.
        /// </summary>
        private int FindTaskId(int infoId)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("SELECT [fk_task_id] FROM [InfoScheduledTask] WHERE [InfoScheduledTask].[fk_info_id]={0}", infoId), conn))
                {
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    int id = reader.Read() ? (int)reader["fk_task_id"] : InfoBase.INVALID_ID;
                    reader.Close();
                    cmd.Connection.Close();
                    return id;
                }
            }
        }


        /// <summary>
        /// Ensures the table exists, then inserts one link row. Because fk_task_id is the primary
        /// key, a task that already has a link makes the insert throw to the caller.
        /// </summary>
        public static void _SaveTaskId(int infoId, int taskId, int fkid)
        {
            ValidateDatabase();
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("INSERT INTO [InfoScheduledTask] ([fk_info_id], [fk_task_id], [fk_fkid]) VALUES ({0}, {1}, {2})", infoId, taskId, fkid), conn))
                {
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        private void SaveTaskId(int infoId, int taskId, int fkid)
        {
            _SaveTaskId(infoId, taskId, fkid);
        }

        private void DeleteTaskId(int infoId, int taskId, int fkid)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("DELETE FROM [InfoScheduledTask] WHERE [fk_info_id]={0} AND [fk_task_id]={1} AND [fk_fkid]={2}", infoId, taskId, fkid), conn))
                {
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Removes every link row for the task, whatever record it points to.
        /// </summary>
        private void DeleteTaskId(int taskId)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("DELETE FROM [InfoScheduledTask] WHERE [fk_task_id]={0}", taskId), conn))
                {
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Removes only the link between this record and this task.
        /// </summary>
        private void DeleteTaskId(int infoId, int taskId)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("DELETE FROM [InfoScheduledTask] WHERE [fk_info_id]={0} AND [fk_task_id]={1}", infoId, taskId), conn))
                {
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }



        private void SetTaskId(int infoId, int taskId, int fkid)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("UPDATE [InfoScheduledTask] SET [fk_task_id]={0}, [fk_fkid]={1} WHERE [fk_info_id]={2}", taskId, fkid, infoId), conn))
                {
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }
        /// <summary>
        /// Looks up a key ignoring case; keys that were never registered give false.
        /// </summary>
        public static bool IgnoreFormatter(string key)
        {
            return ScheduleTaskHook.IgnoreFormatters.ContainsKey(key) ? ScheduleTaskHook.IgnoreFormatters[key] : false;
        }
        private static ConcurrentDictionary<string, bool> IgnoreFormatters = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Syncs the new entity's key dates. Errors are logged, and the hook always returns true.
        /// </summary>
        public bool PostCreateHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            try
            {
                ScheduleTasks(ddInfo, userInfo, DateTime.Now.Ticks);
            }
            catch (Exception er)
            {
                Util.CMSLogger.Logger.Error(er);
            }
            return true;
        }

        /// <summary>
        /// Records the time of the update, which lets PostUpdateHook sync the record's key dates.
        /// </summary>
        public bool PreUpdateHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            CanPostUpdate[ddInfo.ID] = DateTime.Now.Ticks;
            return true;
        }

        /// <summary>
        /// Syncs only when PreUpdateHook recorded this entity. TryRemove consumes the entry, so
        /// each pre/post pair syncs once, and a second PostUpdateHook without a new PreUpdateHook
        /// does nothing.
        /// </summary>
        public bool PostUpdateHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            try
            {
                long time = 0;
                if (!CanPostUpdate.TryRemove(ddInfo.ID, out time))
                    return true;


                ScheduleTasks(ddInfo, userInfo, time);
            }
            catch (Exception er)
            {
                Util.CMSLogger.Logger.Error(er);
            }
            return true;
        }



        /// <summary>
        /// The delete, archive and reactivate hooks only return true; none of them change linked
        /// reminders or link rows.
        /// </summary>
        public bool PreDeleteHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PostDeleteHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreArchiveHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PostArchiveHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreReactivateHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PostReactivateHook(DataDriven.IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }
        #endregion
    }
}
