using System.Text;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Resources;
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    #region krypton
    // Wraps the underlying MatterNotification object providing formatted (for UI) access to the underlying property values.
    public class FormattedMatterNotification : MatterNotificationDecorator
    {
        public FormattedMatterNotification(MatterNotification inner): base(inner)
        {}

        /// <summary>
        /// Looks up the notification name as a resource key; a name with no matching resource gives
        /// null.
        /// </summary>
        public string NotificationDisplayName
        {
            get
            {
                return NotificationMessages.ResourceManager.GetString(base.Inner.NotificationName);
            }
        }       
    }
    #endregion krypton
}
