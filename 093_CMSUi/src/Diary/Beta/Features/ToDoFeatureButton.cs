using CMS.Business.Notification;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features
{
    public class ToDoFeatureButton : OutlookBarButton
    {
        #region Constructors

        public ToDoFeatureButton()
            : base()
        {
            Text = "Follow Up";
            NotifyClass = NotificationClass.REMINDER;
            NotifyType = NotificationType.ALL;
        }

        #endregion

        #region Overridden Methods

        public override OutlookBarOptionPanel CreateOptionsPanel()
        {
            return new ToDoFeatureOptionPanel();
        }

        public override OutlookBarFormPanel CreateFormPanel()
        {
            return new ToDoFeatureFormPanel();
        }

        #endregion
    }
}
