/*
 * Defines the call-log sidebar button: it sets its label and subscribes to call-log notifications
 * of unknown type. It creates no options panel and hands back an empty placeholder form panel.
 */
using CMS.Ui.Forms;
using CMS.Business.Notification;

namespace CMS.Ui.Diary.Beta.Features
{
    public class CallLogFeatureButton : OutlookBarButton
    {
        public CallLogFeatureButton()
        {
            Text = "Call Logs";
            NotifyClass = NotificationClass.CALLLOG;
            NotifyType = NotificationType.Unknown;
        }

        public override OutlookBarOptionPanel CreateOptionsPanel()
        {
            return null;
        }

        public override OutlookBarFormPanel CreateFormPanel()
        {
            return new DummyCallLogFeatureFormPanel();
        }
    }
}
