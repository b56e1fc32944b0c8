/*
 * Two EventArgs subclasses that are also data contracts. One carries a point in time; the other
 * carries event criteria and a list of events, and it runs Initialise on both construction and
 * deserialization.
 */
using LANBEREX.WebService.ServiceContracts.Constants;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;

    #region class ExpiringEventsEventArgs
    [DataContract]
    public class ExpiringEventsEventArgs : EventArgs
    {
        [DataMember]
        public DateTime PointInTime { get; set; }
    }
    #endregion

    #region class GatheringEventsEventArgs
    [DataContract]
    public class GatheringEventsEventArgs : EventArgs
    {
        /// <summary>
        /// The private field, not the getter-only Criteria property, is the data member, so
        /// criteria is restored without needing a setter.
        /// </summary>
        [DataMember]
        private EventCriteria criteria = null;
        #region Constructors

        public GatheringEventsEventArgs() : this(null) { }
        public GatheringEventsEventArgs(EventCriteria criteria)
        {
            this.Initialise();

            this.criteria = criteria;
        }

        #endregion

        public EventCriteria Criteria { get { return this.criteria; } }

        [DataMember]
        public IList<Event> Events { get; private set; }

        /// <summary>
        /// DataContractSerializer skips constructors, so this callback runs Initialise before
        /// members are read, and Events becomes an empty list if the payload lacks it.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            this.Initialise();
        }

        /// <summary>
        /// Copies an existing Events into a new List&lt;Event&gt;, or otherwise creates an empty
        /// one.
        /// </summary>
        private void Initialise()
        {
            if (this.Events != null)
                this.Events = new List<Event>(this.Events);
            else
                this.Events = new List<Event>();
        }
    }
    #endregion
}
