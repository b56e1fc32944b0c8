/*
 * Manages tasks (reminders) for the business layer. Each public operation checks a "Tasks"
 * permission for the logged-on user through RoleController, hands persistence to
 * ReminderDataSession and the follow-up, diary-relation and scheduler helpers, and fires REMINDER
 * notifications once data has changed. Startup phase 1 validates the database. Phase 2 upgrades
 * columns and subscribes this instance to DOCUMENT DELETE notifications, so OnEvent can later
 * detach a deleted document from tasks through UpdateReminder. Reminders created together can be
 * grouped, and update and delete then act on the whole group. The public selectedGroupName field
 * is state shared across calls, and when it is set several read overloads query by group instead
 * of by user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.Hooks;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;
using CMS.Data;
using CMS.Data.Case;
using CMS.Data.Diary;
using CMS.Data.FollowUp;
using CMS.Data.Reminder;
using CMS.Util;

namespace CMS.Business.Reminder {
	/// <summary>
	/// Acts as a follow-up provider, a notification sink and an activity provider. Most members
	/// follow one pattern: they rethrow NotAuthorizedException unchanged, and they log any other
	/// exception and wrap it in a CMSException-family exception.
	/// </summary>
	public class ReminderMgmtSession : AMgmtSession, IFollowUpMgmtSession, INotificationSink, IActivityMgmtSession {
		/// <summary>
		/// Holds the token returned by the notification registration in ComponentStartupPhase2. It
		/// stays -1 until that registration runs.
		/// </summary>
		private int cookie = -1;
		/// <summary>
		/// An empty value means per-user queries. A non-empty value makes the date-range
		/// GetAllReminders overloads and GetAssignedReminders query by this group name. Because it
		/// is an instance field, setting it affects every later call on the same session object.
		/// </summary>
		public string selectedGroupName = String.Empty;

		public ReminderMgmtSession()
			: base() {
		}

		public override string Name {
			get { return "ReminderMgmtSession"; }
		}

		/// <summary>
		/// Returns false, instead of throwing, when validation fails with an exception, so startup
		/// sees a plain failure result.
		/// </summary>
		public override bool ComponentStartupPhase1(){
			try {
				return ScheduleTaskHook.ValidateDatabase();
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				return false;
			}
		}

		/// <summary>
		/// The two column upgrades run before the notification registration. If either upgrade
		/// throws, the exception propagates and this session is not registered for document
		/// deletes.
		/// </summary>
		public override bool ComponentStartupPhase2() {
			ReminderDataSession.Instance.UpgradeAttachmentColumn();

			ReminderDataSession.Instance.CheckThenRunNameColumnNvarcharUpgrade();

			// register ourselves as listeners for notification on the document class
			cookie = PullNotificationSessionProxy.Instance.Register(this, NotificationClass.DOCUMENT.ToString(), NotificationType.DELETE);

			return true;
		}

		/// <summary>
		/// Writes one priority per task id, in dictionary key order. If a write throws, the method
		/// returns false, and the writes that already completed are not undone here. A null
		/// dictionary also ends in false, through the catch.
		/// </summary>
		public bool SavePriorities(Dictionary<int, int> taskPriorities) {
			try {
				foreach (int key in taskPriorities.Keys) {
					ReminderDataSession.Instance.SavePriority(key, taskPriorities[key]);
				}

				return true;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Creates each task in the list and then replaces the caller's list with only the tasks
		/// that succeeded. A null userInfo returns silently before the permission check. A null or
		/// empty list returns after it. Example: for 3 entries, where one is not a ReminderInfo and
		/// one throws on Create, the caller gets back a list of 1, and no grouping happens.
		/// </summary>
		public void CreateReminder(ref ArrayList reminders, IUserInfo userInfo) {
			if (userInfo == null) {
				return;
			}
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] {"CREATE"}, logonContext.UserId);

				if (reminders == null || reminders.Count == 0) {
					CMSLogger.Logger.Warn("No Tasks were supplied");
					return;
				}

				if (userInfo == null) {
					CMSLogger.Logger.Warn("The user Info is empty");
					return;
				}

				ArrayList successfulReminders = new ArrayList();
				for (int i = 0; i < reminders.Count; i++) {
					// Entries of any other type are skipped, not treated as errors.
					ReminderInfo reminderInfo = reminders[i] as ReminderInfo;
					if (reminderInfo == null) {
						CMSLogger.Logger.Debug("One of the Tasks was an invalid object.");
						continue;
					}
					// Failures are caught per task, so one bad task does not stop the others. A
					// failed task is only logged and is left out of the result.
					try {
						// Create takes the info by ref, so the stored state (such as the new ID)
						// is in place before the follow-up and the notification use it.
						ReminderDataSession.Instance.Create(ref reminderInfo);
						// A follow-up failure only logs a warning. The task still counts as
						// created and still raises its event.
						bool result = ReminderDataSession.Instance.SetFollowUp(reminderInfo);
						if (!result) {
							CMSLogger.Logger.Warn("It was not possible to create the Reminder FollowUp");
						}
                        ObjectEventArgs args = new ObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE,
                                                                  reminderInfo, userInfo.ID);
						// Propagation to users is switched on only for tasks tied to a request,
						// meaning a RequestId other than -1.
						args.UserPropagate = reminderInfo.RequestId != -1;
						NotificationMgmtSessionSingleton.Session.Fire(args);
						successfulReminders.Add(reminderInfo);
					} catch (Exception ex) {
						CMSLogger.Logger.Error(ex);
					}
				}
				// Through ref, the caller now sees only the tasks that were created.
				reminders = successfulReminders;

				// Grouping needs at least two tasks. Grouped tasks are later treated as one set by
				// UpdateReminder, DeleteReminder and HasOtherUsers.
				if (reminders.Count > 1) {
					DiaryRelationDataSession.Instance.GroupInfos(reminders);
				}
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to createreminder");
			}
		}

		/// <summary>
		/// Same as the three-argument overload, with caller-requested propagation off.
		/// </summary>
		public void CreateReminder(ref ReminderInfo reminderInfo, IUserInfo userInfo) {
		    CreateReminder(ref reminderInfo, userInfo, false);
		}

        /// <summary>
        /// Unlike the list overload, this overload throws on bad input. It throws
        /// ArgumentNullException for null arguments, and also when the To or From user has
        /// InfoBase.INVALID_ID. A failed create raises CreateException.
        /// </summary>
        public void CreateReminder(ref ReminderInfo reminderInfo, IUserInfo userInfo, bool userPropogate) {
			if (reminderInfo == null) {
				CMSLogger.Logger.Error("ReminderInfo cannot be null");
				throw new ArgumentNullException("ReminderInfo cannot be null");
			}
			if (userInfo == null) {
				CMSLogger.Logger.Error("UserInfo cannot be null");
				throw new ArgumentNullException("UserInfo cannot be null");
			}
			if (reminderInfo.ToUser.ID == InfoBase.INVALID_ID) {
				CMSLogger.Logger.Error("ReminderInfo To user cannot be null");
				throw new ArgumentNullException("ReminderInfo To user cannot be null");
			}
			if (reminderInfo.FromUser.ID == InfoBase.INVALID_ID) {
				CMSLogger.Logger.Error("ReminderInfo From user cannot be invalid");
				throw new ArgumentNullException("ReminderInfo From user cannot be null");
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"CREATE"}, logonContext.UserId);

				// The order matters: the stored task is created first, then its follow-up is set,
				// and only then is the CREATE event fired.
				ReminderDataSession.Instance.Create(ref reminderInfo);
				bool result = ReminderDataSession.Instance.SetFollowUp(reminderInfo);
				if (!result) {
					CMSLogger.Logger.Warn("It was not possible to create the Reminder FollowUp");
				}
				var args = new ObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, reminderInfo, userInfo.ID);
                // Propagation is on when the caller asks for it, or when the task is tied to a
                // request (RequestId other than -1).
                args.UserPropagate = userPropogate || reminderInfo.RequestId != -1;
				NotificationMgmtSessionSingleton.Session.Fire(args);

			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception exception) {
				CMSLogger.Logger.Error("Failed to create task", exception);
				throw new CreateException("Failed to create task");
			}
		}

		/// <summary>
		/// Null arguments only log a warning and return. When extendedDelete is true and the task
		/// has relations, every related task is deleted. Otherwise only the given task is deleted.
		/// </summary>
		public void DeleteReminder(ReminderInfo reminderInfo, bool extendedDelete, IUserInfo userInfo) {
			if (reminderInfo == null) {
				CMSLogger.Logger.Warn("The Reminder Info is empty");
				return;
			}

			if (userInfo == null) {
				CMSLogger.Logger.Warn("The user Info is empty");
				return;
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"DELETE"}, logonContext.UserId);

				// get related infos
				ArrayList relatedInfoIds = DiaryRelationDataSession.Instance.FindRelatedInfoIDs(reminderInfo);
				ArrayList reminderInfos = new ArrayList();
				// Example: the relation ids are {5, 7, 9} and the given task has ID 7. With
				// extendedDelete the list holds the caller's object for 7 plus 5 and 9 loaded from
				// storage. Ids that no longer load are skipped. Without extendedDelete the list
				// holds only 7.
				if (relatedInfoIds.Count == 0 || extendedDelete == false) {
					reminderInfos.Add(reminderInfo);
				} else {
					foreach (int id in relatedInfoIds) {
						if (id == reminderInfo.ID) {
							reminderInfos.Add(reminderInfo);
						} else {
							ReminderInfo relRemInfo = ReminderDataSession.Instance.FindByPrimaryKey(id);
							if (relRemInfo != null)
								reminderInfos.Add(relRemInfo);
						}
					}
				}

				// For each task the steps run in this order: the task row, its follow-up, its
				// relation rows, its scheduler entry, and then the DELETE event. An exception
				// stops the remaining steps for that task only, and the loop goes on to the next
				// task.
				for (int i = 0; i < reminderInfos.Count; i++) {
					ReminderInfo remInfo = reminderInfos[i] as ReminderInfo;
					if (remInfo == null)
						continue;
					try {
						//Delete the reminder
						ReminderDataSession.Instance.Delete(remInfo.ID);
						//Delete the follow up
						bool result = FollowUpDataSession.Instance.Delete(remInfo);
						// A missing follow-up is not an error, so the remaining cleanup still
						// runs.
						if (!result) {
							CMSLogger.Logger.Warn("It was not possible to delete the FollowUp");
						}
						DiaryRelationDataSession.Instance.DeleteForInfo(remInfo);
						//Also remove the info from the scheduler task
						ScheduleTaskHook.DeleteInfo(remInfo);

						// fire off events
						ObjectEventArgs args = new ObjectEventArgs(CMS.Util.EnumUtil.GetDescription(NotificationClass.REMINDER), NotificationType.DELETE, remInfo, userInfo.ID, true);
						NotificationMgmtSessionSingleton.Session.Fire(args);

					} catch (Exception ex) {
						CMSLogger.Logger.Error(ex);
					}
				}
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to DeleteReminder");
			}
		}


		///<summary>
		///This reassigns all key dates. This is used when trying to delete a user from the user admin tool.
		///This method could be used for any other functionality that wants to do the same thing.
		///</summary>
		///<param name="fromUser">from user id</param>
		///<param name="toUser">to user id</param>
		///<remarks>
		///Also disclaimer about this method, this assumes a users keydates are linked To Individuals only.
		///</remarks>
		///<returns>
		///the number of key dates that were reassigned
		///</returns>
		public int ReassignKeyDates(int fromUser, int toUser) { 
			//declare some variables
			int retVal = 0;

			//use the metaData to get to the sql keydates tables
			IDataDrivenModel fileModel = DDMdlCache.Instance.GetModel("keydate"); 
			// Finds the keydate model's attribute whose role is "attentionOf". Its SQL column name
			// is used in the second update's WHERE clause.
			IDataDrivenAttributeModel attrModel = EntityUtil.Instance.GetAttributeModelByRole("attentionOf", fileModel);

			// first reassign the scheduled tasks
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection()) {
				// Moves to the new user only those tasks that have a scheduled-task row and are
				// currently addressed to the old user. The number of rows this update changes is
				// not counted in the result.
				using (SqlCommand cmd = new SqlCommand("update REMINDER set toid = @to where id in (select fk_task_id from InfoScheduledTask) and toid=@from", conn)) {
					cmd.Parameters.AddWithValue("@from", fromUser);
					cmd.Parameters.AddWithValue("@to", toUser);
					// Each update opens its own connection and runs without a shared transaction.
					// The first update therefore stays applied even if the second one fails.
					cmd.Connection.Open();
					cmd.ExecuteNonQuery();
				}
			}

			// now reassign the keydates
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection()) {
				// The table and WHERE column names come from model metadata and are placed into
				// the SQL in brackets, while the user ids are passed as parameters. The SET column
				// is always fk_attentionof.
				using (SqlCommand cmd = new SqlCommand(String.Format("update [{0}] set fk_attentionof=@to where [{1}]=@from", fileModel.SqlName, attrModel.SqlName), conn)) {
					cmd.Parameters.AddWithValue("@from", fromUser);
					cmd.Parameters.AddWithValue("@to", toUser);
					cmd.Connection.Open();
					// The return value is the number of keydate rows that were reassigned.
					retVal = cmd.ExecuteNonQuery();
				}
			}
			return retVal;
		}

		/// <summary>
		/// Null arguments raise NullReferenceException, not ArgumentNullException. The update
		/// always spreads to every task related to this one, with no flag to limit it.
		/// </summary>
		public ReminderInfo UpdateReminder(ReminderInfo reminderInfo, IUserInfo userInfo) {
			if (reminderInfo == null) {
				throw new NullReferenceException("reminderInfo");
			}

			if (userInfo == null) {
				throw new NullReferenceException("userInfo");
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"UPDATE"}, logonContext.UserId);

				// get the full list of reminders that are related to this one
				ArrayList relatedInfoIds = DiaryRelationDataSession.Instance.FindRelatedInfoIDs(reminderInfo);
				ArrayList reminderInfos = new ArrayList();
				// Builds the related set in the same way as DeleteReminder: the caller's object
				// stands in for its own id, and the other members are loaded by primary key.
				if (relatedInfoIds.Count == 0) {
					reminderInfos.Add(reminderInfo);
				} else {
					foreach (int id in relatedInfoIds) {
						if (id == reminderInfo.ID) {
							reminderInfos.Add(reminderInfo);
						} else {
							ReminderInfo relRemInfo = ReminderDataSession.Instance.FindByPrimaryKey(id);
							if (relRemInfo != null)
								reminderInfos.Add(relRemInfo);
						}
					}
				}

				// go through the full list and perform any actions
				for (int i = 0; i < reminderInfos.Count; i++) {
					ReminderInfo remInfo = reminderInfos[i] as ReminderInfo;
					if (remInfo == null)
						continue;
					// Only Subject, MessageBody, Status, When and Info are copied onto the other
					// members. Fields such as the recipient stay per-task.
					if (remInfo.ID != reminderInfo.ID) {
						//set the reminder properties to those of the updated reminder
						remInfo.Subject = reminderInfo.Subject;
						remInfo.MessageBody = reminderInfo.MessageBody;
						remInfo.Status = reminderInfo.Status;
						remInfo.When = reminderInfo.When;
						remInfo.Info = reminderInfo.Info;
					}
					// Each task is saved, its scheduler start time is synced, and then an UPDATE
					// event fires. A failure is logged and does not stop the other tasks.
					try {
						//Update the reminder
						ReminderDataSession.Instance.Update(ref remInfo);
						//Update the task starting time on the scheduler
						ScheduleTaskHook.SyncWithInfo(remInfo);

						// fire off events
						ObjectEventArgs args = new ObjectEventArgs(CMS.Util.EnumUtil.GetDescription(NotificationClass.REMINDER), NotificationType.UPDATE, remInfo, userInfo.ID, true);
						NotificationMgmtSessionSingleton.Session.Fire(args);
					} catch (Exception ex) {
						CMSLogger.Logger.Error(ex);
					}
				}
				// The follow-up is set only for the task passed in, after all group members have
				// been saved.
				bool result = ReminderDataSession.Instance.SetFollowUp(reminderInfo);
				if (!result) {
					CMSLogger.Logger.Warn("It was not possible to create the update the Reminder");
				}
				// Returns the same object reference that was passed in.
				return reminderInfo;
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to UpdateReminder");
			}
		}

		public bool HasOtherUsers(ReminderInfo reminderInfo) {
			if (reminderInfo == null){
				return false;
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				// The relation lookup can include this task itself. Example: 2 related ids give
				// true, while 1 or 0 give false.
				return 1 < DiaryRelationDataSession.Instance.FindRelatedInfoIDs(reminderInfo).Count;
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to HasOtherUsers");
			}
		}

        /// <summary>
        /// A null user gives an empty list. Unlike most methods here, a NotAuthorizedException is
        /// also wrapped in a CMSException.
        /// </summary>
        public List<DateTime> TaskDates(IUserInfo userInfo, DateTime start, DateTime end) {
            if (userInfo == null){
                return new List<DateTime>();
            }

            try {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

                return ReminderDataSession.Instance.FindTaskDates(start, end, userInfo.ID);
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("ReminderMgmtSession: Failed to get Bold Dates");
            }
        }

        /// <summary>
        /// Goes straight to the data layer, with none of the role check or exception wrapping the
        /// other readers use. A null user gives an empty list.
        /// </summary>
        public List<ReminderInfo> SearchReminders(IUserInfo userInfo, DateTime start, DateTime end, List<ReminderStatus> status, string searchText) {
            if (userInfo == null) {
                return new List<ReminderInfo>();
            }

            return ReminderDataSession.Instance.SearchReminders(userInfo, start, end, status, searchText);
        }

        /// <summary>
        /// A null user gives an empty iterator without a permission check.
        /// </summary>
        public ReminderIterator GetAllReminders(IUserInfo userInfo) {
			if (userInfo == null){
				return new ReminderIterator(new ArrayList());
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				return new ReminderIterator(ReminderDataSession.Instance.FindByUser(userInfo));
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
			}
		}

        public ReminderIterator GetAllReminders(IUserInfo userInfo, ReminderStatus status) {
            if (userInfo == null) {
                return new ReminderIterator(new ArrayList());
            }

            try {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

                return new ReminderIterator(ReminderDataSession.Instance.FindByUserAndStatus(userInfo,status));
            } catch (NotAuthorizedException) {
                throw;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
            }
        }

        /// <summary>
        /// Fetches each user's tasks through the four-argument overload and drains every iterator
        /// into one list. Because that overload uses selectedGroupName when it is set, the group's
        /// tasks are then appended once per user. For example, 3 users give the group result 3
        /// times.
        /// </summary>
        public ReminderIterator GetAllReminders(List<IUserInfo> userInfos, DateTime start, DateTime end, ReminderStatus status){
            ArrayList users = new ArrayList();
		   foreach (IUserInfo userInfo in userInfos)
		   {
		       ReminderIterator usersReminders = GetAllReminders(userInfo, start, end, status);
                users.AddRange(usersReminders.GetNext(usersReminders.Count));
		   }
            return new ReminderIterator(users);
        }

        /// <summary>
        /// A null user still runs the query when a group is selected. The empty result is returned
        /// only when neither a user nor a group is given.
        /// </summary>
        public ReminderIterator GetAllReminders(IUserInfo userInfo, DateTime start, DateTime end, ReminderStatus status) {
            if (userInfo == null && selectedGroupName == String.Empty) {
                return new ReminderIterator(new ArrayList());
            }

            try {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

                // The timer starts only when debug logging is on. In that case the elapsed-time
                // message below is built. Otherwise startTicks stays 0 and nothing is logged.
                long startTicks = 0;
                if (CMSLogger.Logger.IsDebugEnabled) {
                    startTicks = DateTime.Now.Ticks;
                }

                ArrayList result = new ArrayList();
                ArrayList newResult = new ArrayList();

                // The group query's results are filtered again by status in memory, and only tasks
                // with exactly the requested status are kept.
                if (selectedGroupName != String.Empty) {
                    UserGroupInfo group = new UserGroupInfo { Name = selectedGroupName };
                    result = ReminderDataSession.Instance.FindByUserGroup(group, start, end, status);
                    foreach (ReminderInfo reminder in result) {
                        if (reminder.Status == status) {
                            newResult.Add(reminder);
                        }
                    }
                } else {
                    // Only tasks addressed to this user with the requested status are kept, so
                    // tasks the user sent to someone else are dropped even if the query returned
                    // them.
                    result = ReminderDataSession.Instance.Find(userInfo, start, end, status);
                    foreach (ReminderInfo reminder in result) {
                        if (reminder.ToUser.ID == userInfo.ID && reminder.Status == status) {
                            newResult.Add(reminder);
                        }
                    }
                }
                ReminderIterator iterator = new ReminderIterator(newResult);

                if (CMSLogger.Logger.IsDebugEnabled) {
                    StringBuilder sb = new StringBuilder("Loaded ");
                    sb.Append(iterator.Count);
                    sb.Append(" tasks in ");
                    sb.Append(TimeSpan.FromTicks(DateTime.Now.Ticks - startTicks));

                    // userInfo.Name is only read when no group is set, and the guard at the top
                    // guarantees userInfo is non-null in that case.
                    if (selectedGroupName == String.Empty) {
                        sb.Append(" for user '");
                        sb.Append(userInfo.Name);
                    } else {
                        sb.Append(" for group '");
                        sb.Append(selectedGroupName);
                    }
                    sb.Append("' and start '");
                    sb.Append(start);
                    sb.Append("', end '");
                    sb.Append(end);
                    sb.Append("' and status ");
                    sb.Append(status);
                    CMSLogger.Logger.Debug(sb.ToString());
                }
                return iterator;
            } catch (NotAuthorizedException) {
                throw;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
            }
        }

        /// <summary>
        /// Merges every user's tasks in the date range into one iterator. As with the status
        /// variant, a selected group is queried once per user.
        /// </summary>
        public ReminderIterator GetAllReminders(List<IUserInfo> userInfos, DateTime start, DateTime end) {
            ArrayList users = new ArrayList();
            foreach (IUserInfo userInfo in userInfos) {
                ReminderIterator usersReminders = GetAllReminders(userInfo, start, end);
                users.AddRange(usersReminders.GetNext(usersReminders.Count));
            }
            return new ReminderIterator(users);
        }

        /// <summary>
        /// Unlike the status variant, this overload returns the data layer's result without
        /// filtering it again by recipient or status.
        /// </summary>
        public ReminderIterator GetAllReminders(IUserInfo userInfo, DateTime start, DateTime end) {
            if (userInfo == null && selectedGroupName == String.Empty) {
                return new ReminderIterator(new ArrayList());
            }

            try {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

                long startTicks = 0;
                if (CMSLogger.Logger.IsDebugEnabled) {
                    startTicks = DateTime.Now.Ticks;
                }

                ArrayList result = new ArrayList();

                if (selectedGroupName != String.Empty) {
                    result = ReminderDataSession.Instance.FindByDateAndGroup(start, end, selectedGroupName);
                } else {
                    result = ReminderDataSession.Instance.FindByDateAndUser(start, end, userInfo.ID);
                }

                ReminderIterator iterator = new ReminderIterator(result);

                if (CMSLogger.Logger.IsDebugEnabled) {
                    StringBuilder sb = new StringBuilder("Loaded ");
                    sb.Append(iterator.Count);
                    sb.Append(" tasks in ");
                    sb.Append(TimeSpan.FromTicks(DateTime.Now.Ticks - startTicks));

                    if (selectedGroupName == String.Empty) {
                        sb.Append(" for user '");
                        sb.Append(userInfo.Name);
                    } else {
                        sb.Append(" for group '");
                        sb.Append(selectedGroupName);
                    }
                    sb.Append("' and start '");
                    sb.Append(start);
                    sb.Append("' and end '");
                    sb.Append(end);
                    sb.Append("'.");
                    CMSLogger.Logger.Debug(sb.ToString());
                }
                return iterator;
            } catch (NotAuthorizedException) {
                throw;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
            }
        }

        /// <summary>
        /// Widens the day to its start and end bounds and returns every task in that span, whoever
        /// it belongs to.
        /// </summary>
        public ReminderIterator GetAllReminders(DateTime day) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"READ"}, logonContext.UserId);

				return new ReminderIterator(ReminderDataSession.Instance.FindByDate(DateTimeUtil.StartOfDay(day), DateTimeUtil.EndOfDay(day)));
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
			}
		}
        /// <summary>
        /// Retrieves all the reminders that the logged in person assigned
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ReminderIterator GetAssignedReminders(DateTime from, DateTime to, int userId) {
            // A userId of -1 means "use the group" only when a group is selected. Without a group,
            // -1 is passed to the sender query as it is.
            try {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

                if (userId == -1 && selectedGroupName != String.Empty) {
                    return new ReminderIterator(ReminderDataSession.Instance.FindByDateAndSenderGroup(from, to, selectedGroupName)); 
                }

                return new ReminderIterator(ReminderDataSession.Instance.FindByDateAndSender(from, to, userId));
            } catch (NotAuthorizedException) {
                throw;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
            }
        }

        /// <summary>
        /// Retrieves all the reminders that the list users assigned
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="userIDs"></param>
        /// <returns></returns>
        public ReminderIterator GetAssignedReminders(DateTime from, DateTime to, int[] userIDs) {
            // An empty id array falls back to the selected group. A null array throws inside the
            // try and surfaces as a CMSException.
            try {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

                if (userIDs.Length == 0 && selectedGroupName != String.Empty) {
                    return new ReminderIterator(ReminderDataSession.Instance.FindByDateAndSenderGroup(from, to, selectedGroupName)); 
                }

                return new ReminderIterator(ReminderDataSession.Instance.FindByDateAndSender(from, to, userIDs));
            } catch (NotAuthorizedException) {
                throw;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
            }
        }

		/// <summary>
		/// Returns the tasks of every user that fall between the two dates.
		/// </summary>
		public ReminderIterator GetAllReminders(DateTime from, DateTime to) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				return new ReminderIterator(ReminderDataSession.Instance.FindByDate(from, to));
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
			}
		}

		// this one is used to look for related infos
		public ReminderIterator GetAllReminders(int infoId, string modelId) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"READ"}, logonContext.UserId);

				return new ReminderIterator(ReminderDataSession.Instance.FindByInfo(infoId, modelId));
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
			}
		}

		/// <summary>
		/// Collects the tasks attached to an info. It then adds tasks on infos reached through
		/// workflow instances, and with recursive it also descends from a client to its open cases
		/// and from a case to its documents. A null descriptor gives an empty list. Any failure,
		/// including an authorization failure, surfaces as a CMSException.
		/// </summary>
		public List<ReminderInfo> GetAllReminders(IDDInfoDescriptor infoDes, bool recursive) {
			if (infoDes == null) {
				return new List<ReminderInfo>();
			}
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"READ"}, logonContext.UserId);

				// Case descriptors are looked up under the fixed model id "oe.case" rather than
				// their own ModelId, here and in the workflow query below.
				ArrayList result = ReminderDataSession.Instance.FindByInfo(infoDes.ID, infoDes is ICaseInfoDescriptor ? "oe.case" : infoDes.ModelId);

				// build mapping between infoId and modelId first!
				// session -> case -> document : Reminders for document!
				using (SqlConnection conn = ConnectionManager.NewConnection) {
					using (SqlCommand cmd = new SqlCommand(String.Empty, conn)) {
						// "parent" finds the workflow instances whose source is this info. "tree"
						// then returns their direct child instances, plus instances sourced from
						// this info that have a parent. Because tree does not reference itself,
						// only one level of children is reached.
						cmd.CommandText = @"WITH parent AS (
                            SELECT instanceid, sourceobjectid, source_modelid
                            FROM workflowinstance
                            WHERE sourceobjectid = @infoid and source_modelid = @sourcemodelid
                        ), tree AS(
                            SELECT x.parentinstanceid, x.instanceid, x.source_modelid, x.sourceobjectid
                            FROM workflowinstance x
                            INNER JOIN parent ON x.parentinstanceid = parent.instanceid
                            UNION ALL
                            SELECT y.parentinstanceid, y.instanceid, y.source_modelid, y.sourceobjectid
                            FROM workflowinstance y
                            INNER JOIN workflowinstance t ON y.sourceobjectid = @infoid AND y.parentinstanceid = t.instanceid and y.source_modelid = @sourcemodelid
                        )
                        SELECT distinct tree.sourceobjectid AS infoid, tree.source_modelid AS modelid 
                        FROM tree";
						cmd.Parameters.Add("@infoid", SqlDbType.Int).Value = infoDes.ID;
						cmd.Parameters.Add("@sourcemodelid", SqlDbType.NVarChar, 100).Value = (infoDes is ICaseInfoDescriptor ? "oe.case" : infoDes.ModelId);
						cmd.Connection.Open();
						SqlDataReader reader = cmd.ExecuteReader();
						// Keyed by info id, so when one id appears with two model ids, the last
						// row read wins. The info's own id can appear here too, and the duplicate
						// tasks this produces are removed by the id map at the end.
						Dictionary<int, string> infoModelMapping = new Dictionary<int, string>();
						while (reader.Read()) {
							infoModelMapping[(int)reader["infoid"]] = (string)reader["modelid"];
						}
						reader.Close();
						cmd.Connection.Close();

						foreach (int infoid in infoModelMapping.Keys) {
							result.AddRange(ReminderDataSession.Instance.FindByInfo(infoid, infoModelMapping[infoid]));
						}
					}
				}

				// Closed cases are skipped. Each open case recurses with recursive set to true,
				// which also pulls in that case's document tasks.
				if (recursive && infoDes is IClientInfoDescriptor) {
					foreach (CaseInfo c in CaseDataSession.Instance.FindByClientID(infoDes.ID)) {
						if (c.Closed) {
							continue;
						}
						result.AddRange(GetAllReminders(new CaseInfoDescriptor(c.ModelId, c.ID, c.ClientId, c.Name, c.Reference, c.Closed), true));
					}
				} else if (recursive && infoDes is ICaseInfoDescriptor) {
					List<int> docIds = new List<int>();
					using (SqlConnection conn = ConnectionManager.NewConnection) {
						using (SqlCommand cmd = new SqlCommand(String.Empty, conn)) {
							// Finds documents that belong to the case and have at least one task.
							// The list check keeps each document id only once even when a document
							// has several tasks.
							cmd.CommandText = "SELECT [document].[id] as documentid from [reminder] INNER JOIN [document] ON [reminder].[info_id_fk] = [document].[id] INNER JOIN [cases] ON [document].[info_id_fk] = [cases].[id] WHERE [cases].[id] =@caseid";
							cmd.Parameters.Add("@caseid", SqlDbType.Int).Value = infoDes.ID;
							cmd.Connection.Open();
							SqlDataReader reader = cmd.ExecuteReader();
							while (reader.Read()) {
								int id = (int)reader["documentid"];
                                if (!docIds.Contains(id)) docIds.Add(id);
							}
							reader.Close();
							cmd.Connection.Close();
						}
					}
					
					// Document descriptors recurse with recursive false, so only their direct and
					// workflow-linked tasks are added.
					foreach (IDocumentInfo doc in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(docIds, null)) {
						result.AddRange(GetAllReminders(new DocumentInfoDescriptor(doc), false));
					}

				}
				// Dictionary<int, ReminderInfo> mapping to make sure we don't return duplicates
				Dictionary<int, ReminderInfo> infomapping = new Dictionary<int, ReminderInfo>();
				foreach (ReminderInfo info in result) {
					infomapping[info.ID] = info;
				}
				return new List<ReminderInfo>(infomapping.Values);
			} catch (Exception ex) {
                string msg = "Failed to get reminders for attachments";
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg, ex);
			}
		}

		/// <summary>
		/// Any failure, including an authorization failure, is wrapped in a CMSException that
		/// carries the original exception.
		/// </summary>
		public List<ReminderInfo> GetRemindersForAttachments(List<string> attachmentMonikers) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				return ReminderDataSession.Instance.FindForAttachments(attachmentMonikers);
			} catch (Exception ex) {
				string msg = "Failed to get reminders for attachments";
				CMSLogger.Logger.Error(msg, ex);
				throw new CMSException(msg, ex);
			}
		}

		/// <summary>
		/// Filtering by both info and status is done in the data layer.
		/// </summary>
		public ReminderIterator GetAllReminders(IDDInfoDescriptor infoDes, ReminderStatus status){
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"READ"}, logonContext.UserId);

				return new ReminderIterator(ReminderDataSession.Instance.FindByInfoAndStatus(infoDes, status));
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
			}
		}

		/// <summary>
		/// A null user gives an empty list before any permission check.
		/// </summary>
		public ArrayList GetDatesForMonth(IUserInfo userInfo, DateTime dateTime){
		    if (userInfo == null){
		        return new ArrayList();
            }

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"READ"}, logonContext.UserId);

				return ReminderDataSession.Instance.FindDatesForMonth(userInfo, dateTime);
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetDatesForMonth");
			}
		}

		/// <summary>
		/// Returns the first task linked to the request, or null when the request is null or has no
		/// task.
		/// </summary>
		public ReminderInfo GetReminder(IActivityRequestInfo requestInfo){
			if (requestInfo == null){
				return null;
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[]{"READ"}, logonContext.UserId);

				List<ReminderInfo> requests = ReminderDataSession.Instance.FindByRequestId(requestInfo.ID);
				if (requests != null && requests.Count > 0){
					return requests[0];
				}

				return null;
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetReminder");
			}
		}

		/// <summary>
		/// Any non-authorization failure is wrapped in a CMSException whose message includes the
		/// requested id.
		/// </summary>
		public ITaskInfoDescriptor GetDescriotor(int id) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				return ReminderDataSession.Instance.GetDescriptor(id);
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				string msg = "Failed to retrieve Task descriptor for id " + id;
				CMSLogger.Logger.Error(msg, ex);
				throw new CMSException(msg, ex);
			}
		}

		/// <summary>
		/// Delegates without a permission check.
		/// </summary>
		public Dictionary<string, ReminderStatus> GetSyncedReminderStatuses() {
			return ReminderDataSession.Instance.GetSyncedReminderStatuses();
		}

		/// <summary>
		/// Loads each id on its own. An id that fails to load is logged and left out of the map.
		/// Repeated ids map to the same key, and a lookup that returns null is stored as null.
		/// </summary>
		public Dictionary<int, IInfo> GetReminders(int[] reminderIdList) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				Dictionary<int, IInfo> infoMap = new Dictionary<int, IInfo>();
				foreach (int reminderId in reminderIdList) {
					try {
						ReminderInfo info = ReminderDataSession.Instance.FindByPrimaryKey(reminderId);
						infoMap[reminderId] = info;
					} catch (Exception e) {
						CMSLogger.Logger.Error("Failed to retrieve reminder from database. id=" + reminderId, e);
					}
				}
				return infoMap;
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetReminders");
			}
		}

		/// <summary>
		/// Failures other than authorization surface as FindException instead of CMSException.
		/// </summary>
		public List<IInfo> GetUnSynchronisedReminders(int userId) {
			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				return ReminderDataSession.Instance.FindUnSynchronised(userId);
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error("Failed to find out unsynchronised reminders", ex);
				throw new FindException("Failed to find unsychronised reminders entries on server");
			}
		}

		/// <summary>
		/// A null user returns null, not an empty list.
		/// </summary>
		public List<TaskPriorityStyleItem> GetAllTaskPriorityStyles(IUserInfo userInfo) {
			if (userInfo == null) {
				return null;
			}

			try {
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Tasks", new string[] { "READ" }, logonContext.UserId);

				return ReminderDataSession.Instance.GetAllTaskPriorityStyles(userInfo);
			} catch (NotAuthorizedException) {
				throw;
			} catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				throw new CMSException("ReminderMgmtSession: Failed to GetAllReminders");
			}
		}

		/// <summary>
		/// Returns 0 when the user is null. Otherwise it returns the id the data layer assigns to
		/// the new style.
		/// </summary>
		public int AddTaskPriorityStyle(IUserInfo userInfo, TaskPriorityStyleItem tpsi) {
			int tpsiId = 0;

			if (userInfo != null) {
				try {
					UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
					RoleController.Instance.Check("Tasks", new string[] { "CREATE" }, logonContext.UserId);

					tpsiId = ReminderDataSession.Instance.AddTaskPriorityStyle(userInfo, tpsi);
				} catch (NotAuthorizedException) {
					throw;
				} catch (Exception ex) {
					CMSLogger.Logger.Error(ex);
					throw new CMSException("ReminderMgmtSession: Failed to add TaskPriorityStyle");
				}
			}

			return tpsiId;
		}

		/// <summary>
		/// A null user makes this method do nothing, with no error.
		/// </summary>
		public void UpdateTaskPriorityStyle(IUserInfo userInfo, TaskPriorityStyleItem tpsi) {
			if (userInfo != null) {
				try {
					UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
					RoleController.Instance.Check("Tasks", new string[] { "UPDATE" }, logonContext.UserId);

					ReminderDataSession.Instance.UpdateTaskPriorityStyle(userInfo, tpsi);
				} catch (NotAuthorizedException) {
					throw;
				} catch (Exception ex) {
					CMSLogger.Logger.Error(ex);
					throw new CMSException("ReminderMgmtSession: Failed to update TaskPriorityStyle");
				}
			}
		}

		/// <summary>
		/// The logical delete is guarded by the UPDATE permission, not DELETE. A null user does
		/// nothing.
		/// </summary>
		public void LogicDeleteTaskPriorityStyle(IUserInfo userInfo, TaskPriorityStyleItem tpsi) {
			if (userInfo != null) {
				try {
					UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
					RoleController.Instance.Check("Tasks", new string[] { "UPDATE" }, logonContext.UserId);

					ReminderDataSession.Instance.LogicDeleteTaskPriorityStyle(userInfo, tpsi);
				} catch (NotAuthorizedException) {
					throw;
				} catch (Exception ex) {
					CMSLogger.Logger.Error(ex);
					throw new CMSException("ReminderMgmtSession: Failed to logically delete TaskPriorityStyle");
				}
			}
		}

		/// <summary>
		/// Accepts only ReminderInfo instances and returns false for any other follow-up. The
		/// UPDATE event fires only when the data layer reports success, and only then is userInfo
		/// dereferenced.
		/// </summary>
		public bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo) {
			try {
				if (!(followUpInfo is ReminderInfo)) {
					return false;
				}

				bool retVal = ReminderDataSession.Instance.SetFollowUp(followUpInfo);
				if (retVal) {
					NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, followUpInfo, userInfo.ID));
				}

				return retVal;
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				throw new CMSException("ReminderMgmtSession: Failed to SetFollowUp");
			}
		}

		/// <summary>
		/// Deletes the follow-up record itself. Any other follow-up type is rejected with false,
		/// and on success an UPDATE event is raised for the task.
		/// </summary>
		public bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo) {
			try {
				if (!(followUpInfo is ReminderInfo)) {
					return false;
				}

				bool retVal = FollowUpDataSession.Instance.Delete(followUpInfo);
				if (retVal) {
					NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, followUpInfo, userInfo.ID));
				}

				return retVal;
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				throw new CMSException("ReminderMgmtSession: Failed to RemoveFollowUp");
			}
		}
		/// <summary>
		/// Loads the user's task follow-ups in the range and keeps only those whose IsActive check
		/// passes for the same user and range.
		/// </summary>
		public FollowUpIterator GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end) {
			try {
				ArrayList allFollowUps = ReminderDataSession.Instance.FindReminderFollowUps(userInfo, start, end);
				ArrayList activeFollowUps = new ArrayList();
				foreach (IFollowUpInfo followUpInfo in allFollowUps) {
					bool isActive = followUpInfo.IsActive(userInfo, start, end);
					if (isActive) {
						activeFollowUps.Add(followUpInfo);
					}
				}

				return new FollowUpIterator(activeFollowUps);
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				throw new CMSException("ReminderMgmtSession: Failed to GetFollowUps");
			}
		}


		/// <summary>
		/// Delegates without a permission check. The data layer builds the map of info to activity
		/// date.
		/// </summary>
		public Dictionary<int, DateTime> GetActivityItems(IDDInfoDescriptor infoDes) {
			return ReminderDataSession.Instance.GetReminderActivities(infoDes);
		}

		/// <summary>
		/// Each loaded task is returned as an IInfo in the order the data layer gives.
		/// </summary>
		public List<IInfo> GetActivityItems(List<int> ids) {
			List<IInfo> result = new List<IInfo>();
			foreach (ReminderInfo info in ReminderDataSession.Instance.FindByPrimaryKeys(ids)) {
				result.Add(info);
			}
			return result;
		}

        /// <summary>
        /// Receives the DOCUMENT DELETE notifications registered in ComponentStartupPhase2. Errors
        /// are logged rather than thrown back to the notification sender.
        /// </summary>
        public void OnEvent(ObjectEventArgs newEvent) {
            try {
                //only respond to deletes!
                if (newEvent.EventType == NotificationType.DELETE) {
                    //only interested in documents
                    IDocumentInfo doc = newEvent.EventObject as IDocumentInfo;
                    if (doc == null)
                        return;

                    //try to remove attachment from the tasks (if applicable)
                    RemoveDocumentFromTask(doc.ID);
                }
            } catch (Exception exception) {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// try to remove the attachment reference to the document with the specified id
        /// </summary>
        /// <param name="documentId">id of the document that was deleted</param>
        private void RemoveDocumentFromTask(int documentId) {
            // UpdateReminder copies Info onto every related task, so clearing the attachment on
            // one task clears it across its whole group. A failure that escapes UpdateReminder
            // ends the loop, and the remaining tasks keep the attachment.
            try {
                foreach (ReminderInfo info in ReminderDataSession.Instance.FindByInfo(documentId, KnownDataDrivenEntities.DOCUMENT)) {
                    if (info == null) {
                        continue;
                    }

                    //update the reminder info and set attachment to 0
                    if (info.Info != null && info.Info.ID == documentId) {
                        info.Info = null;
                        // The empty user is passed as the acting user. The permission check inside
                        // still uses the current logon context.
                        UpdateReminder(info, UserInfo.EmptyUser);
                        CMSLogger.Logger.Debug(
                            String.Format("Removed document attachment {0} from task {1}",
                                documentId, info.ID));
                    }
                }
            } catch (Exception exception) {
                CMSLogger.Logger.Error(exception);
            }
        }
	}
}
