/*
 * Shapes the time no-movement report reply: a header with a date and names for fee earner, client,
 * matter, department and work type, plus rows holding ids, numbers, names, last posting date, and
 * billed and unbilled hours and values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    [DataContract]
    public class TimeNoMovementReportData
    {
        [DataMember]
        public DateTime ToDate { get; set; }

        [DataMember]
        public string FeeEarnerName { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterName { get; set; }

        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// DataMember uses the property name on the wire, so this header sends Worktype while rows
        /// send WorkType.
        /// </summary>
        [DataMember]
        public string Worktype { get; set; }

        /// <summary>
        /// Rows has no initializer, so it stays null until assigned rather than empty.
        /// </summary>
        [DataMember]
        public List<TimeNoMovementReportDataRow> Rows { get; set; }
    }

    [DataContract]
    public class TimeNoMovementReportDataRow
    {
        [DataMember]
        public Int64 ClientID { get; set; }

        [DataMember]
        public Int64 MatterID { get; set; }

        [DataMember]
        public string ClientNumber { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterName { get; set; }

        [DataMember]
        public string WorkType { get; set; }

        [DataMember]
        public Int64 FeeEarnerID { get; set; }

        [DataMember]
        public string FeeEarnerName { get; set; }

        [DataMember]
        public DateTime? LastTimePosted { get; set; }

        [DataMember]
        public decimal BilledTimeHours { get; set; }

        [DataMember]
        public decimal BilledValue { get; set; }

        [DataMember]
        public decimal UnbilledTimeHours { get; set; }

        [DataMember]
        public decimal UnbilledValue { get; set; }
    }
}
