/*
 * Maps calendar dates to per-day task flags, and always starts with an empty map.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class TaskCalendarData
    {
        public TaskCalendarData()
        {
            this.Initialize();
        }

        /// <summary>
        /// The serializer runs no constructor, so this sets an empty map first. A payload without
        /// DayData then yields an empty map instead of null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        private void Initialize()
        {
            DayData = new Dictionary<DateTime, TaskCalendarDayData>();
        }

        /// <summary>
        /// Keys compare by full DateTime value, so midnight and noon of the same day are separate
        /// entries.
        /// </summary>
        [DataMember]
        public IDictionary<DateTime, TaskCalendarDayData> DayData { get; set; }
    }
}
