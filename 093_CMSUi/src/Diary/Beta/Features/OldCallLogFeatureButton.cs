/*
 * Defines the older call-log sidebar button: it sets its label and subscribes to call-log
 * notifications of unknown type. Each time it is asked, it creates a new older call-log option
 * panel or form panel.
 */
using CMS.Ui.Forms;
using CMS.Business.Notification;

namespace CMS.Ui.Diary.Beta.Features
{
    public class OldCallLogFeatureButton : OutlookBarButton
    {
        public OldCallLogFeatureButton()
        {
            Text = "Call Logs";
            NotifyClass = NotificationClass.CALLLOG;
            NotifyType = NotificationType.Unknown;
        }

        public override OutlookBarOptionPanel CreateOptionsPanel()
        {
            return new OldCallLogFeatureOptionPanel();
        }

        public override OutlookBarFormPanel CreateFormPanel()
        {
            return new OldCallLogFeatureFormPanel();
        }
    }
}
