/*
 * Defines the report data for a client profile and the criteria that request it. It holds client
 * text fields, counts and balances at the top level. Three instances of
 * ClientProfileReportPeriodData hold the per-period figures, and a list of
 * ClientProfileReportFeeEarnerData holds the per-fee-earner values. ClientProfileReportCriteria is
 * the input type, identifying the client and division the report is for.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class ClientProfileReportData
    {
        [DataMember]
        public string ClientName
        {
            get;
            set;
        }

        [DataMember]
        public string ClientAddress
        {
            get;
            set;
        }

        [DataMember]
        public string ClientContact
        {
            get;
            set;
        }

        [DataMember]
        public string ClientManager
        {
            get;
            set;
        }

        [DataMember]
        public string ClientIntroducer
        {
            get;
            set;
        }

        /// <summary>
        /// The counts in this group are ints, while every monetary figure is a decimal, so counts
        /// and amounts cannot be mixed without conversion.
        /// </summary>
        [DataMember]
        public int SafeCustodyPackets
        {
            get;
            set;
        }

        [DataMember]
        public int SafeCustodyDocuments
        {
            get;
            set;
        }

        [DataMember]
        public int OpenMatters
        {
            get;
            set;
        }

        [DataMember]
        public int NonOpenMatters
        {
            get;
            set;
        }

        /// <summary>
        /// MTDSummary, YTDSummary and TotalSummary share one type, so any figure added to
        /// ClientProfileReportPeriodData appears in all three; each can be null if not set.
        /// </summary>
        [DataMember]
        public ClientProfileReportPeriodData MTDSummary
        {
            get;
            set;
        }

        [DataMember]
        public ClientProfileReportPeriodData YTDSummary
        {
            get;
            set;
        }

        [DataMember]
        public ClientProfileReportPeriodData TotalSummary
        {
            get;
            set;
        }

        /// <summary>
        /// The list can be null or empty. Its order is whatever the producer adds, because nothing
        /// here sorts it.
        /// </summary>
        [DataMember]
        public List<ClientProfileReportFeeEarnerData> FeeEarners
        {
            get;
            set;
        }

        /// <summary>
        /// The three debtor buckets are independent decimals, and this type does not compute any of
        /// them from another.
        /// </summary>
        [DataMember]
        public decimal Debtors30Days
        {
            get;
            set;
        }

        [DataMember]
        public decimal Debtors60Days
        {
            get;
            set;
        }

        [DataMember]
        public decimal Debtors90Days
        {
            get;
            set;
        }

        [DataMember]
        public decimal TrustBalance
        {
            get;
            set;
        }

        [DataMember]
        public decimal ControlledMoneyBalance
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds the per-period financial figures. Every member is a decimal amount except
    /// WIPAverageAge, which is a whole int.
    /// </summary>
    [DataContract]
    public class ClientProfileReportPeriodData
    {
        [DataMember]
        public decimal FeesBilled
        {
            get;
            set;
        }

        [DataMember]
        public decimal FeesCollected
        {
            get;
            set;
        }

        [DataMember]
        public decimal WIPRecorded
        {
            get;
            set;
        }

        [DataMember]
        public decimal WIPWriteUp
        {
            get;
            set;
        }

        [DataMember]
        public decimal WIPWriteDown
        {
            get;
            set;
        }

        [DataMember]
        public decimal WIPWrittenOff
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only int in this class, so fractional ages cannot be carried.
        /// </summary>
        [DataMember]
        public int WIPAverageAge
        {
            get;
            set;
        }

        [DataMember]
        public decimal DebtorsWrittenOff
        {
            get;
            set;
        }

        [DataMember]
        public decimal DisbursementIncurred
        {
            get;
            set;
        }

        [DataMember]
        public decimal DisbursementAnticipated
        {
            get;
            set;
        }

        [DataMember]
        public decimal DisbursementBilled
        {
            get;
            set;
        }

        [DataMember]
        public decimal DisbursementReceived
        {
            get;
            set;
        }

        [DataMember]
        public decimal DisbursementWrittenOff
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds one row per fee earner, with a name and two decimal values; this type enforces no
    /// totals across rows.
    /// </summary>
    [DataContract]
    public class ClientProfileReportFeeEarnerData
    {
        [DataMember]
        public string FeeEarnerName
        {
            get;
            set;
        }

        [DataMember]
        public decimal ChargeableValue
        {
            get;
            set;
        }

        [DataMember]
        public decimal NonChargeableValue
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Both IDs are non-nullable longs, so a caller that omits either one sends 0 rather than
    /// leaving it unset.
    /// </summary>
    [DataContract]
    public class ClientProfileReportCriteria
    {
        [DataMember]
        public long ClientID
        {
            get;
            set;
        }

        [DataMember]
        public long DivisionID
        {
            get;
            set;
        }
    }
}
