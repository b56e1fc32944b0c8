/*
 * Input criteria for the WIP report. They filter by division, client, people, matter and client
 * labels; by recorded, status-updated, last-updated and created-on date ranges; and by minimum
 * WIP, disbursement and owing values. Status, billing-status, entry-type and task-type arrays
 * narrow entries further. Flags add comments, detailed listings, unbilled WIP, billing amounts or
 * deleted entries. WIPReportGrouping selects how results are grouped. Its first four members carry
 * EnumInfo display text through WIPReportGroupingInfo.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class WIPReportCriteria
    {
        [DataMember]
        public long? DivisionID { get; set; }
        
        [DataMember]
        public long? ClientID { get; set; }

        /// <summary>
        /// A single ClientID and a ClientIDs array are both available, and either may be null.
        /// </summary>
        [DataMember]
        public long[] ClientIDs { get; set; }

        [DataMember]
        public bool IncludeAllActiveMatters { get; set; }

        [DataMember]
        public long? EmployeeID { get; set; }

        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        [DataMember]
        public long? ActingPersonID { get; set; }

        [DataMember]
        public long? ClientPartnerID { get; set; }

        [DataMember]
        public long? BillingContactID { get; set; }

        /// <summary>
        /// Each period is an optional Range whose ends are also optional, so an open-ended range is
        /// possible.
        /// </summary>
        [DataMember]
        public Range<DateTime?>? RecordedPeriod { get; set; }

        [DataMember]
        public Range<DateTime?>? StatusUpdatedPeriod { get; set; }

        [DataMember]
        public Range<DateTime?>? LastUpdatedPeriod { get; set; }

        /// <summary>
        /// All three minimums are nullable, so a threshold can be omitted.
        /// </summary>
        [DataMember]
        public decimal? MinWIPValue { get; set; }

        [DataMember]
        public decimal? MinDisbursementValue { get; set; }

        [DataMember]
        public decimal? MinOwingValue { get; set; }

        /// <summary>
        /// The array element types are enums here, while EntryTypes uses raw short values.
        /// </summary>
        [DataMember]
        public WorkItemStatusType[] EntryStatus { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public bool IncludeMatterComments { get; set; }

        [DataMember]
        public bool IncludeDetailedListing { get; set; }

        [DataMember]
        public bool CalculateMatterUnbilledWIP { get; set; }

        [DataMember]
        public BillingStatusType[] BillingStatuses { get; set; }

        /// <summary>
        /// Not nullable. An unset value defaults to 0, which matches no named member.
        /// </summary>
        [DataMember]
        public WIPReportGrouping GroupMode { get; set; }

        [DataMember]
        public bool ReportOnBillingAmount { get; set; }

        [DataMember]
        public short[] EntryTypes { get; set; }

        [DataMember]
        public long[] TaskTypes { get; set; }

        [DataMember]
        public bool IncludeDeletedEntries { get; set; }

        [DataMember]
        public long? CreatedByID { get; set; }

        [DataMember]
        public Range<DateTime?>? CreatedOnPeriod { get; set; }

        /// <summary>
        /// An IList of plain longs, unlike the long? lists used by other criteria.
        /// </summary>
        [DataMember]
        public IList<long> ClientLabelIDs { get; set; }

        
    }

    public enum WIPReportGrouping
    {
        /// <summary>
        /// EnumInfo attaches the display text to the member and uses WIPReportGroupingInfo as its
        /// info type.
        /// </summary>
        [EnumInfo(typeof(WIPReportGroupingInfo), "Division Group")]
        DivisionGroup = 1,

        [EnumInfo(typeof(WIPReportGroupingInfo), "Client Group")]
        ClientGroup = 2,

        [EnumInfo(typeof(WIPReportGroupingInfo), "Employee Department Group")]
        EmployeeDepartmentGroup = 3,

        [EnumInfo(typeof(WIPReportGroupingInfo), "Billing Contact Group")]
        BillingContactGroup = 4,
        // another version's names that the accounting reports (029) use, with no counterpart here
        ActingPersonDepartmentClientEmployeeMatter = 5,
        /// <summary>
        /// Members 5 to 20 carry no EnumInfo attribute, so they have no display text attached.
        /// </summary>
        ActingPersonDepartmentClientMatterEmployee = 6,
        BillingContactClient = 7,
        BillingContactClientMatter = 8,
        Client = 9,
        ClientMatter = 10,
        ClientMatterEmployee = 11,
        DepartmentPersonMatter = 12,
        Employee = 13,
        EmployeeDepartment = 14,
        FeesEarnerDepartmentClientEmployeeMatter = 15,
        FeesEarnerDepartmentClientMatterEmployee = 16,
        MatterCategory = 17,
        ResponsiblePerson = 18,
        ResponsiblePersonDepartmentClientEmployee = 19,
        ResponsiblePersonDepartmentClientMatterEmployee = 20,
    }

    /// <summary>
    /// Empty subclass of EnumInfo that is named as the info type in each attribute above.
    /// </summary>
    public class WIPReportGroupingInfo : EnumInfo
    {
        public WIPReportGroupingInfo()
        {
        }
    }
}
