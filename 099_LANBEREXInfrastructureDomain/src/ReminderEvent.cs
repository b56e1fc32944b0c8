/*
 * ReminderEvent extends Event with an optional TaskID; Initialise is empty, so construction and
 * deserialization add no state beyond the base type.
 */
#region --- Using ---
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class ReminderEvent : Event
    {
        #region Constructor
        public ReminderEvent()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        #endregion

        #endregion

        #region --- Persisted Properties ---
        [DataMember]
        public long? TaskID { get; set; }

        /// <summary>
        /// Outside the data contract, so a deserialized reminder carries only TaskID and leaves
        /// Task null.
        /// </summary>
        public virtual Task Task { get; set; }

        #endregion
    }
}
