/*
 * Defines a navigation-bar button captioned "Calendar (Legacy)" that is tied to diary-appointment
 * creation notifications and builds the old appointment option and form panels when asked.
 */
using CMS.Business.Notification;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features
{
	/// <summary>
	/// Summary description for AppointmentFeatureButton.
	/// </summary>
	public class AppointmentFeatureButton : OutlookBarButton
	{
		public AppointmentFeatureButton() : base()
		{
			Text = "Calendar (Legacy)";
			NotifyClass = NotificationClass.DIARYAPPOINTMENT;
			NotifyType = NotificationType.CREATE;
		}

		/// <summary>
		/// Each call returns a new panel instance, and nothing is cached here.
		/// </summary>
		public override OutlookBarOptionPanel CreateOptionsPanel()
		{
            return new OldAppointmentFeatureOptionPanel();
		}

		public override OutlookBarFormPanel CreateFormPanel()
		{
            return new OldAppointmentFeatureFormPanel();
		}
	}
}
