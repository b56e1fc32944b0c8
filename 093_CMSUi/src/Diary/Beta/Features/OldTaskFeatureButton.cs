/*
 * Defines an Outlook-bar button titled "Tasks" that listens for reminder notifications as
 * information. It supplies an OldTaskFeatureOptionPanel for options and a TaskFeatureFormPanel for
 * the form area.
 */
using System.Windows.Forms;
using CMS.Business.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features
{
    public class OldTaskFeatureButton : OutlookBarButton
    {
        public OldTaskFeatureButton()
        {
            this.Text = "Tasks";
            this.NotifyClass = NotificationClass.REMINDER;
            this.NotifyType = NotificationType.Info;
        }

        public override OutlookBarOptionPanel CreateOptionsPanel()
        {
            return new OldTaskFeatureOptionPanel();
        }

        public override OutlookBarFormPanel CreateFormPanel()
        {
            return new TaskFeatureFormPanel();
        }
    }
}
