// The messages that the matter editor shows for a matter's notifications, by notification name
// (the names and labels of NotificationNames).
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities {
    public class NotificationMessages {

        private static global::System.Resources.ResourceManager resourceMan;

        internal NotificationMessages() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.BusinessCore.BusinessEntities.NotificationMessages", typeof(NotificationMessages).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
