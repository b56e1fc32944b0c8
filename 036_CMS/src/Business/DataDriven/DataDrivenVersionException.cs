using System;
using CMS.Business.Notification;
using System.Runtime.Serialization;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Self contained exception thrown by DataDriven UpdateHook to allow notification to be sent
    /// </summary>
    [Serializable]
    public class DataDrivenVersionException : ApplicationException, ISerializable
    {
        /// <summary>
        /// Carries everything needed to send a notification, so a catcher can act without other
        /// state.
        /// </summary>
        private IDDInfoDescriptor desc;

        /// <summary>
        /// Get/Set
        /// </summary>
        public IDDInfoDescriptor Desc
        {
            get { return desc; }
            set { desc = value; }
        }

        int userId;

        /// <summary>
        /// Get/Set
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        NotificationClass notificationClass;

        /// <summary>
        /// Get/Set
        /// </summary>
        public NotificationClass NotificationClass
        {
            get { return notificationClass; }
            set { notificationClass = value; }
        }

        NotificationType notificationType;

        /// <summary>
        /// Get/Set
        /// </summary>
        public NotificationType NotificationType
        {
            get { return notificationType; }
            set { notificationType = value; }
        }

        /// <summary>
        /// Default Constructor (See Microsoft - Creating Exception Classes)
        /// </summary>
        public DataDrivenVersionException()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        public DataDrivenVersionException(string message, DataDrivenVersionData data)
            : this(message, data.desc, data.userId, data.notificationClass, data.notificationType)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="desc">Info description</param>
        /// <param name="userId">User Id</param>
        /// <param name="notificationClass">Notification class</param>
        /// <param name="notificationType">Notificiation Type</param>
        public DataDrivenVersionException(string message, IDDInfoDescriptor desc, int userId, NotificationClass notificationClass, NotificationType notificationType)
            : base(message)
        {
            // Only this constructor and the deserialisation constructor fill the notification
            // fields; the others leave them null or zero.
            this.desc = desc;
            this.userId = userId;
            this.notificationClass = notificationClass;
            this.notificationType = notificationType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="inner">Inner Exception</param>
        public DataDrivenVersionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialisation Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public DataDrivenVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys "d", "u", "c" and "t" must match those written in GetObjectData, or
            // deserialisation fails to find the values.
            desc = (IDDInfoDescriptor) info.GetValue("d", typeof(IDDInfoDescriptor));
            userId = info.GetInt32("u");
            // The enums are read back as Int32, so their underlying type must stay int for this
            // cast to round-trip.
            notificationClass = (NotificationClass) info.GetInt32("c");
            notificationType = (NotificationType) info.GetInt32("t");
        }

        /// <summary>
        /// Implementation of ISerializable
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data goes first so the message and inner exception survive alongside the
            // notification fields.
            base.GetObjectData(info, context);

            // The descriptor is stored as an object, so its concrete type must itself be
            // serializable for the exception to cross a boundary.
            info.AddValue("d", desc);
            info.AddValue("u", userId);
            info.AddValue("c", notificationClass);
            info.AddValue("t", notificationType);
        }
    }
}
