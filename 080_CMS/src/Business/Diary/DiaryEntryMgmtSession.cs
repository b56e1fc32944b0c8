/*
 * Manages diary appointments on top of the diary data layer. It creates, reads, updates and
 * deletes entries, keeps their client, case, document and contact relation rows in step, stores or
 * removes follow-ups, and fires a DIARY notification for each changed entry. Most public methods
 * first check the logged-on user's role on "Appointments" for READ, CREATE, UPDATE or DELETE. They
 * let NotAuthorizedException through unchanged, and log other errors before wrapping them in
 * CMSException or returning an empty or default result. Entries shared by several users are linked
 * as a group, so Update splits a change into removed, added and existing recipients, and Delete
 * can act on the whole group. Both startup phases must run before use, because phase 2 supplies
 * the notification connection and relation sessions the write paths call, and also subscribes to
 * document deletions so deleted documents are dropped from appointments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.FollowUp;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Data;
using CMS.Data.FollowUp;
using CMS.Data.Diary;

namespace CMS.Business.Diary
{
	/// <summary>
	/// Serves both as the follow-up session for diary entries and as a notification sink; the sink
	/// side is wired up in ComponentStartupPhase2.
	/// </summary>
	public class DiaryEntryMgmtSession : AMgmtSession, IFollowUpMgmtSession, INotificationSink
	{
		/// <summary>
		/// Set in ComponentStartupPhase2; Create and Delete refuse to run while it is still null.
		/// </summary>
		private NotificationMgmtSession notificationConnection = null;
		/// <summary>
		/// Data session for the diary entry rows themselves, set in ComponentStartupPhase1; most
		/// public methods test it for null before querying.
		/// </summary>
		private DiaryEntryDataSession innerDataSession = null;
		/// <summary>
		/// The four relation sessions hold rows linking a diary entry ID to an attached client,
		/// case, document or contact ID; they are assigned only in phase 2.
		/// </summary>
		private CMS.Data.Relations.DiaryEntryClientDataSession innerClientRelationSession = null;
		private CMS.Data.Relations.DiaryEntryCaseDataSession innerCaseRelatonSession = null;
		private CMS.Data.Relations.DiaryEntryDocumentDataSession innerDocumentRelationSession = null;
		private CMS.Data.Relations.DiaryEntryContactDataSession innerContactRelationSession = null;
		/// <summary>
		/// Registration handle returned by the pull notification proxy in phase 2; it stays -1
		/// until then.
		/// </summary>
		private int _notificationCookie = -1;

		public DiaryEntryMgmtSession()
		{
		}

		#region component management

		public override string Name
		{
			get { return "DiaryEntryMgmtSession"; }
		}

		/// <summary>
		/// Phase 1 binds only the entry data session; the notification connection and the relation
		/// sessions follow in phase 2.
		/// </summary>
		public override bool ComponentStartupPhase1()
		{
			innerDataSession = DiaryEntryDataSession.Instance;
			return true;
		}

		/// <summary>
		/// Resolves the notification session by type and name, takes the singleton relation
		/// sessions, then subscribes this object to DOCUMENT DELETE events so that OnEvent can
		/// detach deleted documents from appointments.
		/// </summary>
		public override bool ComponentStartupPhase2()
		{
			notificationConnection = (NotificationMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
			innerClientRelationSession = CMS.Data.Relations.DiaryEntryClientDataSession.Instance;
			innerCaseRelatonSession = CMS.Data.Relations.DiaryEntryCaseDataSession.Instance;
			innerDocumentRelationSession = CMS.Data.Relations.DiaryEntryDocumentDataSession.Instance;
			innerContactRelationSession = CMS.Data.Relations.DiaryEntryContactDataSession.Instance;

			_notificationCookie = CMS.Business.Notification.PullNotificationSessionProxy.Instance.Register(this, NotificationClass.DOCUMENT.ToString(), NotificationType.DELETE);
			return true;
		}

		#endregion

		#region IDiaryEntryMgmtSession Members

		/// <summary>
		/// returns the descriptor of the appointment with the specified id
		/// </summary>
		public IAppointmentInfoDescriptor GetDescriptor(int id)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				// READ on Appointments is required; a refusal propagates as
				// NotAuthorizedException, while any other failure is logged and rethrown as
				// CMSException naming the id.
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				return this.innerDataSession.GetDescriptor(id);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				string msg = "Failed to retrieve Appointment descriptor for id " + id.ToString();
				CMSLogger.Logger.Error(msg, ex);
				throw new CMSException(msg, ex);
			}
		}

		/// <summary>
		/// With no other linked users the result holds only the entry's own User; otherwise the
		/// relation data session supplies the list. Non-authorisation errors are logged and the
		/// empty list is returned. For example, a null entry makes HasOtherUsers return false, then
		/// fails on diaryEntry.User, and the caller gets an empty list.
		/// </summary>
		public ArrayList GetAllRecipients(DiaryEntryInfo diaryEntry)
		{
			ArrayList recipients = new ArrayList();
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				if (!this.HasOtherUsers(diaryEntry))
				{
					recipients.Add(diaryEntry.User);
					return recipients;
				}
				// With other users present, the relation data session builds the full recipient
				// list for the group.
				return CMS.Data.Diary.DiaryRelationDataSession.Instance.GetAllRecipients(diaryEntry);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			return recipients;
		}

		/// <summary>
		/// Create adds the supplied appointments to the database together with
		/// their attachments and follow ups, and groups them when there are several.
		/// </summary>
		public void Create(ref ArrayList appointments, CMS.Business.User.IUserInfo userInfo)
		{
			// All four checks run before any role check or write, so a bad argument or an
			// unstarted session fails at once with CMSException.
			if (appointments == null)
			{
				CMSLogger.Logger.Error("Invalid Diary Entries was passed");
				throw new CMSException("Invalid Diary Entries was passed");
			}

			if (userInfo == null)
			{
				CMSLogger.Logger.Error("An invalid user was passed");
				throw new CMSException("An invalid user was passed");
			}

			if (this.notificationConnection == null)
			{
				CMSLogger.Logger.Error("This object was not instantiated with a valid notification connection");
				throw new CMSException("Invalid server initialisation");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object was not instantiated with a valid notification connection");
				throw new CMSException("Invalid server initialisation");
			}

			try
			{
				// validated collects the entries that were actually stored; createdUsers gathers
				// their owners' IDs for the audit log line.
				ArrayList validated = new ArrayList();
				List<int> createdUsers = new List<int>();
				for (int i = 0; i < appointments.Count; i++)
				{
					try
					{
						UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
						// The CREATE permission is checked again for every entry in the batch.
						RoleController.Instance.Check("Appointments", new string[] { "CREATE" }, logonContext.UserId);
						DiaryEntryInfo diaryEntry = appointments[i] as DiaryEntryInfo;
						// Items that are not DiaryEntryInfo are logged and skipped instead of
						// failing the batch, so the returned list can be shorter than the one
						// passed in.
						if (diaryEntry == null)
						{
							CMSLogger.Logger.Error("One of the Appointments was an invalid object.");
							continue;
						}

						// The entry row is written first; the relation rows below use
						// diaryEntry.ID as it stands after this ref call.
						this.innerDataSession.Create(ref diaryEntry);
						foreach (IClientInfoDescriptor client in diaryEntry.AttachedClients)
						{
							this.innerClientRelationSession.Create(diaryEntry.ID, client.ID);
						}
						foreach (ICaseInfoDescriptor _case in diaryEntry.AttachedCases)
						{
							this.innerCaseRelatonSession.Create(diaryEntry.ID, _case.ID);
						}
						foreach (IDocumentInfoDescriptor document in diaryEntry.AttachedDocuments)
						{
							this.innerDocumentRelationSession.Create(diaryEntry.ID, document.ID);
						}
						foreach (IContactInfoDescriptor contact in diaryEntry.AttachedContacts)
						{
							this.innerContactRelationSession.Create(diaryEntry.ID, contact.ID);
						}

						// A follow-up is only stored for types other than None and Complete. A
						// failure to store it only logs a warning.
						if (diaryEntry.FollowUp != FollowUpType.None
							&& diaryEntry.FollowUp != FollowUpType.Complete)
						{
							bool result = DiaryEntryDataSession.Instance.SetFollowUp(diaryEntry);
							if (!result)
							{
								CMSLogger.Logger.Warn("It was not possible to create the Appointment FollowUp");
							}
						}

						// The CREATE notification is fired only after the row, relations and
						// follow-up step are done, and carries the acting user's ID rather than
						// the entry owner's.
						createdUsers.Add(diaryEntry.User.ID);
						this.notificationConnection.Fire(new ObjectEventArgs(NotificationClass.DIARY,
														 NotificationType.CREATE, diaryEntry, userInfo.ID));

						validated.Add(diaryEntry);
					}
					catch (Exception ex)
					{
						// A failure on any entry ends the whole loop; the outer catch then
						// replaces this exception with a generic CMSException, and the caller's
						// list is not reassigned.
						CMSLogger.Logger.Error(ex);
						throw new CMSException(ex.ToString());
					}
				}

				// Only the first stored entry's subject is logged, followed by the owner IDs
				// joined with commas; with nothing stored an empty subject is used.
				CMSLogger.Logger.Info(String.Format("APPOINTMENT ACTION: User {0} created appointment {1} for user(s) {2}",
														userInfo.ID, (validated.Count > 0 ? (validated[0] as DiaryEntryInfo).Subject : String.Empty), StringUtil.CollectionToString(createdUsers, ",")));


				// The caller's ref list is replaced by only the entries that were stored.
				appointments = validated;
				// Grouping into a link runs only for two or more stored entries; a single entry is
				// left ungrouped.
				if (appointments.Count > 1)
				{
					CMS.Data.Diary.DiaryRelationDataSession.Instance.GroupInfos(appointments);
				}
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				throw new CMSException("Failed to Create appointments");
			}
		}

		/// <summary>
		/// Delete deletes the supplied appointment and, for an extended delete,
		/// all appointments related to it.
		/// </summary>
		public void Delete(DiaryEntryInfo diaryEntryInfo, bool extendedDelete, CMS.Business.User.IUserInfo userInfo)
		{
			// The same fail-fast checks as in Create run before the DELETE role check.
			if (diaryEntryInfo == null)
			{
				CMSLogger.Logger.Error("An invalid Diary Entry was passed");
				throw new CMSException("An invalid Diary Entry was passed");
			}

			if (userInfo == null)
			{
				CMSLogger.Logger.Error("An invalid user was passed");
				throw new CMSException("An invalid user was passed");
			}

			if (this.notificationConnection == null)
			{
				CMSLogger.Logger.Error("This object was not instantiated with a valid notification connection");
				throw new CMSException("Invalid server initialisation");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object was not instantiated with a valid notification connection");
				throw new CMSException("Invalid server initialisation");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "DELETE" }, logonContext.UserId);
				// The related IDs describe the group this entry belongs to; the loop below shows
				// the list can include the entry's own ID.
				ArrayList appidsValue = CMS.Data.Diary.DiaryRelationDataSession.Instance.FindRelatedInfoIDs(diaryEntryInfo);
				ArrayList validatedAppointmentsToBeDeleted = new ArrayList();
				// Only the passed entry is deleted when it has no related IDs or extendedDelete is
				// false. Example: entry 10 with related IDs 10, 11 and 12 and extendedDelete true
				// deletes the passed object for 10, looks up 11 and 12 by key, and skips any
				// lookup that returns null.
				if ((appidsValue.Count == 0) || (extendedDelete == false))
				{
					validatedAppointmentsToBeDeleted.Add(diaryEntryInfo);
				}
				else
				{
					foreach (int appid in appidsValue)
					{
						if (appid == diaryEntryInfo.ID)
						{
							validatedAppointmentsToBeDeleted.Add(diaryEntryInfo);
						}
						else
						{
							DiaryEntryInfo appToBeDeletedInfo = this.innerDataSession.FindByPrimaryKey(appid);
							if (appToBeDeletedInfo != null)
							{
								validatedAppointmentsToBeDeleted.Add(appToBeDeletedInfo);
							}
						}
					}
				}


				for (int i = 0; i < validatedAppointmentsToBeDeleted.Count; i++)
				{
					DiaryEntryInfo validatedDiaryEntryInfo = validatedAppointmentsToBeDeleted[i] as DiaryEntryInfo;
					if (validatedDiaryEntryInfo == null) continue;

					try
					{
						// For each entry, the row goes first, then its client, case, document and
						// contact relation rows, its group relation and its follow-up; a follow-up
						// delete reporting false only logs a warning.
						this.innerDataSession.Delete(validatedDiaryEntryInfo.ID);
						this.innerClientRelationSession.DeleteByDiaryEntryID(validatedDiaryEntryInfo.ID);
						this.innerCaseRelatonSession.DeleteByDiaryEntryID(validatedDiaryEntryInfo.ID);
						this.innerDocumentRelationSession.DeleteByDiaryEntryID(validatedDiaryEntryInfo.ID);
						this.innerContactRelationSession.DeleteByDiaryEntryID(validatedDiaryEntryInfo.ID);

						CMS.Data.Diary.DiaryRelationDataSession.Instance.DeleteForInfo(validatedDiaryEntryInfo);

						bool result = FollowUpDataSession.Instance.Delete(validatedDiaryEntryInfo);
						if (!result)
						{
							CMSLogger.Logger.Warn("It was not possible to delete the FollowUp");
						}

						// One DELETE notification and one audit line are produced per removed
						// entry, each naming that entry's owner.
						notificationConnection.Fire(new ObjectEventArgs(NotificationClass.DIARY,
																		NotificationType.DELETE, validatedDiaryEntryInfo, userInfo.ID));
						CMSLogger.Logger.Info(String.Format("APPOINTMENT ACTION: User {0} deleted appointment {1} for user {2}",
														userInfo.ID, validatedDiaryEntryInfo.Subject, validatedDiaryEntryInfo.User.ID));
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);
						// As in Create, a failure on one entry stops the remaining deletes and
						// reaches the caller as the outer generic CMSException.
						throw new CMSException(ex.ToString());
					}
				}
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				throw new CMSException("Failed to delete appointments");
			}
		}

		/// <summary>
		/// Applies an edited entry to every appointment in its group. The order matters: users
		/// dropped from Recipients lose their copies first, users added get new copies linked to
		/// the group, and then the group's existing entries are rewritten from the edited one. A
		/// non-empty Recipients list is required; with an empty one, every current recipient would
		/// be treated as removed.
		/// </summary>
		public void Update(ref DiaryEntryInfo diaryEntry, CMS.Business.User.IUserInfo userInfo)
		{
			if (diaryEntry == null)
			{
				throw new CMSException("Diary entry is null - cannot update");
			}

			if (diaryEntry.Recipients == null || diaryEntry.Recipients.Count == 0)
			{
				throw new CMSException(String.Format("Cannot update diary entry {0} as it has 0 recipients", diaryEntry.ID));
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "UPDATE" }, logonContext.UserId);
				// Collected before any recipient changes, so UpdateForCurrentRecipients works on
				// the IDs that existed at the start and does not rewrite the copies just made for
				// new recipients.
				ArrayList appidsValue = CMS.Data.Diary.DiaryRelationDataSession.Instance.FindRelatedInfoIDs(diaryEntry);
				// An entry with no group still needs updating, so its own ID becomes the single
				// target.
				if (appidsValue.Count == 0)
				{
					appidsValue.Add(diaryEntry.ID);
				}
				// -1 here, which is also the value returned when the lookup fails, makes
				// UpdateForOldRecipients fall back to the entry's own ID.
				int linkID = this.GetDiaryEntryLinkID(diaryEntry.ID);
				// Current recipients come from the stored group, while diaryEntry.Recipients holds
				// the edited list; the helpers below compare the two by user ID.
				ArrayList currentRecipients = GetAllRecipients(diaryEntry);
				UpdateForOldRecipients(diaryEntry, linkID, currentRecipients, userInfo);
				UpdateForNewRecipients(diaryEntry, appidsValue, linkID, currentRecipients, userInfo);
				UpdateForCurrentRecipients(diaryEntry, userInfo, appidsValue);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				throw new CMSException("Failed to update appointment");
			}
		}

		/// <summary>
		/// Works in two passes. The first loads each stored group member by ID and copies the
		/// shared fields from the edited entry, keeping the member's own User and From. The second
		/// writes each member. IDs whose lookup returns null are skipped, and a failure on any
		/// member stops the rest with CMSException.
		/// </summary>
		private void UpdateForCurrentRecipients(DiaryEntryInfo diaryEntry, CMS.Business.User.IUserInfo userInfo, ArrayList appointmentIDs)
		{
			ArrayList appointmentsToBeUpdated = new ArrayList();
			for (int i = 0; i < appointmentIDs.Count; i++)
			{

				int appid = (int)appointmentIDs[i];
				DiaryEntryInfo appointmentInfo = this.innerDataSession.FindByPrimaryKey(appid);
				if (appointmentInfo == null) continue;
				// Sets the ID from the key used for the lookup, so the write below targets that
				// row.
				appointmentInfo.ID = appid;
				appointmentInfo.Subject = diaryEntry.Subject;
				appointmentInfo.Text = diaryEntry.Text;
				appointmentInfo.StartDate = diaryEntry.StartDate;
				appointmentInfo.EndDate = diaryEntry.EndDate;
				appointmentInfo.Type = diaryEntry.Type;
				appointmentInfo.AttachedClients = diaryEntry.AttachedClients;
				appointmentInfo.AttachedCases = diaryEntry.AttachedCases;
				appointmentInfo.AttachedDocuments = diaryEntry.AttachedDocuments;
				appointmentInfo.AttachedContacts = diaryEntry.AttachedContacts;
				appointmentInfo.CopyFollowUp(diaryEntry);

				appointmentsToBeUpdated.Add(appointmentInfo);
			}

			for (int i = 0; i < appointmentsToBeUpdated.Count; i++)
			{
				DiaryEntryInfo diaryEntryInfo = appointmentsToBeUpdated[i] as DiaryEntryInfo;
				if (diaryEntryInfo == null) continue;

				try
				{
					// Relations are replaced wholesale: for each kind the old rows for this entry
					// are deleted, then one row is created per current attachment, so attachments
					// dropped in the edit disappear.
					this.innerDataSession.Update(ref diaryEntryInfo);
					this.innerClientRelationSession.DeleteByDiaryEntryID(diaryEntryInfo.ID);
					foreach (IClientInfoDescriptor client in diaryEntryInfo.AttachedClients)
					{
						this.innerClientRelationSession.Create(diaryEntryInfo.ID, client.ID);
					}
					this.innerCaseRelatonSession.DeleteByDiaryEntryID(diaryEntryInfo.ID);
					foreach (ICaseInfoDescriptor _case in diaryEntryInfo.AttachedCases)
					{
						this.innerCaseRelatonSession.Create(diaryEntryInfo.ID, _case.ID);
					}
					this.innerDocumentRelationSession.DeleteByDiaryEntryID(diaryEntryInfo.ID);
					foreach (IDocumentInfoDescriptor document in diaryEntryInfo.AttachedDocuments)
					{
						this.innerDocumentRelationSession.Create(diaryEntryInfo.ID, document.ID);
					}
					this.innerContactRelationSession.DeleteByDiaryEntryID(diaryEntryInfo.ID);
					foreach (IContactInfoDescriptor contact in diaryEntryInfo.AttachedContacts)
					{
						this.innerContactRelationSession.Create(diaryEntryInfo.ID, contact.ID);
					}
					// A follow-up type of None deletes the stored follow-up; every other type,
					// Complete included, is written with SetFollowUp. Unlike Create, a Complete
					// follow-up is therefore stored here.
					bool result = (diaryEntry.FollowUp == FollowUpType.None)
						? FollowUpDataSession.Instance.Delete(diaryEntryInfo)
						: DiaryEntryDataSession.Instance.SetFollowUp(diaryEntryInfo);

					if (!result)
					{
						CMSLogger.Logger.Warn("It was not possible to create the update the FollowUp");
					}

					// Fires UPDATE for each rewritten member with the acting user's ID.
					this.notificationConnection.Fire(new ObjectEventArgs(NotificationClass.DIARY,
																		 NotificationType.UPDATE, diaryEntryInfo, userInfo.ID));
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					throw new CMSException(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Creates appointments for new recipients that are not among the current
		/// recipients - these are users who have just been added to the list of people
		/// with the appointment
		/// </summary>
		/// <param name="diaryEntry"></param>
		/// <param name="originalIDs"></param>
		private void UpdateForNewRecipients(DiaryEntryInfo diaryEntry, ArrayList originalIDs, int linkID, ArrayList currentRecipients, CMS.Business.User.IUserInfo userInfo)
		{
			// A recipient counts as new when no current recipient has the same user ID; for each
			// one a fresh entry is built from the edited entry, with that user as owner.
			foreach (CMS.Business.User.IUserInfo user in diaryEntry.Recipients)
			{
				bool found = false;
				foreach (CMS.Business.User.IUserInfo currentUser in currentRecipients)
				{
					if (currentUser.ID == user.ID)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					DiaryEntryInfo newAppointment = new DiaryEntryInfo();
					newAppointment.From = diaryEntry.From;
					newAppointment.User = user;
					newAppointment.Subject = diaryEntry.Subject;
					newAppointment.Text = diaryEntry.Text;
					newAppointment.StartDate = diaryEntry.StartDate;
					newAppointment.EndDate = diaryEntry.EndDate;
					newAppointment.Type = diaryEntry.Type;
					newAppointment.AttachedClients = diaryEntry.AttachedClients;
					newAppointment.AttachedCases = diaryEntry.AttachedCases;
					newAppointment.AttachedDocuments = diaryEntry.AttachedDocuments;
					newAppointment.AttachedContacts = diaryEntry.AttachedContacts;
					newAppointment.CopyFollowUp(diaryEntry);

					// CreateForNewRecipient receives the link ID, the group's original IDs and the
					// edited recipient count; the relation rows after it use newAppointment.ID as
					// it stands after this ref call.
					this.innerDataSession.CreateForNewRecipient(ref newAppointment, linkID, originalIDs, diaryEntry.Recipients.Count);
					foreach (IClientInfoDescriptor client in newAppointment.AttachedClients)
					{
						this.innerClientRelationSession.Create(newAppointment.ID, client.ID);
					}
					foreach (ICaseInfoDescriptor _case in newAppointment.AttachedCases)
					{
						this.innerCaseRelatonSession.Create(newAppointment.ID, _case.ID);
					}
					foreach (IDocumentInfoDescriptor document in newAppointment.AttachedDocuments)
					{
						this.innerDocumentRelationSession.Create(newAppointment.ID, document.ID);
					}
					foreach (IContactInfoDescriptor contact in newAppointment.AttachedContacts)
					{
						this.innerContactRelationSession.Create(newAppointment.ID, contact.ID);
					}

					// The follow-up is written for the new copy whatever its type, and the
					// returned flag is not read here.
					DiaryEntryDataSession.Instance.SetFollowUp(newAppointment);

					this.notificationConnection.Fire(new ObjectEventArgs(NotificationClass.DIARY,
																		 NotificationType.CREATE, newAppointment, userInfo.ID));

					// The link ID is read again after each creation, so the next new recipient in
					// this loop is created with the link as it stands after the previous copy was
					// added.
					linkID = this.innerDataSession.GetDiaryEntryLinkID(diaryEntry.ID);
					CMSLogger.Logger.Info(String.Format("APPOINTMENT ACTION: User {0} updated appointment {1} and added user {2}",
															userInfo.ID, diaryEntry.Subject, newAppointment.User.ID));
				}
			}
		}

		/// <summary>
		/// Removes the appointments of current recipients that are not in the new recipients - these
		/// are users who have just been removed from the list of people with the appointment
		/// </summary>
		/// <param name="diaryEntry"></param>
		private void UpdateForOldRecipients(DiaryEntryInfo diaryEntry, int linkID, ArrayList currentRecipients, CMS.Business.User.IUserInfo userInfo)
		{
			// -1 means no link was obtained; the edited entry's own ID is then passed as the link
			// to DeleteForRecipient.
			if (linkID == -1)
			{
				linkID = diaryEntry.ID;
			}
			// A current recipient missing from the edited Recipients, matched by user ID, has its
			// copy removed through DeleteForRecipient, which also receives the edited entry's
			// attachments and the acting user's ID.
			foreach (CMS.Business.User.IUserInfo currentUser in currentRecipients)
			{
				bool stillHere = false;
				foreach (CMS.Business.User.IUserInfo user in diaryEntry.Recipients)
				{
					if (currentUser.ID == user.ID)
					{
						stillHere = true;
						break;
					}
				}

				if (!stillHere)
				{
					this.innerDataSession.DeleteForRecipient(diaryEntry.ID, currentUser.ID, linkID, diaryEntry.AttachedCases, diaryEntry.AttachedClients, diaryEntry.AttachedContacts, diaryEntry.AttachedDocuments, userInfo.ID);
					CMSLogger.Logger.Info(String.Format("APPOINTMENT ACTION: User {0} updated appointment {1} and removed user {2}",
															userInfo.ID, diaryEntry.Subject, currentUser.ID));
				}
			}
		}

		/// <summary>
		/// Checks if there are other users for this appointment
		/// </summary>
		/// <param name="appointmentInfo"></param>
		public bool HasOtherUsers(DiaryEntryInfo appointmentInfo)
		{
			// A null entry returns false before any role check.
			if (appointmentInfo == null)
			{
				return false;
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				// Because the related-ID list can include the entry itself, more than one ID is
				// read as other users. Example: related IDs 10 and 11 give true; a single ID 10 or
				// an empty list gives false.
				ArrayList appidsValue = CMS.Data.Diary.DiaryRelationDataSession.Instance.FindRelatedInfoIDs(appointmentInfo);
				return appidsValue.Count > 1;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				throw new CMSException("Failed to update appointment");
			}
		}

		/// <summary>
		/// Delegates to FindDatesForMonth for the given user and month; a null user or an unset
		/// data session throws CMSException before the role check.
		/// </summary>
		public List<DateTime> GetDatesForMonth(CMS.Business.User.IUserInfo userInfo, DateTime dateTime)
		{
			if (userInfo == null)
			{
				CMSLogger.Logger.Error("The user passed is invalid");
				throw new CMSException("The user passed is invalid");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				return this.innerDataSession.FindDatesForMonth(userInfo, dateTime);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// Same as the overload above, but no user is passed to the data session.
		/// </summary>
		public List<DateTime> GetDatesForMonth(DateTime dateTime)
		{
			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				return this.innerDataSession.FindDatesForMonth(dateTime);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// returns all the DiaryEntries for the associated user between start and end
		/// </summary>
		public DiaryEntryIterator GetAll(CMS.Business.User.IUserInfo userInfo, DateTime start, DateTime end)
		{
			// This overload does not throw for a null user or for data errors: both are logged and
			// answered with an empty iterator, and only a refused role propagates.
			if (userInfo == null)
			{
				CMSLogger.Logger.Error("An invalid user has been passed");
				return new DiaryEntryIterator(new ArrayList(0));
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);

				// Timing is taken only when debug logging is on. Example: 12 entries loaded in a
				// quarter second log "Loaded 12 appointments in 00:00:00.2500000 for user ..."
				// followed by the range.
				long binf = 0L;
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					binf = DateTime.Now.Ticks;
				}

				DiaryEntryIterator des = new DiaryEntryIterator(this.innerDataSession.FindAll(userInfo, start, end));
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					StringBuilder sb = new StringBuilder("Loaded ");
					sb.Append(des.Count);
					sb.Append(" appointments in ");
					sb.Append(TimeSpan.FromTicks(DateTime.Now.Ticks - binf));
					sb.Append(" for user '");
					sb.Append(userInfo.Name);
					sb.Append("' and start '");
					sb.Append(start);
					sb.Append("' and end '");
					sb.Append(end);
					sb.Append("'.");

					CMSLogger.Logger.Debug(sb.ToString());
				}
				return des;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return new DiaryEntryIterator(new ArrayList(0));
			}
		}

		/// <summary>
		/// Range query without a user; data errors give an empty iterator instead of an exception.
		/// </summary>
		public DiaryEntryIterator GetAll(DateTime start, DateTime end)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				return new DiaryEntryIterator(this.innerDataSession.FindAll(start, end));
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return new DiaryEntryIterator(new ArrayList(0));
			}
		}

		/// <summary>
		/// Returns an iterator containing the appointments on the specified date for the specified user.
		/// </summary>
		/// <param name="dateTime"></param>
		public DiaryEntryIterator GetAll(CMS.Business.User.IUserInfo userInfo, DateTime dateTime)
		{
			// Unlike the user-and-range overload, this single-date one throws CMSException for a
			// null user or any data error.
			if (userInfo == null)
			{
				CMSLogger.Logger.Error("The user passed is invalid");
				throw new CMSException("The user passed is invalid");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				return new DiaryEntryIterator(this.innerDataSession.FindAll(userInfo, dateTime));
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// Finds all appointments that are associated to the supplied IClientInfoDescriptor.
		/// </summary>
		public DiaryEntryIterator GetAll(IClientInfoDescriptor clientDes)
		{
			if (clientDes == null)
			{
				CMSLogger.Logger.Error("The client passed is invalid");
				throw new CMSException("The client passed is invalid");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				// Looks up entries through the client relation rows by the client's ID.
				return new DiaryEntryIterator(this.innerClientRelationSession.FindDiaryEntriesByClientID(clientDes.ID));
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// Find all appointments associated to the client or case
		/// </summary>
		/// <param name="infoDes"></param>
		public DiaryEntryIterator GetAll(IDDInfoDescriptor infoDes)
		{
			if (infoDes == null)
			{
				throw new ArgumentNullException("infoDes");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);

				ArrayList entries = new ArrayList();

				// The case test runs first, so a descriptor implementing both interfaces is
				// treated as a case; any other descriptor type yields an empty iterator. Unlike
				// the other lookups, a null argument raises ArgumentNullException.
				if (infoDes is ICaseInfoDescriptor)
				{
					entries.AddRange(this.innerCaseRelatonSession.FindDiaryEntriesByCaseID(infoDes.ID));
				}
				else if (infoDes is IClientInfoDescriptor)
				{
					entries.AddRange(this.innerClientRelationSession.FindDiaryEntriesByClientID(infoDes.ID));
				}

				return new DiaryEntryIterator(entries);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// Finds all appointments that are associated to the supplied IDocumentInfo.
		/// </summary>
		public DiaryEntryIterator GetAll(IDocumentInfo documentInfo)
		{
			if (documentInfo == null)
			{
				CMSLogger.Logger.Error("The document passed is invalid");
				throw new CMSException("The document passed is invalid");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				// Looks up entries through the document relation rows by the document's ID, the
				// same lookup RemoveDocumentFromAppointment uses.
				return new DiaryEntryIterator(this.innerDocumentRelationSession.FindDiaryEntriesByDocumentID(documentInfo.ID));
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// Finds all appointments that are associated to the supplied contact.
		/// </summary>
		public DiaryEntryIterator GetAll(IDataDrivenInfo contactInfo)
		{
			if (contactInfo == null)
			{
				CMSLogger.Logger.Error("The contact passed is invalid");
				throw new CMSException("The contact passed is invalid");
			}

			if (this.innerDataSession == null)
			{
				CMSLogger.Logger.Error("This object has not been instantiated correctly");
				throw new CMSException("This object has not been instantiated correctly");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				// Looks up entries through the contact relation rows by the contact's ID.
				return new DiaryEntryIterator(this.innerContactRelationSession.FindDiaryEntriesByContactID(contactInfo.ID));
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(ex.ToString());
			}
		}

		/// <summary>
		/// special method for retrieving unsynchronised appointments since given date
		/// not to be used for normal business logic reasons.
		/// </summary>
		public ArrayList GetUnSynchronisedAppointments(int userId, DateTime fromDate)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				// Data errors surface here as FindException rather than CMSException.
				return this.innerDataSession.FindUnSynchronised(userId, fromDate);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to find out unsynchronised appointments", ex);
				throw new FindException("Failed to find unsychronised appointments entries on server");
			}
		}

		/// <summary>
		/// Each ID is role-checked and looked up on its own; IDs with no entry are left out, and
		/// other per-ID failures are logged and skipped. Example: IDs 4, 7 and 9 with 7 not found
		/// give a table keyed by 4 and 9.
		/// </summary>
		public Hashtable GetDiaryEntries(int[] diaryEntryIdList)
		{
			Hashtable returnVal = new Hashtable();
			foreach (int diaryEntryId in diaryEntryIdList)
			{
				try
				{
					UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
					RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
					DiaryEntryInfo diaryEntry = this.innerDataSession.FindByPrimaryKey(diaryEntryId);
					if (diaryEntry == null)
					{
						continue;
					}
					returnVal[diaryEntryId] = diaryEntry;
				}
				catch (NotAuthorizedException)
				{
					throw;
				}
				catch (Exception exc)
				{
					CMSLogger.Logger.Error("Failed to retrieve diary entries from database. id=" + diaryEntryId.ToString(), exc);
				}
			}
			return returnVal;
		}

		/// <summary>
		/// GetAppointmentIDs finds the appointment IDs for the supplied linkID
		/// </summary>
		/// <returns>appointment IDs found for the supplied linkID</returns>
		public List<int> GetAppointmentIDs(int linkID)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				// Data errors are logged and give an empty list.
				return this.innerDataSession.GetAppointmentIDs(linkID);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
			return new List<int>();
		}

		public int GetDiaryEntryLinkID(int appointmentID)
		{
			// -1 is returned when the data session call fails; otherwise whatever link ID the data
			// session reports.
			int linkID = -1;
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "READ" }, logonContext.UserId);
				linkID = this.innerDataSession.GetDiaryEntryLinkID(appointmentID);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
			return linkID;
		}
		/// <summary>
		/// Updates the follow up when the follow up is different from the appoinment settings
		/// </summary>
		/// <param name="followUpInfo"></param>
		/// <param name="userInfo"></param>
		public bool SetFollowUp(IFollowUpInfo followUpInfo, CMS.Business.User.IUserInfo userInfo)
		{
			try
			{
				// Only diary entries are handled; any other follow-up returns false before the
				// role check.
				if (!(followUpInfo is DiaryEntryInfo))
				{
					return false;
				}
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "UPDATE" }, logonContext.UserId);
				bool result = CMS.Data.Diary.DiaryEntryDataSession.Instance.SetFollowUp(followUpInfo);
				// MODIFIED is fired only when the data session reports success. Any exception but
				// a refused role is logged and reported as false.
				if (result)
				{
					notificationConnection.Fire(new ObjectEventArgs(NotificationClass.DIARY,
																	 NotificationType.UPDATE, followUpInfo, userInfo.ID));
				}
				return result;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return false;
			}
		}

		/// <summary>
		/// Removes the follow up
		/// </summary>
		/// <param name="followUpInfo"></param>
		/// <param name="userInfo"></param>
		public bool RemoveFollowUp(IFollowUpInfo followUpInfo, CMS.Business.User.IUserInfo userInfo)
		{
			try
			{
				// As in SetFollowUp, non-diary follow-ups return false before any role check.
				if (!(followUpInfo is DiaryEntryInfo))
				{
					return false;
				}
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Appointments", new string[] { "UPDATE" }, logonContext.UserId);
				// Removing the follow-up needs the UPDATE permission, not DELETE; an UPDATE
				// notification is fired only when the delete reports success, and other errors
				// become false.
				bool result = CMS.Data.FollowUp.FollowUpDataSession.Instance.Delete(followUpInfo);
				if (result)
				{
					notificationConnection.Fire(new ObjectEventArgs(NotificationClass.DIARY,
																	 NotificationType.UPDATE, followUpInfo, userInfo.ID));
				}
				return result;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return false;
			}
		}

		public FollowUpIterator GetFollowUps(CMS.Business.User.IUserInfo userInfo, DateTime start, DateTime end)
		{
			try
			{
				// The data session's follow-ups are kept only when IsActive for this user and
				// range; any failure becomes CMSException.
				ArrayList array = CMS.Data.Diary.DiaryEntryDataSession.Instance.FindDiaryFollowUps(userInfo, start, end);
				ArrayList active = new ArrayList();
				foreach (IFollowUpInfo followUp in array)
				{
					if (followUp.IsActive(userInfo, start, end))
					{
						active.Add(followUp);
					}
				}
				return new FollowUpIterator(active);
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				throw new CMSException("Failed to get Follow ups");
			}
		}

		#endregion

		#region INotificationSink implementation
		/// <summary>
		/// Receives the DOCUMENT DELETE events registered in phase 2. Only DELETE events carrying
		/// an IDocumentInfo are acted on, and every error is logged, not passed back to the
		/// notifier.
		/// </summary>
		public void OnEvent(ObjectEventArgs newEvent)
		{
			try
			{
				if (newEvent.EventType == NotificationType.DELETE)
				{
					IDocumentInfo docInfo = newEvent.EventObject as IDocumentInfo;
					if (docInfo == null)
					{
						return;
					}
					this.RemoveDocumentFromAppointment(docInfo.ID);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
		#endregion

		private void RemoveDocumentFromAppointment(int documentId)
		{
			try
			{
				// Finds every appointment that references the deleted document through the
				// document relation rows.
				ArrayList appointments = this.innerDocumentRelationSession.FindDiaryEntriesByDocumentID(documentId);
				for (int i = 0; i < appointments.Count; i++)
				{
					DiaryEntryInfo appointment = appointments[i] as DiaryEntryInfo;
					if (appointment == null) continue;
					// Walks the attachments from last to first, so removing one does not shift the
					// items still to be visited.
					for (int j = appointment.AttachedDocuments.Count; j > 0; j--)
					{
						IDocumentInfoDescriptor document = appointment.AttachedDocuments[j - 1];
						if (document != null && document.ID == documentId)
						{
							appointment.AttachedDocuments.Remove(document);
						}
						// Update is called with a new UserInfo whose ID is -1 as the acting user,
						// so notifications and log lines from this path carry -1. Update's own
						// rules apply, including non-empty Recipients, and a failure stops the
						// remaining appointments and is only logged.
						CMS.Business.User.IUserInfo user = new CMS.Business.User.UserInfo();
						user.ID = -1;
						this.Update(ref appointment, user);
						CMSLogger.Logger.Debug(String.Format("Removed document attachment {0} from appointment {1}", documentId, appointment.ID));
					}

				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}


	}
}
