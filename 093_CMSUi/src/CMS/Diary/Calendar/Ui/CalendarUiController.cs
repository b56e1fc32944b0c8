/*
 * Wraps the diary calendar management session, which is resolved once per instance. Each create,
 * delete or update first calls the session and then broadcasts a local DIARY notification through
 * EventSinkResponse, carrying the affected calendar or descriptor. Delete asks for confirmation in
 * message boxes, and update edits the calendar in a modal CalendarForm. The class also builds
 * default appointment subjects from a client or case descriptor.
 */
using System;
using System.Text;
using CMS.Diary.Calendar.Shared;
using CMS.Business.DataDriven;
using CMS.Ui.Calendar;
using CMS.Diary.Calendar.Ui;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.User;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Diary.Calendar.Ui
{
	public class CalendarUiController
	{

		#region Data
		private IDiaryCalendarMgmtSession _session = null;
		
		#endregion
		
		public CalendarUiController()
		{
			this._session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
		}

		/// <summary>
		/// A client gives "Name phone" and a case gives "Name phone re: CaseName", or just " re:
		/// CaseName" when its client is not found. Any other descriptor gives an empty string.
		/// </summary>
		public string GetDefaultAppointmentSubject(IDDInfoDescriptor infoDes)
		{
			StringBuilder sb = new StringBuilder();

			if( infoDes is IClientInfoDescriptor )
			{
				IClientInfoDescriptor clientInfoDes = infoDes as IClientInfoDescriptor;

				IClientInfo clientInf = BusinessAdapter.Instance.Client.GetClientByID(clientInfoDes.ID);
				sb.Append(clientInf.Name);
				sb.Append(" ");
				sb.Append(clientInf.ToPhoneString());
			}
			else if (infoDes is ICaseInfoDescriptor)
			{
				ICaseInfoDescriptor caseInfoDes = infoDes as ICaseInfoDescriptor;

				IClientInfo clientInf = BusinessAdapter.Instance.Client.GetClientByID(caseInfoDes.ClientId);
				if (clientInf != null)
				{
					sb.Append(clientInf.Name);
					sb.Append(" ");
					sb.Append(clientInf.ToPhoneString());
				}
				sb.Append(" re: ");
				sb.Append(caseInfoDes.Name);
			}

			String subject = sb.ToString();
			// Capped at 100 characters; for example, a 130-character subject keeps only its first
			// 100.
			return subject.Length > 100 ? subject.Substring(0, 100) : subject;
		}

		public IDiaryCalendar CreateCalendar(IDiaryCalendar calendar)
		{
			// The session's returned calendar, not the argument, is broadcast and returned.
			calendar = _session.CreateCalendar(calendar);
			NotificationClass nObjClass = NotificationClass.DIARY;
			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(nObjClass.ToString(), NotificationType.CREATE, calendar));

			return calendar;
		}

		private void OnCloseAuditLogClick(object sender, EventArgs e)
		{
			// Closes the form two parents above the sender, and does nothing when that parent is
			// not a Form.
			Form form = (sender as Control).Parent.Parent as Form;

			if (form != null)
				form.Close();
		}

		/// <summary>
		/// Returns true only when the user confirmed and the calendar was deleted; a refusal or the
		/// default-calendar guard gives false.
		/// </summary>
		public bool DeleteCalendar(IDiaryCalendarInfoDescriptor calendar)
		{
			int defaultUser = _session.GetDefaultUserForCalendar(calendar.ID);

			// -1 means that no user has this calendar as their default.
			if (defaultUser != -1)
			{
				IUserInfo user = BusinessAdapter.Instance.User.GetUserByID(defaultUser);
				MessageBox.Show(string.Format("This calendar may not be deleted as it is the default calendar for user {0}", user != null ? user.FriendlyName : defaultUser.ToString()), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				int nrOfAppointments = _session.GetAppointmentCountForCalendar(calendar.ID);

				string text = string.Format("Are you sure you want to delete the Calendar {0}?", calendar.Name);

				// For example, 3 appointments adds "There are 3 existing appointments" to the
				// question.
				if (nrOfAppointments > 0)
					text = string.Format("Are you sure you want to delete the Calendar {0}? There are {1} existing appointments for this calendar.", calendar.Name, nrOfAppointments);

				if (MessageBox.Show(text, DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				{
					_session.DeleteCalendar(calendar.ID);

					NotificationClass nObjClass = NotificationClass.DIARY;
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(nObjClass.ToString(), NotificationType.DELETE, calendar));
					return true;
				}
			}
			return false;
		}

		public void UpdateCalendar(IDiaryUserCalendar userCalendar, IWin32Window parentWindow)
		{
			try 
			{	
				// The calendar is reloaded by ID, so the dialog edits the session's current copy.
				IDiaryCalendar diaryCalendar = _session.GetCalendar(userCalendar.ID);

				CalendarForm calendarForm = new CalendarForm(diaryCalendar);
				calendarForm.FormBorderStyle = FormBorderStyle.Sizable;
				DialogResult result = calendarForm.ShowDialog(parentWindow);
				// A cancelled dialog saves nothing and sends no notification.
				if (result != DialogResult.OK)
					return;

				IDiaryCalendar newDiaryCalendar = _session.UpdateCalendar(calendarForm.Calendar);

				NotificationClass nObjClass = NotificationClass.DIARY;
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(nObjClass.ToString(), NotificationType.UPDATE, newDiaryCalendar));
			} 
			catch( Exception errException ) 
			{
				// Errors are logged and swallowed, and callers get no result to tell success from
				// failure.
				CMSLogger.Logger.Error(errException);
			}
		}
	}
}
