using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// DataType for Search Criteria used to search for Matter Notifications.
    /// </summary>
    [DataContract]
    public class MatterNotificationSearchCriteria
    {
        /// <summary>
        /// Min Date of the notification. Allows for searching within a date range. 
        /// If the MaxDate is null the system will search from the MinDate to the current date.
        /// </summary>
        [DataMember]
        public DateTime?  MinDate { get; set; }

        /// <summary>
        /// Max Date of the notification. If the MaxDate is null the system will search from the MinDate to the current date.
        /// </summary>
        [DataMember]
        public DateTime?  MaxDate { get; set; }

        /// <summary>
        /// Name of the notification that the system will search against. 
        /// If the property is null, the system can seach against all notifications if other paremeters are available.
        /// </summary>
        [DataMember]
        public string NotificationName { get; set; }

        /// <summary>
        /// The ID of the matter notification the system should search against for a perticular matter. If the matter notification id is not supplied the system will return all the notifications of a given matter.
        /// </summary>
        [DataMember]
        public long?  MatterNotificationID { get; set; }
    }
}
