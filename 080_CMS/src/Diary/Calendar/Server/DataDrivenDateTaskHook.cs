/*
 * Keeps reminders in step with the date attributes of data-driven case records, running after each
 * create or update. CreateOrUpdateAppointments walks the record's datetime attributes and finds
 * the matching rule from the calendar-dates session. It gathers recipients from the rule's roles
 * and explicit user ids. Then it either creates reminders through CreateReminder or moves the
 * reminders already linked to that record. Reminder times start at noon local time on the
 * attribute's date and are pulled back by the rule's lead time; an optional follow-up due date is
 * pulled back again from there. The other hooks just return true, and failures inside the work are
 * logged, never passed back to the caller.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data;
using CMS.Diary.Calendar.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Client;
using CMS.Business.FollowUp;

namespace CMS.Diary.Calendar.Server
{
    public class DataDrivenDateTaskHook : IDDServerCrudHook
    {
        /// <summary>
        /// Runs once per save. Its results persist through ReminderMgmtSession and the link table,
        /// so reminders created by an earlier save are found again here and moved instead of
        /// duplicated.
        /// </summary>
        private void CreateOrUpdateAppointments(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // The catch wraps all the work, so a failure while resolving sessions or writing
            // reminders is only logged and the post hooks still return true.
            try
            {
                IUserMgmtSession userSession = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");

                if (!(ddInfo is IDataDrivenCaseInfo))
                {
                    // currently only interested in case attributes
                    return;
                }

                // The client's name becomes the first part of every reminder subject built below.
                IClientInfoDescriptor clientInfoDescriptor = ClientMgmtSession.Session.GetClientDescriptor((ddInfo as ICaseInfo).ClientId);

                // Create task with admin user
                IUserInfo fromUser = userSession.GetUserByName("Admin");

                ArrayList userRoles = IteratorUtil.GetAllAndRelease(userSession.GetAllUserRoles());

                ReminderMgmtSession reminderSession = SessionResolver.Resolve<ReminderMgmtSession>("ReminderMgmtSession");
                IDataDrivenCalendarDatesMgmtSession calendarDatesSession = SessionResolver.Resolve<IDataDrivenCalendarDatesMgmtSession>("DataDrivenCalendarDatesMgmtSession");

                // Links for the whole record are read once here and filtered per attribute inside
                // the loop.
                List<AutoDateTask> tasksForInfo = calendarDatesSession.GetTasksForInfo(ddInfo.ID);

                foreach (IDataDrivenAttribute attribute in ddInfo.Attributes)
                {
                    // An attribute counts as a date when its SQL type factory class name contains
                    // DATETIMESQLTYPEFACTORY; upper-casing first makes the match case-insensitive.
                    if (attribute.Model.SqlClass != null &&
                        attribute.Model.SqlClass.ClassName.ToUpper().Contains("DATETIMESQLTYPEFACTORY"))
                    {
                        // For each datetime attribute that has an attribute that is not empty, 
                        // check if a task is needed for this (specific) user

                        DateTime attribValue = (DateTime)attribute.Value;

                        // Values at or below DateTimeUtil.MIN_VALUE are treated as unset, so no
                        // reminder is created or moved for them.
                        if (attribValue <= DateTimeUtil.MIN_VALUE)
                            continue;

                        // get list of needed tasks
                        List<AutoDateDetails> neededAutoDates = calendarDatesSession.GetAutoDateDetails();
                        // The first rule whose model and attribute names match case-insensitively
                        // wins, and any later duplicates are ignored. The rule list is re-read
                        // from the database for each date attribute.
                        AutoDateDetails foundClientAutoDate = null;
                        foreach (AutoDateDetails autoDate in neededAutoDates)
                        {
                            if (String.Compare(autoDate.ModelName, ddInfo.Model.ModelName, true) == 0 &&
                                String.Compare(autoDate.AttributeName, attribute.Model.Name, true) == 0)
                            {
                                foundClientAutoDate = autoDate;
                                break;
                            }
                        }

                        // Without a rule for this attribute, nothing is done for it.
                        if (foundClientAutoDate == null)
                            continue;

                        // get list of tasks applicable to this attribute
                        List<AutoDateTask> attributeTasksForInfo = new List<AutoDateTask>();
                        // Existing links are matched to the attribute by name, case-insensitively,
                        // as stored by LinkTaskToInfo.
                        foreach (AutoDateTask autoDateTask in tasksForInfo)
                        {
                            if (String.Compare(attribute.Model.Name, autoDateTask.AttributeName, true) == 0)
                            {
                                attributeTasksForInfo.Add(autoDateTask);
                            }
                        }

                        // get a list of all people who need this task
                        List<int> createForUserIds = new List<int>();
                        // Role members are added first, then explicit ids; the Contains checks
                        // remove duplicates. For example, role 2 holding users {4, 5} plus UserIds
                        // {5, 9} gives {4, 5, 9}, so user 5 gets one reminder.
                        foreach (int userRole in foundClientAutoDate.UserRoles)
                        {
                            List<int> usersForRole = userSession.GetUsersForRole(userRole);
                            foreach (int userId in usersForRole)
                            {
                                if (!createForUserIds.Contains(userId))
                                    createForUserIds.Add(userId);
                            }
                        }

                        foreach (int userId in foundClientAutoDate.UserIds)
                        {
                            if (!createForUserIds.Contains(userId))
                                createForUserIds.Add(userId);
                        }

                        // With no link yet for this attribute, a single CreateReminder call covers
                        // every recipient.
                        if (attributeTasksForInfo.Count == 0)
                        {
                            // create for all applicable users
                            CreateReminder(createForUserIds, clientInfoDescriptor.Name, ddInfo, attribute.Model.Name, fromUser,
                                (DateTime)attribute.Value, reminderSession, calendarDatesSession, foundClientAutoDate);
                        }
                        else
                        {
                            // modify existing or infer new based on list of tasks per user
                            List<int> taskIds = new List<int>();
                            foreach (AutoDateTask attributeTask in attributeTasksForInfo)
                            {
                                taskIds.Add(attributeTask.TaskID);
                            }

                            // Loads the linked reminders so each recipient's existing reminder can
                            // be found by its ToUser.
                            Dictionary<int, IInfo> taskInfos = reminderSession.GetReminders(taskIds.ToArray());

                            foreach (int createForUserId in createForUserIds)
                            {
                                //find the associated task, based on userid
                                ReminderInfo foundTask = null;
                                // Takes the first linked reminder addressed to this user; every
                                // value is cast to ReminderInfo.
                                foreach (ReminderInfo task in taskInfos.Values)
                                {
                                    if (task.ToUser.ID == createForUserId)
                                    {
                                        foundTask = task;
                                        break;
                                    }
                                }

                                // A user who already has a linked reminder gets it moved. A user
                                // newly added to the rule's roles or ids gets a fresh reminder
                                // through the else branch.
                                if (foundTask != null)
                                {
                                    // modify time and name

                                    DateTime when = (DateTime)attribute.Value;
                                    // The time of day is discarded and noon used instead. For an
                                    // attribute on day D with TaskBefore 3: "Hours" gives D 09:00,
                                    // "Days" gives D-3 at 12:00, and "Weeks" gives D-21 at 12:00.
                                    DateTime reminderDate = new DateTime(when.Year, when.Month, when.Day, 12, 0, 0, DateTimeKind.Local);

                                    // Any TaskBeforeType other than the five listed leaves the
                                    // reminder at noon on D. "Months" goes through
                                    // DateTimeUtil.SubtractMonths instead of a fixed TimeSpan.
                                    switch (foundClientAutoDate.TaskBeforeType)
                                    {
                                        case "Minutes":
                                            reminderDate = reminderDate.Subtract(new TimeSpan(0, foundClientAutoDate.TaskBefore, 0));
                                            break;
                                        case "Hours":
                                            reminderDate = reminderDate.Subtract(new TimeSpan(foundClientAutoDate.TaskBefore, 0, 0));
                                            break;
                                        case "Days":
                                            reminderDate = reminderDate.Subtract(new TimeSpan(foundClientAutoDate.TaskBefore, 0, 0, 0));
                                            break;
                                        case "Weeks":
                                            reminderDate = reminderDate.Subtract(new TimeSpan((foundClientAutoDate.TaskBefore * 7), 0, 0, 0));
                                            break;
                                        case "Months":
                                            reminderDate = CMS.Business.Util.DateTimeUtil.SubtractMonths(reminderDate, foundClientAutoDate.TaskBefore);
                                            break;
                                    }

                                    // A follow-up is attached only when FollowUp is positive. Its
                                    // due date counts back from the reminder time, not from the
                                    // attribute date: a reminder at D-3 12:00 with FollowUp 2 and
                                    // "Hours" is due at D-3 10:00.
                                    if (foundClientAutoDate.FollowUp > 0)
                                    {
                                        // Set follow up for this user

                                        FollowUpInfoBase followUpBase = new FollowUpInfoBase(InfoBase.INVALID_ID, string.Empty);
                                        // Follow-ups made here are always flagged Red with a
                                        // FollowUpReminder value of 5, owned by the recipient.
                                        followUpBase.FollowUp = FollowUpType.Red;

                                        DateTime dueDate = reminderDate;

                                        switch (foundClientAutoDate.FollowUpType)
                                        {
                                            case "Minutes":
                                                dueDate = dueDate.Subtract(new TimeSpan(0, foundClientAutoDate.FollowUp, 0));
                                                break;
                                            case "Hours":
                                                dueDate = dueDate.Subtract(new TimeSpan(foundClientAutoDate.FollowUp, 0, 0));
                                                break;
                                            case "Days":
                                                dueDate = dueDate.Subtract(new TimeSpan(foundClientAutoDate.FollowUp, 0, 0, 0));
                                                break;
                                            case "Weeks":
                                                dueDate = dueDate.Subtract(new TimeSpan((foundClientAutoDate.FollowUp * 7), 0, 0, 0));
                                                break;
                                            case "Months":
                                                dueDate = CMS.Business.Util.DateTimeUtil.SubtractMonths(dueDate, foundClientAutoDate.FollowUp);
                                                break;
                                        }

                                        followUpBase.FollowUpDueDate = dueDate;
                                        followUpBase.FollowUpReminder = 5;
                                        followUpBase.FollowUpUserID = createForUserId;
                                        // FollowUpUserID is set on the reminder again after
                                        // CopyFollowUp, so the recipient owns the follow-up
                                        // whatever the copy does with that field.
                                        foundTask.CopyFollowUp(followUpBase);
                                        foundTask.FollowUpUserID = createForUserId;
                                    }

                                    // Rebuilds the time with DateTimeKind.Local so the stored
                                    // value carries a local kind.
                                    foundTask.When = new DateTime(reminderDate.Year, reminderDate.Month, reminderDate.Day, reminderDate.Hour, reminderDate.Minute, reminderDate.Second, DateTimeKind.Local);
                                    foundTask.Subject = String.Format("{0} - {1} - {2}", clientInfoDescriptor.Name, ddInfo.Name, attribute.Model.Name);
                                    foundTask.Info = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);

                                    // When the moved time is now or past and the
                                    // cms.autotasks.createinpast setting is off, this user is
                                    // skipped. The reminder keeps its old time, and the link keeps
                                    // its old date.
                                    if (foundTask.When <= DateTime.Now && !CMSConfigurationSettings.GetConfigBoolean("cms.autotasks.createinpast", false))
                                        continue;

                                    // The reminder is saved first, then its link is given the
                                    // attribute's new date so the next save compares against it.
                                    reminderSession.UpdateReminder(foundTask, fromUser);
                                    // The link stores the attribute's own date converted by
                                    // DateTimeUtil.ToDecimal, not the shifted reminder time,
                                    // matching what CreateReminder links.
                                    calendarDatesSession.UpdateInfoTaskLink(foundTask.ID, DateTimeUtil.ToDecimal((DateTime)attribute.Value));
                                }
                                else
                                {
                                    // create new task for this user id
                                    CreateReminder(new List<int> { createForUserId }, clientInfoDescriptor.Name, ddInfo, attribute.Model.Name, fromUser,
                                        (DateTime)attribute.Value, reminderSession, calendarDatesSession, foundClientAutoDate);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors go to the log only; the caller is never told that reminders were not
                // created or moved.
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Builds one reminder per user id and creates them all in one ReminderMgmtSession call. It
        /// then links each reminder's ID to the record, the attribute name and the attribute date.
        /// </summary>
        private void CreateReminder(List<int> createForUserIds, string clientName, IDataDrivenInfo ddInfo, string attrName, IUserInfo adminUser, DateTime attrDate,
            ReminderMgmtSession reminderSession, IDataDrivenCalendarDatesMgmtSession taskDatesSession, AutoDateDetails attrAutoDateDetails)
        {
            IUserMgmtSession userSession = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");

            ArrayList reminderList = new ArrayList();

            foreach (int userId in createForUserIds)
            {
                // Each recipient is loaded by id to become the reminder's ToUser, which is what
                // CreateOrUpdateAppointments matches on later.
                IUserInfo toUser = userSession.GetUserByID(userId);

                ReminderInfo reminder = new ReminderInfo();
                reminder.Subject = String.Format("{0} - {1} - {2}", clientName, ddInfo.Name, attrName);
                reminder.ToUser = toUser;
                reminder.FromUser = adminUser;
                reminder.MessageBody = string.Empty;
                reminder.Status = ReminderStatus.Unhandled;
                reminder.Info = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);

                DateTime when = attrDate;
                // Same noon anchor and lead-time shift as in CreateOrUpdateAppointments; an
                // unrecognised TaskBeforeType leaves the time at noon.
                DateTime reminderDate = new DateTime(when.Year, when.Month, when.Day, 12, 0, 0, DateTimeKind.Local);

                switch (attrAutoDateDetails.TaskBeforeType)
                {
                    case "Minutes":
                        reminderDate = reminderDate.Subtract(new TimeSpan(0, attrAutoDateDetails.TaskBefore, 0));
                        break;
                    case "Hours":
                        reminderDate = reminderDate.Subtract(new TimeSpan(attrAutoDateDetails.TaskBefore, 0, 0));
                        break;
                    case "Days":
                        reminderDate = reminderDate.Subtract(new TimeSpan(attrAutoDateDetails.TaskBefore, 0, 0, 0));
                        break;
                    case "Weeks":
                        reminderDate = reminderDate.Subtract(new TimeSpan((attrAutoDateDetails.TaskBefore * 7), 0, 0, 0));
                        break;
                    case "Months":
                        reminderDate = CMS.Business.Util.DateTimeUtil.SubtractMonths(reminderDate, attrAutoDateDetails.TaskBefore);
                        break;
                }

                reminder.When = new DateTime(reminderDate.Year, reminderDate.Month, reminderDate.Day, reminderDate.Hour, reminderDate.Minute, reminderDate.Second, DateTimeKind.Local);

                // Every user in the list gets the same time, so the first check decides for all.
                // Returning here means nothing is created or linked in this call when the time is
                // not in the future and cms.autotasks.createinpast is off.
                if (reminder.When <= DateTime.Now && !CMSConfigurationSettings.GetConfigBoolean("cms.autotasks.createinpast", false))
                    return;

                if (attrAutoDateDetails.FollowUp > 0)
                {
                    FollowUpInfoBase followUpBase = new FollowUpInfoBase(InfoBase.INVALID_ID, string.Empty);
                    followUpBase.FollowUp = FollowUpType.Red;

                    // The follow-up counts back from the already-shifted reminder time, as in the
                    // update path.
                    DateTime dueDate = reminder.When;

                    switch (attrAutoDateDetails.FollowUpType)
                    {
                        case "Minutes":
                            dueDate = dueDate.Subtract(new TimeSpan(0, attrAutoDateDetails.FollowUp, 0));
                            break;
                        case "Hours":
                            dueDate = dueDate.Subtract(new TimeSpan(attrAutoDateDetails.FollowUp, 0, 0));
                            break;
                        case "Days":
                            dueDate = dueDate.Subtract(new TimeSpan(attrAutoDateDetails.FollowUp, 0, 0, 0));
                            break;
                        case "Weeks":
                            dueDate = dueDate.Subtract(new TimeSpan((attrAutoDateDetails.FollowUp * 7), 0, 0, 0));
                            break;
                        case "Months":
                            dueDate = CMS.Business.Util.DateTimeUtil.SubtractMonths(dueDate, attrAutoDateDetails.FollowUp);
                            break;
                    }

                    followUpBase.FollowUpDueDate = dueDate;
                    followUpBase.FollowUpReminder = 5;
                    followUpBase.FollowUpUserID = userId;
                    reminder.CopyFollowUp(followUpBase);
                    reminder.FollowUpUserID = userId;
                }

                reminderList.Add(reminder);
            }

            // reminderList is passed by ref; the loop below reads back whatever list and IDs the
            // call leaves in it.
            reminderSession.CreateReminder(ref reminderList, adminUser);

            foreach (ReminderInfo reminder in reminderList)
            {
                // Each link records the attribute's date, not the reminder time, so a later save
                // can update it through UpdateInfoTaskLink.
                taskDatesSession.LinkTaskToInfo(reminder.ID, ddInfo.ID, attrName, DateTimeUtil.ToDecimal(attrDate));
            }
        }

        #region IDDServerCrudHook Members

        /// <summary>
        /// Pre hooks do no work and return true, so this hook never blocks a save.
        /// </summary>
        public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        /// <summary>
        /// Runs only after the record is created, once ddInfo.ID is available to key the task
        /// links.
        /// </summary>
        public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            CreateOrUpdateAppointments(ddInfo, userInfo);
            return true;
        }

        public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        /// <summary>
        /// Runs the same routine as PostCreateHook, so an update can both move existing reminders
        /// and create reminders for newly added recipients.
        /// </summary>
        public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            CreateOrUpdateAppointments(ddInfo, userInfo);
            return true;
        }

        public bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        /// <summary>
        /// Deleting a record leaves its reminders and auto_date_task links untouched in this hook.
        /// </summary>
        public bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        #endregion
    }
}
