/*
 * Carries one account's totals for a journal and the entry list behind them, with optional cost
 * centre, division and period filters. The account is fixed at construction and has no public
 * setter, while every other member can be set freely. ToString gives a short text of the name and
 * both totals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class AccountSummary
    {
        #region constructors

        /// <summary>
        /// DataContractSerializer skips this constructor and restores Account through its private
        /// setter instead.
        /// </summary>
        public AccountSummary(Account account)
        {
            Account = account;
        }

        #endregion

        #region properties

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public Nullable<long> CostCentreID { get; set; }

        [DataMember]
        public Nullable<long> DivisionID { get; set; }
        
        [DataMember]
        public Range<Nullable<DateTime>> Period { get; set; }

        [DataMember]
        public string AccountingBasis { get; set; }

        [DataMember]
        public Account Account { get; private set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public string AccountCategory { get; set; }

        [DataMember]
        public decimal OpeningBalance { get; set; }

        [DataMember]
        public decimal TotalDebits { get; set; }

        [DataMember]
        public decimal TotalCredits { get; set; }

        [DataMember]
        public decimal ClearedBalance { get; set; }

        [DataMember]
        public IList<JournalEntrySimpleAggregate> JournalEntries { get; set; }

        [DataMember]
        public AccountCategoryIDs PrimaryCategory { get; set; }

        #endregion

        /// <summary>
        /// Joins name, debits and credits with fixed markers. For example, name "Cash" with debits
        /// 100.50 and credits 20 gives "Cash:100.50DR:20CR". A null name leaves the part before the
        /// colon empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}DR:{2}CR", AccountName, TotalDebits, TotalCredits);
        }

    }
}
