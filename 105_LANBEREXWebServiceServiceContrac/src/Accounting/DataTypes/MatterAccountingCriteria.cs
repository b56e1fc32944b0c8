/*
 * Holds the filters for a matter accounting query: date cut-offs, minimum amounts and on/off
 * switches. Most members are nullable so that they can be left unset. Three switches start true
 * when the object is built with new.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class MatterAccountingCriteria
    {
        [DataMember]
        public DateTime? BillingPeriodStart
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? BalancesAsAt
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastOfficeActivityAfter
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastControlledMoneyActivityAfter
        {
            get;
            set;
        }

        /// <summary>
        /// This is an array of strings rather than an enum, so the values are free text and can be
        /// null or empty.
        /// </summary>
        [DataMember]
        public string[] ControlledMoneyAccountType
        {
            get;
            set;
        }
        
        /// <summary>
        /// Two levels of absence are possible here: the whole Range can be null, and each bound
        /// inside it is itself a nullable DateTime.
        /// </summary>
        [DataMember]
        public LANBEREX.Infrastructure.Library.DataTypes.Range<DateTime?>? LastTrustActivityInPeriod
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastOfficeStatementSentBefore
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastTrustStatementPrintedBefore
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastTrustStatementPrintedOn
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? BalancePeriodStart
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? BalancePeriodEnd
        {
            get;
            set;
        }
        /// <summary>
        /// The true default applies only when the object is created with new.
        /// DataContractSerializer creates objects without running initializers, so a message that
        /// omits this member yields false.
        /// </summary>
        [DataMember]
        public bool IncludeZeroTrustOfficeBalance
        {
            get;
            set;
        } = true;
        [DataMember]
        public bool OnlyShowAccountsActiveInPeriod
        {
            get;
            set;
        }
        /// <summary>
        /// As with IncludeZeroTrustOfficeBalance, this true initializer is skipped during
        /// deserialization, so an omitted member arrives as false.
        /// </summary>
        [DataMember]
        public bool IncludeNoBillableItem
        {
            get;
            set;
        } = true;
        [DataMember]
        public bool OnlyShowOpenAccounts
        {
            get;
            set;
        }
        /// <summary>
        /// This switch also starts true only through construction; an omitted member is false after
        /// deserialization.
        /// </summary>
        [DataMember]
        public bool IncludeZeroTrustBalance
        {
            get;
            set;
        } = true;

        [DataMember]
        public long? ClientID
        {
            get;
            set;
        }

        [DataMember]
        public string MatterNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The four minimum thresholds are nullable decimals, so null means no threshold, whereas 0
        /// is an actual value.
        /// </summary>
        [DataMember]
        public decimal? MinWip { get; set; }

        [DataMember]
        public decimal? MinDisbursement { get; set; }

        [DataMember]
        public decimal? MinAnticipatedDisbursement { get; set; }

        [DataMember]
        public decimal? MinCost { get; set; }

        /// <summary>
        /// The blank line between the attribute and the property does not matter; DataMember still
        /// applies to HasTrustBalanceOrUnreportedActivity.
        /// </summary>
        [DataMember]

        public bool HasTrustBalanceOrUnreportedActivity { get; set; }
    }
}
