/*
 * Describes a scheduled job: who created it and last updated it and when, its name, title,
 * category, job data and trigger data, the user it runs as, and its last run, completion, next run
 * time, success flag and result message.
 */
using System;

namespace LANBEREX.Infrastructure.Domain {
    /// <summary>
    /// Because the interface is internal, only code in this assembly can implement it or refer to
    /// it.
    /// </summary>
    internal interface IScheduledJob {
        /// <summary>
        /// The username of the AppUser who created this object
        /// </summary>
        string CreatedBy { get;set;}
        System.DateTime CreatedOn { get;set;}
        System.String Description { get;set;}
        System.Int16 JobCategory { get;set;}
        System.String JobData { get;set;}
        System.String JobName { get;set;}
        System.Nullable<System.DateTime> LastCompletedOn { get;set;}
        System.Nullable<System.DateTime> LastRunOn { get;set;}
        string LastUpdatedBy { get;set;}
        System.DateTime LastUpdatedOn { get;set;}
        System.Nullable<System.DateTime> NextRunTime { get;set;}
        System.String ResultMessage { get;set;}
        long RunAsUserID { get;set;}
        long ScheduledJobID { get;set;}
        System.Boolean Succeeded { get;set;}
        System.Byte[] Timestamp { get;set;}
        System.String Title { get;set;}
        System.String TriggerData { get;set;}
    }
}
