/*
 * Records, for a metric identified by execution space, category and name, a hash plus the time and
 * result text of its last execution, along with audit fields. It has no navigation properties or
 * collections, so Initialise does nothing.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AggregateMetricHistory : EntityBase
    {
        public AggregateMetricHistory()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }


        /// <summary>
        /// The key is named MetricHistoryID rather than after the class. LastExecutionTime is not
        /// nullable, so every record holds an execution time.
        /// </summary>
        [DataMember] public long MetricHistoryID {get; set;}
        [DataMember] public string MetricExecutionSpace {get; set;}
        [DataMember] public string MetricCategory {get; set;}
        [DataMember] public string MetricName {get; set;}
        [DataMember] public string MetricHash {get; set;}
        [DataMember] public DateTime LastExecutionTime {get; set;}
        [DataMember] public string LastExecutionResult {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
	}
}
