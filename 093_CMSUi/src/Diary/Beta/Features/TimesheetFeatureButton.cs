/*
 * Bar button for timesheets: labelled Timesheets, with notification class TIMESHEET and type ALL,
 * it creates a new option panel and form panel for the feature each time the bar asks.
 */
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Notification;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features
{
    class TimesheetFeatureButton : OutlookBarButton
    {
        public TimesheetFeatureButton()
        {
            Text = "Timesheets";
            NotifyClass = NotificationClass.TIMESHEET;
            NotifyType = NotificationType.ALL;
        }

        public override OutlookBarOptionPanel CreateOptionsPanel()
        {
            return new TimesheetFeatureOptionPanel();
        }

        public override OutlookBarFormPanel CreateFormPanel()
        {
            return new TimesheetFeatureFormPanel();
        }
    }
}
