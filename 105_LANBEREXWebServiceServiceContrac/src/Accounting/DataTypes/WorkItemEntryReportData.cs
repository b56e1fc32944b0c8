using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    /// <summary>
    /// Report data for one employee's work-in-progress entries over a period.
    /// </summary>
    [DataContract]
    public class WorkItemEntryReportData
    {
        /// <summary>
        /// employee for whom the report is being run
        /// </summary>
        [DataMember]
        public long EmployeeID { get; set; }

        /// <summary>
        /// full name of employee for the report
        /// </summary>
        [DataMember]
        public string EmployeeName { get; set; }

        /// <summary>
        /// start of period included in the report
        /// </summary>
        [DataMember]
        public DateTime? PeriodStart { get; set; }

        /// <summary>
        /// last day of the period included in the report
        /// </summary>
        [DataMember]
        public DateTime? PeriodEnd { get; set; }

        /// <summary>
        /// the actual WIP entries for the employee, period and matter / client (if defined)
        /// </summary>
        [DataMember]
        public List<LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportDataRow> WorkItemEntries { get; set;}
    }
}
