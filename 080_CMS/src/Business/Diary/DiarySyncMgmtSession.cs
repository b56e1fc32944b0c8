/*
 * Links items in an external calendar application to server-side reminders, appointments and
 * contacts, and creates, updates, finds and deletes those link records. The link records
 * themselves are read and written through the DiarySyncDataSession singleton. The entities are
 * created or updated through the reminder session, a calendar session resolved on each call, or
 * the data-driven entity session. ComponentStartupPhase2 must run before any reminder work,
 * because it fills the reminderSession field that those paths call through. The batch methods
 * handle each item on its own: a failing item is logged and left out of the result, and only
 * failures outside that per-item handling become a CMSException. DiaryEntityHelper maps
 * DiaryEntity values to and from the string constants declared on the session class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Reminder;
using CMS.Config;
using CMS.Util;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Data.Diary;
using CMS.Data.Reminder;
using CMS.Diary.Calendar.Shared;
using CMS.Business.DataDriven;

namespace CMS.Business.Diary {
    /// <summary>
    /// Represents a group of CMS objects that relate to the outlook and CMS Reminder, Appointment and Contact syncing.
    /// </summary>
    public class DiarySyncMgmtSession : AMgmtSession, IDiarySyncMgmtSession {
        #region Constractors

        /// <summary>
        /// Names for the three entity kinds. DiaryEntityHelper converts DiaryEntity values to and
        /// from these strings and matches them case-insensitively when parsing, so changing a value
        /// changes which input strings resolve to each kind.
        /// </summary>
        public const string REMINDER = "Reminder";
        public const string APPOINTMENT = "Appointment";
        public const string CONTACT = "Contact";

        /// <summary>
        /// Null until ComponentStartupPhase2 resolves it. Reminder items passed to
        /// CreateDiaryEntries or UpdateDiaryEntries before then fail, and are logged and skipped;
        /// GetUnSynchronised for reminders throws FindException instead.
        /// </summary>
        private ReminderMgmtSession reminderSession = null;
        private DiaryEntryMgmtSession appointmentSession = null;

        private DiarySyncDataSession diarySyncDataSession = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DiarySyncMgmtSession() {
        }
        #endregion



        /// <summary>
        /// IComponentMgmt.Name
        /// </summary>
        public override string Name {
            get { return "DiarySyncMgmtSession"; }
        }
        /// <summary>
        /// IComponentMgmt.ComponentStartupPhase1
        /// </summary>
        public override bool ComponentStartupPhase1() {
            // Phase 1 has nothing to prepare and always reports success; the lookups of
            // collaborating sessions all happen in phase 2.
            return true;
        }
        /// <summary>
        /// IComponentMgmt.ComponentStartupPhase2
        /// </summary>
        public override bool ComponentStartupPhase2() {
            // Caches the data-session singleton and resolves the reminder and diary-entry sessions
            // by type and registered name. The explicit casts throw InvalidCastException if the
            // resolver hands back an object of another type.
            diarySyncDataSession = DiarySyncDataSession.Instance;
            reminderSession = (ReminderMgmtSession)SessionResolver.Resolve(typeof(ReminderMgmtSession), "ReminderMgmtSession");
            appointmentSession = (DiaryEntryMgmtSession)SessionResolver.Resolve(typeof(DiaryEntryMgmtSession), "DiaryEntryMgmtSession");
            return true;
        }

        /// <summary>
        /// True if the function is enabled i.e. if the right applications are present
        /// </summary>
        public bool Enabled {
            get {
                // Read from configuration on every access rather than stored in this class, with
                // true passed as the second argument.
                return CMSConfigurationSettings.GetConfigBoolean("cms.diarysync.enabled",true);
            }
        }

        /// <summary>
        /// Returns the server entity id linked to an external id. IsCurrentlySynched(string) makes
        /// the same lookup and treats -1 as "no link".
        /// </summary>
        public int GetEvolveTaskId(string outlookId) {
            return DiarySyncDataSession.Instance.GetDiaryEntityId(outlookId);
        }

        /// <summary>
        /// Reverse of GetEvolveTaskId: returns the external id for a server entity id.
        /// IsCurrentlySynched(int) treats a null or empty result from the same call as not linked.
        /// </summary>
        public string GetOutlookId(int evolveId) {
            return DiarySyncDataSession.Instance.GetOutlookId ( evolveId);
        }

        /// <summary>
        /// Any result other than -1 counts as linked, so 0 or any positive id returns true. The int
        /// overload below checks the opposite direction.
        /// </summary>
        public bool IsCurrentlySynched(string outlookId) {
            int diaryEntityId = DiarySyncDataSession.Instance.GetDiaryEntityId(outlookId);
            return (diaryEntityId != -1);
        }
        #region Create
        /// <summary>
        /// Allows Diary entities to be synchronised with external applications.
        /// </summary>
        /// <param name="syncInfoList">List containing Business.Diary.DTO.DiarySyncInfo objects</param>
        /// <returns>Iterator with DiarySyncInfo objects that have been synchronised</returns>
        public DiarySyncIterator CreateDiarySync(List<DiarySyncInfo> syncInfoList) {
            // The null check sits before the try, so this ArgumentException reaches the caller as
            // it is instead of being wrapped in CMSException.
            if (syncInfoList == null) { throw new ArgumentException("CreateDiarySync arraylist cannot be null"); }
            try {
                // Only records that were stored successfully are collected here. The returned
                // iterator is the caller's only way to tell which inputs were persisted.
                ArrayList list = new ArrayList();
                foreach (Object o in syncInfoList) {
                    DiarySyncInfo diarySyncInfo = o as DiarySyncInfo;
                    // With a List<DiarySyncInfo> argument, only a null element can fail the
                    // as-cast. Such elements are logged as warnings and skipped.
                    if (diarySyncInfo == null) { CMSLogger.Logger.Warn("Cannot create diary sync info as it is null or the incorrect type."); continue; }

                    try {
                        DiarySyncDataSession.Instance.CreateDiarySync(diarySyncInfo);
                    }
                    catch (Exception ex) {
                        // A failed insert is logged, and that record is left out of the result
                        // while the loop carries on. For example, if the second of three records
                        // throws, the iterator holds the first and third.
                        CMSLogger.Logger.Error("Failed to create diary sync info in the database - " + diarySyncInfo.ToString(), ex);
                        continue;
                    }

                    list.Add(diarySyncInfo);
                }

                return new DiarySyncIterator(list);
            }
            catch (Exception ex) {
                // Reached only when something outside the per-item handling throws, such as
                // building the iterator. The original exception is logged and the caller sees only
                // a new CMSException.
                CMSLogger.Logger.Error( ex);
                throw new CMSException("DiarySyncMgmtSession: Failed to Create Diary Sync");
            }
        }

        /// <summary>
        ///  Synchronises client outlook entries with evolve entries
        /// </summary>
        /// <param name="diarySyncToDiaryEntry">Diary sync info and corresponding Diary Entry Info</param>
        /// <param name="userInfo">User info</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="diarySyncToDiaryEntry"/> is null or if <paramref name="userInfo"/> is null.
        /// </exception>  
        /// <exception cref="CMSException">
        /// Thrown if any <paramref name="diarySyncToDiaryEntry"/> could not be synchronised an exception indicating they could not be synchronised.
        /// </exception>        
        public DiarySyncIterator CreateDiaryEntries(Dictionary<DiarySyncInfo, IInfo> diarySyncToDiaryEntry, IUserInfo userInfo) {
            // Both arguments are checked before the try, so ArgumentNullException reaches the
            // caller rather than being wrapped in CMSException.
            if (diarySyncToDiaryEntry == null) {
                throw new ArgumentNullException("CreateDiaryEntries- refToDiaryEntry cannot be null");
            }
            if (userInfo == null) {
                throw new ArgumentNullException("CreateDiaryEntries- userInfo cannot be null");
            }
            try {
                var dateTime = DateTime.Now;
                var list = new ArrayList();
                // Each key is a link record and its value is the entity to create. The runtime
                // type of the value picks the branch: ReminderInfo,
                // AppointmentToExceptionCollection, or a data-driven info whose model id is the
                // contact model. Any other value is logged and skipped.
                foreach (var entry in diarySyncToDiaryEntry.Keys) {
                    var diarySyncInfo = entry;
                    if (diarySyncInfo == null) {
                        CMSLogger.Logger.Error("CreateDiaryEntries: diarySyncInfo is null or of the incorrect type. Ignoring.");
                        continue;
                    }
                    try {
                        var object1 = diarySyncToDiaryEntry[diarySyncInfo];
                        if (object1 is ReminderInfo) {
                            var reminderInfo = object1 as ReminderInfo;
                            // CreateReminder takes the info by ref, so reminderInfo may now refer
                            // to a different instance. An ID still equal to InfoBase.INVALID_ID
                            // means nothing was stored, and no link is written.
                            reminderSession.CreateReminder(ref reminderInfo, userInfo);
                            if (reminderInfo.ID == InfoBase.INVALID_ID) {
                                CMSLogger.Logger.Error("ReminderInfo id is invalid so skipping.");
                                continue;
                            }
                            // Completes the link record: the server id, the entity kind, and the
                            // requesting user, which overrides any UserId the caller set.
                            // LocalSyncDate is set to the stored last-modified time, the reference
                            // point for "updated since the last sync".
                            diarySyncInfo.DiaryEntityId = reminderInfo.ID;
                            diarySyncInfo.DiaryEntity = DiaryEntity.REMINDER;
                            diarySyncInfo.UserId = userInfo.ID;
                            diarySyncInfo.LocalSyncDate = reminderInfo.LastModifiedDate;
                        }
                        else if (object1 is AppointmentToExceptionCollection) {
                            // The calendar session is resolved by interface and name each time
                            // this branch runs, not cached at startup like the reminder session.
                            var calSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                            var entryCollection = object1 as AppointmentToExceptionCollection;
                            // Before creation, the appointment is stamped with the requesting user
                            // as creator and placed in that user's default calendar, replacing any
                            // values the caller supplied.
                            entryCollection.Appointment.CreatorId = userInfo.ID;
                            entryCollection.Appointment.CalendarId = calSession.GetDefaultCalendarIdForUser(userInfo.ID);
                            var appointmentCollection = calSession.CreateAppointment(entryCollection.Appointment,
                                null);
                            if (appointmentCollection.Appointment.ID == InfoBase.INVALID_ID) {
                                CMSLogger.Logger.Error("DiaryEntryInfo id is invalid so skipping.");
                                continue;
                            }
                            // The created appointment replaces the one in the collection before
                            // the collection's ID is read for the link and its ModifiedDate
                            // becomes LocalSyncDate.
                            entryCollection.Appointment = appointmentCollection.Appointment;
                            diarySyncInfo.DiaryEntityId = entryCollection.ID;
                            diarySyncInfo.DiaryEntity = DiaryEntity.APPOINTMENT;
                            diarySyncInfo.UserId = userInfo.ID;
                            diarySyncInfo.LocalSyncDate = entryCollection.Appointment.ModifiedDate;
                        }
                        else if (object1 is IDataDrivenInfo && string.Compare((object1 as IDataDrivenInfo).Model.ID,
                                     KnownDataDrivenEntities.CONTACT) == 0) {
                            var contactInfo = object1 as IDataDrivenInfo;
                            // Create can signal failure either by returning false or by leaving
                            // the id invalid. In both cases the item is skipped without writing a
                            // link.
                            if (!EntityUtil.Instance.Session.Create(ref contactInfo) ||
                                contactInfo.ID == InfoBase.INVALID_ID) {
                                CMSLogger.Logger.Error("ContactInfo id is invalid so skipping.");
                                continue;
                            }
                            diarySyncInfo.DiaryEntityId = contactInfo.ID;
                            diarySyncInfo.DiaryEntity = DiaryEntity.CONTACT;
                            diarySyncInfo.UserId = userInfo.ID;
                            diarySyncInfo.LocalSyncDate = EntityUtil.LastModifiedDate(contactInfo);
                        }
                        else {
                            CMSLogger.Logger.Error("Unknown diary entity type found. Skipping");
                            continue;
                        }
                        // A link is written only for a positive entity id, so an id of 0 or below
                        // skips the item even when its branch accepted it.
                        if (diarySyncInfo == null || diarySyncInfo.DiaryEntityId <= 0)
                            continue;
                        //Save the diary sync info
                        DiarySyncDataSession.Instance.CreateDiarySync(diarySyncInfo);
                        // The record joins the result only after CreateDiarySync returns. If the
                        // link insert throws after the entity was created, the item is logged and
                        // omitted, and this method does not remove the entity it just created.
                        list.Add(diarySyncInfo);
                    }
                    catch (Exception ex) {
                        // Any exception for one item is logged and the loop moves on without
                        // rethrowing. An item's absence from the returned iterator is the only
                        // sign that it failed.
                        CMSLogger.Logger.Error("Failed to create diary entry.", ex);
                    }
                }
                return new DiarySyncIterator(list);
            }
            catch (Exception ex) {
                // Only failures outside the per-item handling reach here. They are logged and
                // replaced by a CMSException.
                CMSLogger.Logger.Error(ex);
                throw new CMSException("DiarySyncMgmtSession: Failed to Create Diary Entries");
            }
        }

        #endregion



        #region Update
        /// <summary>
        /// Updates changed syncInfos' LocalSyncDate attribute
        /// in the cms server database.
        /// </summary>
        /// <param name="syncInfoList">List of DiarySyncInfo objects</param>
        /// <returns>Iterator with synchronised DiarySyncInfo</returns>
        public DiarySyncIterator UpdateSynchronisedDate(List<DiarySyncInfo> syncInfoList) {
            // Validated outside the try, as in CreateDiarySync, so a null list surfaces as
            // ArgumentException and not CMSException.
            if (syncInfoList == null) { throw new ArgumentException("UpdateDiarySync arraylist cannot be null"); }
            try {
                ArrayList list = new ArrayList();
                foreach (Object o in syncInfoList) {
                    DiarySyncInfo diarySyncInfo = o as DiarySyncInfo;
                    if (diarySyncInfo == null) { CMSLogger.Logger.Warn("Cannot update diary sync info as it is null or the incorrect type."); continue; }

                    try {
                        // Each record is written through UpdateLocalDiarySyncDate. A failure drops
                        // only that record from the returned iterator.
                        DiarySyncDataSession.Instance.UpdateLocalDiarySyncDate(diarySyncInfo);
                    }
                    catch (Exception ex) {
                        CMSLogger.Logger.Error("Failed to update diary sync info in the database - " + diarySyncInfo.ToString(), ex);
                        continue;
                    }

                    list.Add(diarySyncInfo);
                }

                return new DiarySyncIterator(list);
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error( ex);
                // Outer failures are logged and rethrown as CMSException, the original exception
                // being discarded.
                throw new CMSException("DiarySyncMgmtSession: Failed toUpdateSynchronisedDate");
            }
        }

        /// <summary>
        ///  Updates Evolve DiaryEntries from Outlook DiaryEntries
        /// </summary>
        /// <param name="diarySyncToDiaryEntry">Diary sync info and corresponding Diary Entry Info</param>
        /// <param name="userInfo">User info</param>
        /// <returns>Updated diary entries</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="diarySyncToDiaryEntry"/> is null or if <paramref name="userInfo"/> is null.
        /// </exception>  
        /// <exception cref="CMSException">
        /// Thrown if any <paramref name="diarySyncToDiaryEntry"/> could not be synchronised an exception indicating they could not be synchronised.
        /// </exception>         
        public Dictionary<DiarySyncInfo, IInfo> UpdateDiaryEntries(Dictionary<DiarySyncInfo, IInfo> diarySyncToDiaryEntry, IUserInfo userInfo) {
            // Checked before the try, so these ArgumentNullExceptions reach the caller unwrapped.
            if (diarySyncToDiaryEntry == null) {
                throw new ArgumentNullException("UpdateDiaryEntries - refToDiaryEntry cannot be null");
            }
            if (userInfo == null) {
                throw new ArgumentNullException("UpdateDiaryEntries- userInfo cannot be null");
            }

            try {

                // Groups the input by the UserId already on each key, not by userInfo, so that the
                // link table is read once per user. For example, keys with UserIds 7, 7, 9, 7, 9
                // form two groups and lead to two GetDiaryEntityLinks calls.
                Dictionary<int, Dictionary<DiarySyncInfo, IInfo>> userToSyncInfos = new Dictionary<int, Dictionary<DiarySyncInfo, IInfo>>();
                foreach (DiarySyncInfo diarySyncInfo in diarySyncToDiaryEntry.Keys) {
                    if (!userToSyncInfos.ContainsKey(diarySyncInfo.UserId)) {
                        userToSyncInfos[diarySyncInfo.UserId] = new Dictionary<DiarySyncInfo, IInfo>();
                    }
                    userToSyncInfos[diarySyncInfo.UserId][diarySyncInfo] = diarySyncToDiaryEntry[diarySyncInfo];
                }
                // Maps each updated link record to the entity as saved on the server. Skipped or
                // failed items are absent from it.
                var syncToInfo = new Dictionary<DiarySyncInfo, IInfo>();
                //Get outlook entity references -> evolve entity ids
                //Then update
                foreach (int userId in userToSyncInfos.Keys) {
                    //We need external ref -> evolve entity id
                    Dictionary<string, int> extRef2EntityId = DiarySyncDataSession.Instance.GetDiaryEntityLinks(userId);
                    foreach (Object o in userToSyncInfos[userId].Keys) {
                        DiarySyncInfo diarySyncInfo = o as DiarySyncInfo;
                        if (diarySyncInfo == null) {
                            CMSLogger.Logger.Error("UpdateDiaryEntries: diarySyncInfo is null or of the incorrect type. Ignoring.");
                            continue;
                        }
                        try {
                            // An external reference with no link for the key's user, or with a
                            // negative linked id, is warned about and skipped; unmatched
                            // references are never created here. A null ExternalReference makes
                            // ContainsKey throw, and the per-item handler logs it.
                            if (!extRef2EntityId.ContainsKey(diarySyncInfo.ExternalReference) || extRef2EntityId[diarySyncInfo.ExternalReference] < 0) {
                                CMSLogger.Logger.Warn("Failed to retrieve diary entry id for external ref-" + diarySyncInfo.ExternalReference);
                                continue;
                            }
                            IInfo info = null;
                            int evolveEntityId = extRef2EntityId[diarySyncInfo.ExternalReference];

                            Object object1 = userToSyncInfos[userId][diarySyncInfo];

                            if (object1 is ReminderInfo) {
                                ReminderInfo reminderInfo = object1 as ReminderInfo;
                                // The stored reminder is loaded directly by the linked id. Only
                                // the fields copied by UpdateExistingReminder are then
                                // overwritten, so every other stored value survives the sync.
                                ReminderInfo existingReminderInfo =
                                    ReminderDataSession.Instance.FindByPrimaryKey(evolveEntityId);
                                if (existingReminderInfo == null) {
                                    CMSLogger.Logger.Error(string.Format(
                                        "Could not find existing ReminderInfo {0} for update. Skipping", evolveEntityId));
                                    continue;
                                }

                                UpdateExistingReminder(ref existingReminderInfo, reminderInfo);
                                // UpdateReminder returns the saved reminder. Its LastModifiedDate
                                // becomes the new LocalSyncDate, and it is the object placed in
                                // the result.
                                existingReminderInfo = reminderSession.UpdateReminder(existingReminderInfo, userInfo);
                                diarySyncInfo.DiaryEntity = DiaryEntity.REMINDER;
                                diarySyncInfo.LocalSyncDate = existingReminderInfo.LastModifiedDate;
                                info = existingReminderInfo;
                            }
                            else if (object1 is AppointmentToExceptionCollection) {
                                AppointmentToExceptionCollection entryCollection = object1 as AppointmentToExceptionCollection;
                                var calSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                                // Same pattern for appointments: load the stored appointment by
                                // linked id through the calendar session, copy the incoming fields
                                // onto it, then save it.
                                IDiaryAppointment existingAppointmentInfo = calSession.GetAppointmentById(evolveEntityId);
                                if (existingAppointmentInfo == null) {
                                    CMSLogger.Logger.Error("Could not find existing DiaryEntryInfo for update. Skipping");
                                    continue;
                                }
                                UpdateExistingAppointment(ref existingAppointmentInfo, entryCollection.Appointment);

                                var updateResult = calSession.UpdateAppointment(existingAppointmentInfo,
                                    null);

                                // The appointment returned by UpdateAppointment replaces the local
                                // reference, so both the result and LocalSyncDate reflect what was
                                // actually saved.
                                existingAppointmentInfo = updateResult.Appointment;
                                diarySyncInfo.DiaryEntity = DiaryEntity.APPOINTMENT;
                                diarySyncInfo.LocalSyncDate = updateResult.Appointment.ModifiedDate;
                                info = existingAppointmentInfo;
                            }
                            else if (object1 is IDataDrivenInfo && (object1 as IDataDrivenInfo).ModelId == KnownDataDrivenEntities.CONTACT) {
                                IDataDrivenInfo contactInfo = object1 as IDataDrivenInfo;
                                // The stored contact is fetched by the contact model and the
                                // linked id. A null result skips the item without touching the
                                // link.
                                IDataDrivenInfo existingContactInfo =
                                    EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, evolveEntityId);
                                if (existingContactInfo == null) {
                                    CMSLogger.Logger.Error("Could not find existing ContactInfo for update. Skipping");
                                    continue;
                                }
                                UpdateExistingContact(ref existingContactInfo, contactInfo);
                                // Update takes the contact by ref, so existingContactInfo may
                                // refer to the saved instance by the time its "entities" attribute
                                // is read below.
                                EntityUtil.Instance.Session.Update(ref existingContactInfo);
                                diarySyncInfo.DiaryEntity = DiaryEntity.CONTACT;
                                // A contact's LocalSyncDate comes from the first item of its
                                // "entities" one-to-many attribute, through GetModifiedDate. If
                                // that collection is missing or empty, LocalSyncDate keeps
                                // whatever the caller's record held.
                                OneToManyCollection collection = existingContactInfo["entities"].Value as OneToManyCollection;
                                if (collection != null && collection.Count > 0) {
                                    diarySyncInfo.LocalSyncDate = GetModifiedDate(collection[0]);
                                }
                                info = existingContactInfo;
                            }
                            else {
                                CMSLogger.Logger.Error("Unknown diary entity type found. Skipping");
                                continue;
                            }
                            // After any branch, UserId is overwritten with the requesting user and
                            // DiaryEntityId with the saved entity's id, and then the sync date is
                            // persisted. The item enters the result only if that write succeeds.
                            diarySyncInfo.UserId = userInfo.ID;
                            diarySyncInfo.DiaryEntityId = info.ID;
                            DiarySyncDataSession.Instance.UpdateLocalDiarySyncDate(diarySyncInfo);
                            syncToInfo[diarySyncInfo] = info;
                        }
                        catch (Exception ex) {
                            // Per-item failures, including a missing contact name collection
                            // thrown from UpdateExistingContact, are logged and do not stop the
                            // remaining items.
                            CMSLogger.Logger.Error("Failed to update diary entry.", ex);
                        }
                    }
                }
                return syncToInfo;
            }
            catch (Exception ex) {
                // Reached only for failures outside the per-item handling. They are logged and
                // rethrown as CMSException.
                CMSLogger.Logger.Error(ex);
                throw new CMSException("DiarySyncMgmtSession: Failed UpdateDiaryEntries");
            }
        }

        /// <summary>
        /// Get the modified date from a contact info.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private DateTime GetModifiedDate(IDataDrivenInfo info) {
            // Returns the value of the first attribute, in attribute order, whose model carries
            // the role "modifieddate", compared case-insensitively. The value is unboxed to
            // DateTime, so a null or non-DateTime value throws and is caught below.
            try {
                foreach (IDataDrivenAttribute attr in info.Attributes) {
                    string[] roles = EntityUtil.GetRoles(attr.Model);
                    foreach (string role in roles) {
                        if (string.Compare(role, "modifieddate", true) == 0) {
                            return (DateTime)attr.Value;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Errors are logged and swallowed. Callers receive DateTimeUtil.MIN_VALUE both
                // when no attribute has the role and when reading failed, and cannot tell the two
                // apart.
                CMSLogger.Logger.Error(ex);
            }
            return DateTimeUtil.MIN_VALUE;
        }

        #endregion



        #region Delete
        /// <summary>
        /// Deletes diary sync info that has been deleted on the client
        /// from the cms server database.
        /// </summary>
        /// <param name="syncInfoList">List of DiarySyncInfo objects</param>
        /// <returns>Iterator with DiarySyncInfo that has been deleted</returns>
        public DiarySyncIterator DeleteDiarySync(List<DiarySyncInfo> syncInfoList) {
            // Checked outside the try, so a null list reaches the caller as ArgumentException.
            if (syncInfoList == null) { throw new ArgumentException("DeleteDiarySync arraylist cannot be null"); }
            try {
                ArrayList list = new ArrayList();
                foreach (Object o in syncInfoList) {
                    DiarySyncInfo diarySyncInfo = o as DiarySyncInfo;
                    if (diarySyncInfo == null) { CMSLogger.Logger.Warn("Cannot delete diary sync info as it is null or the incorrect type."); continue; }

                    try {
                        // Only the link record is removed. No reminder, appointment or contact is
                        // deleted by this method.
                        DiarySyncDataSession.Instance.DeleteDiarySync(diarySyncInfo);
                    }
                    catch (Exception ex) {
                        CMSLogger.Logger.Error("Failed to delete diary sync info in the database - " + diarySyncInfo.ToString(), ex);
                        continue;
                    }

                    list.Add(diarySyncInfo);
                }

                return new DiarySyncIterator(list);
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error( ex);
                throw new CMSException("DiarySyncMgmtSession: Failed DeleteDiarySync");
            }
        }



        #endregion



        #region Find
        /// <summary>
        /// Finds All unsynchronised diary entries for a userId, diaryEntity type
        /// and a date within which the diary entry times fall.
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="diaryEntity">Diary entity type</param>
        /// <param name="fromDate">Date base for find</param>
        /// <returns>List of unsynched diary entries</returns>
        public List<IInfo> GetUnSynchronised(int userId, DiaryEntity diaryEntity, DateTime fromDate) {
            try {
                // Stays null for a DiaryEntity value the switch does not handle, so callers must
                // expect a null list. Only the appointment branch passes fromDate; reminders and
                // contacts are looked up by user id alone.
                List<IInfo> entries = null;
                switch (diaryEntity) {
                    case DiaryEntity.REMINDER:
                        entries = reminderSession.GetUnSynchronisedReminders(userId);
                        break;
                    case DiaryEntity.APPOINTMENT:
                        var calSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                        entries = calSession.GetUnSynchronisedAppointments(userId, fromDate);
                        break;
                    case DiaryEntity.CONTACT:
                        entries = DiarySyncDataSession.Instance.FindUnSynchronisedContacts(userId);
                        break;
                }
                return entries;
            }
            catch (Exception ex) {
                // Logged and rethrown as FindException, unlike the create, update and delete
                // methods, which raise CMSException.
                CMSLogger.Logger.Error("Failed to find unsynchronised infos for diaryentity=" + diaryEntity.ToString(), ex);
                throw new FindException("Failed to find unsychronised diary entries on server");
            }
        }

        /// <summary>
        /// Finds dirty reminders for a given userid.  Reminders are considered 'dirty' if they have been updated on Evolve
        /// since the last sync date
        /// </summary>
        /// <param name="userId">User ID to find reminders for</param>
        /// <returns>Diary sync info containing the LastModified date for the Reminder/Task</returns>
        public List<DiarySyncInfo> GetDirtyReminders(int userId) {
            // Same query as GetDirtySynchronised with DiaryEntity.REMINDER, but data-layer
            // exceptions reach the caller unwrapped instead of as FindException.
            return DiarySyncDataSession.Instance.GetDirtyReminders(userId);
        }

        /// <summary>
        /// Finds dirty diary entities matching a userId, diaryEntity and date base. 
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="diaryEntity">Diary entity type</param>
        /// <param name="fromDate">From date</param>
        /// <returns>List of diary syncs containing basic info</returns>
        /// <remarks>Dirty Diary entries are those that have been updated in evolve or outlook after the last synchronisation date.</remarks>
        public List<DiarySyncInfo> GetDirtySynchronised(int userId, DiaryEntity diaryEntity, DateTime fromDate) {
            try {
                // Null for any DiaryEntity value not handled by the switch. None of the three
                // branches passes fromDate, because each dirty query takes only the user id.
                List<DiarySyncInfo> entries = null;
                switch (diaryEntity) {
                    case DiaryEntity.REMINDER:
                        entries = DiarySyncDataSession.Instance.GetDirtyReminders(userId);
                        break;
                    case DiaryEntity.APPOINTMENT:
                        entries = DiarySyncDataSession.Instance.GetDirtyAppointments(userId);
                        break;
                    case DiaryEntity.CONTACT:
                        entries = DiarySyncDataSession.Instance.GetDirtyContacts(userId);
                        break;
                }
                return entries;
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error("Failed to find dirty synchronised infos for diaryentity=" + diaryEntity.ToString(), ex);
                throw new FindException("Failed to find dirty sychronised diary entries on server");
            }
        }

        /// <summary>
        /// Finds diary reminder infos that are candidates for deletion
        /// </summary>
        /// <param name="userId">User id</param>
        /// <returns>Iterator containing diary sync infos</returns>
        public List<DiarySyncInfo> FindReminderDiarySyncForDeletion(int userId) {
            // Uses the current time as the date base. Apart from exception wrapping, this matches
            // FindDiarySyncForDeletion(userId, DiaryEntity.REMINDER, DateTime.Now).
            return DiarySyncDataSession.Instance.FindReminderDiarySyncForDeletion(userId, DateTime.Now);
        }

        /// <summary>
        /// Finds diary appointment infos that are candidates for deletion
        /// </summary>
        /// <param name="userId">User id</param>
        /// <returns>Iterator containing diary sync infos</returns>
        public List<DiarySyncInfo> FindAppointmentDiarySyncForDeletion(int userId) {
            // Appointment counterpart of the method above, with the current time as the date base
            // and no FindException wrapping.
            return DiarySyncDataSession.Instance.FindAppointmentDiarySyncForDeletion(userId, DateTime.Now);
        }


        /// <summary>
        /// Finds the diary sync info for contact evolve entries where the evolve task is
        /// no longer synchronised (i.e. the id does not exist in the Contact TABLE)
        /// </summary>
        /// <param name="userId">User id belonging to the sync infos to find.</param>
        /// <returns>Iterator containing diary sync infos</returns>
        public List<DiarySyncInfo> FindContactSyncForDeletion(int userId) {
            // The contact query takes no date base; it depends on the user id alone.
            return DiarySyncDataSession.Instance.FindContactDiarySyncForDeletion(userId);
        }

        /// <summary>
        /// Finds the diary sync info for all diary entities where the evolve entitiy
        /// is no longer synchronised (i.e. has been filtered out of synchronisation or deleted in evolve)
        /// </summary>
        /// <param name="userId">User id belonging to the sync infos to find.</param>
        /// <param name="diaryEntity">Diary entity type</param>
        /// <param name="fromDate">Date base.</param>
        /// <returns>Iterator containing diary sync infos</returns>
        public List<DiarySyncInfo> FindDiarySyncForDeletion(int userId, DiaryEntity diaryEntity, DateTime fromDate) {
            try {
                // Null for any DiaryEntity value not handled by the switch. The contact branch
                // ignores fromDate, while reminders and appointments pass it as the date base.
                List<DiarySyncInfo> entries = null;
                switch (diaryEntity) {
                    case DiaryEntity.REMINDER:
                        entries = DiarySyncDataSession.Instance.FindReminderDiarySyncForDeletion(userId, fromDate);
                        break;
                    case DiaryEntity.APPOINTMENT:
                        entries = DiarySyncDataSession.Instance.FindAppointmentDiarySyncForDeletion(userId, fromDate);
                        break;
                    case DiaryEntity.CONTACT:
                        entries = DiarySyncDataSession.Instance.FindContactDiarySyncForDeletion(userId);
                        break;
                }
                return entries;
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error("Failed to find diary syncs for deletion for diaryentity=" + diaryEntity.ToString(), ex);
                throw new FindException("Failed to find diary syncs for deletion on server");
            }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Builds DiarySyncInfo object from parameters
        /// </summary>
        /// <param name="diaryEntity">Diary entity type</param>
        /// <param name="diaryEntityId">Diary entity id</param>
        /// <param name="externalRef">External reference</param>
        /// <param name="userId">User id</param>
        /// <param name="localSyncDate">Local sync date</param>
        /// <param name="extSyncDate">External sync date</param>
        /// <returns>DiarySyncInfo</returns>
        private DiarySyncInfo BuildDiarySync(DiaryEntity diaryEntity, int diaryEntityId, string externalRef, int userId, DateTime localSyncDate, DateTime extSyncDate) {
            // Copies each argument onto a new DiarySyncInfo without validation, so invalid ids or
            // null references pass straight through.
            DiarySyncInfo syncInfo = new DiarySyncInfo();
            syncInfo.DiaryEntity = diaryEntity;
            syncInfo.DiaryEntityId = diaryEntityId;
            syncInfo.ExternalReference = externalRef;
            syncInfo.LocalSyncDate = localSyncDate;
            syncInfo.ExternalSyncDate = extSyncDate;
            syncInfo.UserId = userId;
            return syncInfo;
        }

        /// <summary>
        /// Updates an existing ReminderInfo/TaskInfo with values from a passed
        /// in ReminderInfo/TaskInfo.
        /// </summary>
        /// <param name="existingReminderInfo"></param>
        /// <param name="updatedReminderInfo"></param>
        private void UpdateExistingReminder(ref ReminderInfo existingReminderInfo, ReminderInfo updatedReminderInfo) {
            // Copies only these eight fields. Ids and last-modified data on the stored reminder
            // are kept, and the ref parameter is never reassigned, so changes land on the object
            // the caller passed.
            existingReminderInfo.FollowUpDueDate = updatedReminderInfo.FollowUpDueDate;
            existingReminderInfo.When = updatedReminderInfo.When;
            existingReminderInfo.Subject = updatedReminderInfo.Subject;
            existingReminderInfo.ToUser = updatedReminderInfo.ToUser;
            existingReminderInfo.FromUser = updatedReminderInfo.FromUser;
            existingReminderInfo.Status = updatedReminderInfo.Status;
            existingReminderInfo.FollowUp = updatedReminderInfo.FollowUp;
            existingReminderInfo.MessageBody = updatedReminderInfo.MessageBody;
        }

        /// <summary>
        /// Updates an existing entry with values from a passed in entry
        /// </summary>
        /// <param name="existingAppointmentInfo"></param>
        /// <param name="updatedAppointmentInfo"></param>
        private void UpdateExistingAppointment(ref IDiaryAppointment existingAppointmentInfo, IDiaryAppointment updatedAppointmentInfo) {
            // Copies the scalar fields, including CreatorId, from the incoming appointment. The
            // stored id and calendar are left as they were.
            existingAppointmentInfo.Subject = updatedAppointmentInfo.Subject;
            existingAppointmentInfo.StartDate = updatedAppointmentInfo.StartDate;
            existingAppointmentInfo.EndDate = updatedAppointmentInfo.EndDate;
            existingAppointmentInfo.Message = updatedAppointmentInfo.Message;
            existingAppointmentInfo.CreatorId = updatedAppointmentInfo.CreatorId;
            existingAppointmentInfo.FollowUp = updatedAppointmentInfo.FollowUp;
            existingAppointmentInfo.FollowUpReminder = updatedAppointmentInfo.FollowUpReminder;

            // If only the incoming appointment has a recurrence, an empty DiaryRecurrence is
            // created to copy into. If the incoming has none, the stored pattern is cleared. If
            // both have one, the stored instance is reused. For example, a stored weekly
            // appointment updated with a null pattern becomes non-recurring.
            if (existingAppointmentInfo.RecurrencePattern == null && updatedAppointmentInfo.RecurrencePattern != null) {
                existingAppointmentInfo.RecurrencePattern = new DiaryRecurrence();
            }
            else if (updatedAppointmentInfo.RecurrencePattern == null) {
                existingAppointmentInfo.RecurrencePattern = null;
            }

            // After the branches above, a non-null stored pattern implies the incoming pattern is
            // non-null as well, so these reads of updatedAppointmentInfo.RecurrencePattern cannot
            // meet a null.
            if (existingAppointmentInfo.RecurrencePattern != null) {
                existingAppointmentInfo.RecurrencePattern.DayNumber = updatedAppointmentInfo.RecurrencePattern.DayNumber;
                existingAppointmentInfo.RecurrencePattern.Duration = updatedAppointmentInfo.RecurrencePattern.Duration;
                existingAppointmentInfo.RecurrencePattern.Month = updatedAppointmentInfo.RecurrencePattern.Month;
                existingAppointmentInfo.RecurrencePattern.OccurrenceCount = updatedAppointmentInfo.RecurrencePattern.OccurrenceCount;
                existingAppointmentInfo.RecurrencePattern.Periodicity = updatedAppointmentInfo.RecurrencePattern.Periodicity;
                existingAppointmentInfo.RecurrencePattern.Range = updatedAppointmentInfo.RecurrencePattern.Range;
                existingAppointmentInfo.RecurrencePattern.RecurrenceEnd = updatedAppointmentInfo.RecurrencePattern.RecurrenceEnd;
                existingAppointmentInfo.RecurrencePattern.RecurrenceStart = updatedAppointmentInfo.RecurrencePattern.RecurrenceStart;
                existingAppointmentInfo.RecurrencePattern.RecurrenceType = updatedAppointmentInfo.RecurrencePattern.RecurrenceType;
                existingAppointmentInfo.RecurrencePattern.WeekDays = updatedAppointmentInfo.RecurrencePattern.WeekDays;
                existingAppointmentInfo.RecurrencePattern.WeekOfMonth = updatedAppointmentInfo.RecurrencePattern.WeekOfMonth;
            }
        }

        /// <summary>
        /// Updates an existing entry with values from a passed in entry
        /// </summary>
        /// <param name="existingContactInfo"></param>
        /// <param name="updatedContactInfo"></param>
        private void UpdateExistingContact(ref IDataDrivenInfo existingContactInfo, IDataDrivenInfo updatedContactInfo) {
            // Name of contact - update - get from data exchange info
            OneToManyCollection attr = updatedContactInfo["Contact Name"].Value as OneToManyCollection;
            // Uses element 0 of the "Contact Name" one-to-many collection on both contacts. A
            // missing attribute or empty collection throws here, and the caller's per-item handler
            // logs it.
            IDataDrivenInfo nameInfo = attr[0];
            OneToManyCollection attr2 = existingContactInfo["Contact Name"].Value as OneToManyCollection;
            IDataDrivenInfo nameInfo2 = attr2[0];
            // Title, first name and last name are copied across, and Type is forced to
            // "Individual" whatever the incoming contact held.
            nameInfo2["Title"].Value = nameInfo["Title"].Value;
            nameInfo2["First Name"].Value = nameInfo["First Name"].Value;
            nameInfo2["Last Name"].Value = nameInfo["Last Name"].Value;
            nameInfo2["Type"].Value = "Individual";

            // Category - update
            existingContactInfo.GetAttributeForRole("category").Value = updatedContactInfo.GetAttributeForRole("category").Value;
        }

         //Update last sync
        public void UpdateDiarySyncInfo(DiarySyncInfo syncInfo) {
            // Hands the record to the data session's UpdateDiarySyncInfo, a different call from
            // the UpdateLocalDiarySyncDate used by the batch methods, and without their logging or
            // exception wrapping.
            DiarySyncDataSession.Instance.UpdateDiarySyncInfo(syncInfo);
        }

        /// <summary>
        /// Looks up a link by user and server entity id. The overload below takes the external id
        /// instead and is chosen by argument type.
        /// </summary>
        public DiarySyncInfo GetSyncInfo(int userIOd, int evolveId) {
            return DiarySyncDataSession.Instance.GetSyncInfo(userIOd, evolveId);
        }

        public DiarySyncInfo GetSyncInfo(int userId, string outlookId) {
            return DiarySyncDataSession.Instance.GetSyncInfo(userId, outlookId);
        }
        
        /// <summary>
        /// A server id counts as linked when the reverse lookup returns a non-empty external id;
        /// null and "" both mean not linked.
        /// </summary>
        public bool IsCurrentlySynched(int evolveId) {
            return !String.IsNullOrEmpty(DiarySyncDataSession.Instance.GetOutlookId(evolveId));
        }

        #endregion Helper Functions
    }




    /// <summary>
    /// Two ResolveEntity overloads that are inverses of each other for the three known kinds,
    /// converting between DiaryEntity values and the session's string constants.
    /// </summary>
    public static class DiaryEntityHelper {

        /// <summary>
        /// An unrecognised enum value, such as an integer cast to DiaryEntity, throws CMSException
        /// rather than returning null.
        /// </summary>
        public static string ResolveEntity(DiaryEntity diaryEntity) {
            switch (diaryEntity) {
                case DiaryEntity.APPOINTMENT:
                    return DiarySyncMgmtSession.APPOINTMENT;
                case DiaryEntity.REMINDER:
                    return DiarySyncMgmtSession.REMINDER;
                case DiaryEntity.CONTACT:
                    return DiarySyncMgmtSession.CONTACT;
                default:
                    throw new CMSException("Unknown diary entity");
            }
        }

        /// <summary>
        /// Null or empty input throws ArgumentException. Matching ignores case, so "reminder" and
        /// "REMINDER" both give DiaryEntity.REMINDER, and any other string throws CMSException.
        /// </summary>
        public static DiaryEntity ResolveEntity(string dbTableName) {
            if (string.IsNullOrEmpty(dbTableName)) {
                throw new ArgumentException("Invalid argument diary entity table name");
            }

            if (string.Compare(DiarySyncMgmtSession.REMINDER, dbTableName, true) == 0) {
                return DiaryEntity.REMINDER;
            }
            else if (string.Compare(DiarySyncMgmtSession.APPOINTMENT, dbTableName, true) == 0) {
                return DiaryEntity.APPOINTMENT;
            }
            else if (string.Compare(DiarySyncMgmtSession.CONTACT, dbTableName, true) == 0) {
                return DiaryEntity.CONTACT;
            }
            else {
                throw new CMSException("Failed to resolve table " + dbTableName + " to a diary entity");
            }
        }

    }
}
