using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Util;
using CMS.Ui.Util;

namespace CMS.Ui.Notification
{
    /// <summary>
    /// Event args for events raised inside this client; every constructor stamps the logged-on
    /// user's ID, so a user must be logged on.
    /// </summary>
    public class LocalObjectEventArgs : ObjectEventArgs
    {

        /// <summary>
        /// The enum's description text, not its name, becomes the event class string.
        /// </summary>
        public LocalObjectEventArgs(NotificationClass eventClass, NotificationType eventType, object eventObject) 
			: base(EnumUtil.GetDescription(eventClass), eventType, eventObject, Authentication.Instance.LoggedOnUser.ID)
        {
        }

        /// <summary>Use where what you have is a local event class that you've defined.</summary>
        public LocalObjectEventArgs(string eventClass, NotificationType eventType, object eventObject)
            : base(eventClass, eventType, eventObject, Authentication.Instance.LoggedOnUser.ID)
        {
        }

        /// <summary>By default we use the model name of an element as its event class to support case based processing off an info - you can instead pass through an event class.</summary>
        public LocalObjectEventArgs(IDDInfoDescriptor oid, NotificationType eventType)
            : base(oid.ModelId, eventType, oid, Authentication.Instance.LoggedOnUser.ID)
        {
        }
    }
}
