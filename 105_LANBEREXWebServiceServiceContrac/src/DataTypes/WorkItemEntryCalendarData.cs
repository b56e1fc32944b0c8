/*
 * Maps dates to per-day work item data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class WorkItemEntryCalendarData
    {
        public WorkItemEntryCalendarData()
        {
            Initialize();
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so this hook creates the dictionary
        /// before members are read. If DayData is absent from the payload, it stays empty rather
        /// than null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        private void Initialize()
        {
            DayData = new Dictionary<DateTime, WorkItemEntryDayData>();
        }

        [DataMember]
        public IDictionary<DateTime, WorkItemEntryDayData> DayData { get; set; }
    }
}
