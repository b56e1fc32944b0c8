/*
 * Result of the SFPo report for one journal at a point in time. It holds six root entries (assets,
 * liabilities, equity, revenue, expenses and cost of sales). Each root is a tree of
 * SFPoReportDataEntry nodes linked by ChildEntries, with ParentEntryID as the back reference.
 * Construction and deserialization both go through Initialize, so ChildEntries starts as an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class SFPoReportData
    {
        [DataMember]
        public string JournalName { get; set; }

        /// <summary>
        /// As of point in time (e.g. as of 1/30/2012)
        /// </summary>
        [DataMember]
        public DateTime PointInTime { get; set; }

        [DataMember]
        public SFPoReportDataEntry AssetEntry { get; set; }
        [DataMember]
        public SFPoReportDataEntry LiabilityEntry { get; set; }
        [DataMember]
        public SFPoReportDataEntry EquityEntry { get; set; }
        [DataMember]
        public SFPoReportDataEntry RevenueEntry { get; set; }
        [DataMember]
        public SFPoReportDataEntry ExpenseEntry { get; set; }
        [DataMember]
        public SFPoReportDataEntry CostOfSalesEntry { get; set; }
    }

    [DataContract]
    public class SFPoReportDataEntry
    {
        /// <summary>
        /// Starts every new node with an empty child list, so callers can add children without a
        /// null check.
        /// </summary>
        public SFPoReportDataEntry()
        {
            Initialize();
        }

        [DataMember]
        public long EntryID { get; set; }

        /// <summary>
        /// Null when the entry has no parent entry.
        /// </summary>
        [DataMember]
        public long? ParentEntryID { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string EntryName { get; set; }

        [DataMember]
        public decimal Balance { get; set; }

        [DataMember]
        public IList<SFPoReportDataEntry> ChildEntries { get; set; }

        /// <summary>
        /// DataContractSerializer does not run constructors, so this hook recreates the empty list
        /// before members are read. A ChildEntries value in the payload then replaces it.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        /// <summary>
        /// Shared by the constructor and the deserializing hook, so both paths leave ChildEntries
        /// as a new, empty list.
        /// </summary>
        void Initialize()
        {
            ChildEntries = new List<SFPoReportDataEntry>();
        }


    }
}
