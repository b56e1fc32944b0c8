using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Calendar;
using CMS.Ui.Case.Digest;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Diary.Calendar.Ui
{
	/// <summary>
	/// Activities relating to appointments.
	/// </summary>
	public class CalendarAppointmentActivitySource : AActivitySource
	{
		private static string NAME = "Appointments";

		/// <summary>
		/// Creates the appointment activity source.
		/// </summary>
		public CalendarAppointmentActivitySource() 
			: base(NAME, "oe.diaryappointment")
		{
		}
		
		
		/// <summary>
		/// Notification class
		/// </summary>
		public override string NotifyClass
		{
			get
			{
				return CMS.Business.Notification.NotificationClass.DIARYAPPOINTMENT.ToString();
			}
		}
		
		/// <summary>
		/// Is this info descriptor supported by this activity source.
		/// </summary>
		/// <param name="infoDes">Descriptor to check.</param>
		/// <returns>Always true.</returns>
		public override bool Supports(IDDInfoDescriptor infoDes)
		{
			// Every descriptor is accepted; filtering happens later through the permission check
			// in GetObjects.
			return true;
		}

		/// <summary>
		/// Check to see if the source object is an appointment.
		/// </summary>
		/// <param name="info">Info object to check.</param>
		/// <returns>True if it's an appointment, false if not.</returns>
		public override bool IsSource(IInfo info)
		{
			return info is IDiaryAppointment;
		}

		/// <summary>
		/// Check to see if the appointment has an attachment by ID attached
		/// to it.
		/// </summary>
		/// <param name="info">Appointment to check.</param>
		/// <param name="infoId">ID of the attachment.</param>
		/// <returns>True if the appointment has the attachment, false if not.</returns>
		public override bool HasInfo(IInfo info, int infoId)
		{
			IDiaryAppointment appointment = info as IDiaryAppointment;
			if (appointment == null)
				return false;

			foreach(IDDInfoDescriptor attachment in appointment.Attachments)
			{
				if (attachment.ID == infoId)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Check to see if these two info objects are the same and
		/// from the same source.
		/// </summary>
		/// <param name="infoA">Info A</param>
		/// <param name="infoB">Info B</param>
		/// <returns>True if they match, false if not.</returns>
		public override bool Matches(IInfo infoA, IInfo infoB)
		{
			// Only IDs are compared; neither object's type or source is checked, and a null
			// argument throws.
			return infoA.ID == infoB.ID;
		}

		/// <summary>
		/// Get object relating to this activity based on which document provided
		/// in the Collection.
		/// </summary>
		/// <param name="infoDes">Info descriptor matching on this appointment</param>
		/// <returns>Collection of objects matching on these activities.</returns>
		public override Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible)
		{
			var allLinkedDocBs = new List<IDDInfoDescriptor>();
			allLinkedDocBs.Add(infoDes);
			// For a client, the client's own descriptor is queried first, then its cases if matter
			// activities are visible.
			if(infoDes is IClientInfoDescriptor)
			{
				if(isMatterViewActivitiesVisible)
					allLinkedDocBs.AddRange(DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoDes.ID));
			}

			Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> returnDict = new Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>>();

			foreach (IDDInfoDescriptor linkedInfoDes in allLinkedDocBs)
			{
				// Descriptors the logged-on user has no permission on are skipped, so their
				// appointments never appear.
				if(!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, linkedInfoDes))
					continue;
					
				Dictionary<int, DateTime> receivedIds = (BusinessAdapter.Instance.Calendar as IActivityMgmtSession).GetActivityItems(linkedInfoDes);
				foreach (KeyValuePair<int, DateTime> kvp in receivedIds)
				{
					// An appointment linked to both the client and one of its cases is kept once,
					// under the descriptor seen first, which is the client.
					if(!returnDict.ContainsKey(kvp.Key))
					{
						returnDict.Add(kvp.Key, new Tuple<DateTime, IDDInfoDescriptor>(kvp.Value, linkedInfoDes));
					}
				}
			}
			return returnDict;
		}


		/// <summary>
		/// Get a collection of Activity definitions based on the IDs provided.
		/// </summary>
		/// <param name="ids">Collection of IDs to create activities from.</param>
		/// <returns>Collection of ActivityInfo objects.</returns>
		public override List<ActivityInfo> GetObjects(List<ActivityItem> ids)
		{
			List<ActivityInfo> activities = new List<ActivityInfo>();
			IActivityMgmtSession activityMgmtSession = BusinessAdapter.Instance.Calendar as IActivityMgmtSession;
			// Appointments come back in one batch call; each is matched to its request by ID to
			// recover the descriptor it was found under.
			foreach (IDiaryAppointment appointment in activityMgmtSession.GetActivityItems(ids.Select(x => x.Id).ToList()))
			{
				// If no request has that ID, or it has no descriptor, the activity is made with a
				// null descriptor.
				activities.Add(MakeActivity(appointment,ids.Where(x=>x.Id==appointment.ID).FirstOrDefault()?.ActiveItemDescriptor?.Item2));				
			}
			return activities;
		}

		/// <summary>
		/// Get all the follow ups for the user.
		/// </summary>
		/// <param name="userInfo">User to get follow ups for.</param>
		/// <returns>Collection of follow ups.</returns>
		public override ArrayList GetFollowUps(IUserInfo userInfo, System.DateTime start, System.DateTime end)
		{
			// GetAllAndRelease reads the whole iterator into a list before the loop, so the
			// follow-ups are iterated after release.
			ArrayList followUps = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Calendar.GetFollowUps(userInfo, start, end));
			ArrayList activities = new ArrayList(followUps.Count);
			foreach (IDiaryAppointment info in followUps)
			{
				activities.Add(MakeActivity(info));
			}
			return activities;
		}


		/// <summary>
		/// Make an activity from an appointment.
		/// </summary>
		/// <param name="info">Info object to adapt.</param>
		/// <returns>Activity version of the appointment.</returns>
		public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor=null)
		{
			// check to see that this is an appointment.
			IDiaryAppointment appointment = info as IDiaryAppointment;

			if (appointment == null)
				return null;

			// make activity from the appointment.
			return new ActivityInfo(
				appointment,
				appointment.Subject == string.Empty ? appointment.Message : appointment.Subject,
				DateTimeUtil.ToLocalDt(appointment.StartDate),
				this,
				CMSImageList.Instance.Diary, appointment.CreatorId, infoDescriptor);
		}

		/// <summary>
		/// Get display properties for this object.
		/// </summary>
		/// <param name="info">Info to get properties for.</param>
		/// <returns>A map of displayable properties.</returns>
		public override Dictionary<string, string> GetDisplayProperties(IInfo info)
		{
			// check to see that this is an appointment.
			IDiaryAppointment appointment = info as IDiaryAppointment;

			if (appointment == null)
				return new Dictionary<string, string>(); 

			// Appointments add no display properties of their own, so appointments and other
			// objects both get an empty map.
			Dictionary<string, string> property = new Dictionary<string, string>();
			return property;
		}

		/// <summary>
		/// Get the subject of the appointment, or if it doesn't exist, it's message.
		/// </summary>
		/// <param name="info">Info object to load.</param>
		/// <returns>String subject.</returns>
		public override string GetSubject(IInfo info)
		{
			// check to see that this is an appointment.
			IDiaryAppointment appointment = info as IDiaryAppointment;

			if (appointment == null)
				return string.Empty;

			// Same fallback as MakeActivity: the message is used only when the subject is exactly
			// empty.
			return appointment.Subject != string.Empty ? appointment.Subject : appointment.Message;
		}

		/// <summary>
		/// Get the message of the appointment
		/// </summary>
		/// <param name="info">Info object.</param>
		/// <returns>String message.</returns>
		public override string GetMessage(IInfo info)
		{
			// check to see that this is an appointment.
			IDiaryAppointment appointment = info as IDiaryAppointment;

			if (appointment == null)
				return string.Empty;

			return appointment.Message;
		}

		public override CMSMenuCommand GetNewMenuCommand(IDDInfoDescriptor infoDes)
		{
			// No descriptor means no New command, since the new appointment must be attached to
			// something.
			if(infoDes==null) return null;
				IDiaryAppointment appointment = new DiaryAppointment();
			appointment.StartDate = DateTime.Now;
			// The default length is 30 minutes; DateTime.Now is read twice, so the end can be
			// slightly more than 30 minutes after the start.
			appointment.EndDate = DateTime.Now.AddMinutes(30);
			appointment.Attachments.Add(infoDes);
			return new OpenDiaryAppointmentMenuCommand(appointment);
		}

		/// <summary>
		/// Get the menu commands... open appointment and delete appointment.
		/// </summary>
		/// <param name="info">Info object</param>
		/// <returns>An empty collection if something is wrong with the info, otherwise a collection of menu commands.</returns>
		public override ArrayList GetMenuCommands(IInfo info, IDDInfoDescriptor infoDes)
		{
			// check to see that this is an appointment.
			IDiaryAppointment appointment = info as IDiaryAppointment;

			if (appointment == null)
				return new ArrayList(0);

			// add an open command and a delete command...
			ArrayList commands = new ArrayList();
			commands.Add(new OpenDiaryAppointmentMenuCommand(appointment));
			commands.Add(new DeleteDiaryAppointmentMenuCommand(appointment));
			return commands;
		}


		/// <summary>
		/// Launch the appointment.
		/// </summary>
		/// <param name="info">Info to load.</param>
		/// <param name="readOnly">True if it should be read only, false if not.</param>
		public override void OnLaunch(IInfo info, bool readOnly)
		{
			// The launch may be requested from a background thread; the edit form must be built on
			// the MDI parent's UI thread.
			if (DesktopMdiParent.Instance.MdiParent.InvokeRequired)
			{
				DesktopMdiParent.Instance.MdiParent.Invoke(new Action<IInfo, bool>(ThreadSafeLaunch), new object[] { info, readOnly });
			}
			else
			{
				ThreadSafeLaunch(info, readOnly);
			}
		}

		private void ThreadSafeLaunch(IInfo info, bool readOnly)
		{
			// get the appointment.
			IDiaryAppointment appointment = info as IDiaryAppointment;
			if (appointment == null)
				return;
		
			IDiaryCalendarMgmtSession diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
			// Only the logged-on user's calendars are offered in the edit form, whoever owns the
			// appointment.
			List<IDiaryUserCalendar> calendars = diarySession.GetCalendarsForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
			
			AppointmentEditForm form = new AppointmentEditForm(appointment, calendars);
			form.StartPosition = FormStartPosition.CenterScreen;
			// Shown inside the MDI container, not modally, unlike the Open menu command.
			CMS.Ui.Forms.Calendar.AppointmentFormMDIHelper.ShowInMDIContainer(form);
		}

		/// <summary>
		/// Delegate the handling of the Set Follow Up to the 
		/// activity. Return true if we have handled the follow up.
		/// false if not.
		/// </summary>
		/// <param name="followUpInfo">Follow up info.</param>
		/// <param name="userInfo">User performing the follow up.</param>
		public override bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
		{
			IDiaryCalendarMgmtSession diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

			// The notification is raised only when the diary session reports the follow-up as
			// handled.
			bool handled = diarySession.SetFollowUp(followUpInfo, userInfo);

			if (handled)
			{
				EventSinkResponse.Instance.Respond(
					new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
			}

			return handled;
		}

		/// <summary>
		/// Delegate the handling of the Remove Follow Up to the 
		/// activity. Return true if we have handled the follow up.
		/// false if not.
		/// </summary>
		/// <param name="followUpInfo">Follow up info.</param>
		/// <param name="userInfo">User performing the follow up.</param>
		public override bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
		{
			IDiaryCalendarMgmtSession diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

			// Mirrors SetFollowUp; listeners get an Update notification for both setting and
			// removing a follow-up.
			bool handled = diarySession.RemoveFollowUp(followUpInfo, userInfo);

			if (handled)
			{
				EventSinkResponse.Instance.Respond(
					new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
			}

			return handled;
		}
	}
}
