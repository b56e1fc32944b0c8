/*
 * Serializable settings for one scheduled report job, kept as the job's data string. When the job
 * runs, the handler reads the report name, the criteria and the option string for each channel
 * from it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.ScheduledJobs {
    [DataContract]
    public class ScheduledReportJobData {
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string ReportDisplayName { get; set; }
        [DataMember]
        public string Criteria { get; set; }
        [DataMember]
        public IDictionary<string, object> DistributionOptions { get; set; }
        [DataMember]
        public IDictionary<string, string> ChannelOptions { get; set; }
    }
}
