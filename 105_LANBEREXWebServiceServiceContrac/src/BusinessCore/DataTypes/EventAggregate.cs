/*
 * Pairs a domain Event with the Task used as its reminder, so both are serialized and returned
 * together.
 */
using LANBEREX.WebService.ServiceContracts.Constants;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;

    #region class EventAggregate
    [DataContract]
    public class EventAggregate
    {
        #region properties
        [DataMember]
        public Event               Event                    { get; set; }

        /// <summary>
        /// Task here is the domain type from LANBEREX.Infrastructure.Domain, not
        /// System.Threading.Tasks.Task, which this file does not import.
        /// </summary>
        [DataMember]
        public Task                ReminderEventTask        { get; set; }
        #endregion
    }
    #endregion
}
