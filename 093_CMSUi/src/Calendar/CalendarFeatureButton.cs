using CMS.Business.Notification;
using CMS.Ui.Calendar;

namespace CMS.Ui.Forms.Calendar
{
    /// <summary>
    /// The diary's calendar section: its options list the calendars, its form panel the scheduler
    /// of their appointments. It listens to every diary appointment notification.
    /// </summary>
    public class CalendarFeatureButton : OutlookBarButton
    {
        public CalendarFeatureButton()
        {
            Text = "Calendar";
            NotifyClass = NotificationClass.DIARYAPPOINTMENT;
            NotifyType = NotificationType.ALL;
        }

        public override OutlookBarOptionPanel CreateOptionsPanel()
        {
            return new CalendarOptionPanel();
        }

        public override OutlookBarFormPanel CreateFormPanel()
        {
            return new CalendarFormPanel();
        }
    }
}
