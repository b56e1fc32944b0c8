/*
 * Defines the request for an expense report, a journal and a list of date ranges, and the result
 * returned for it: a journal label, date bounds and a tree of per-account summaries. Each summary
 * holds one amount per period in a dictionary keyed by the range. Child summaries nest under it in
 * a list.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class ExpenseReportCriteria
    {

        /// <summary>
        /// Starts with an empty list, so ranges can be added straight after construction without a
        /// null check.
        /// </summary>
        public ExpenseReportCriteria()
        {
            this.Periods = new List<Range<DateTime>>();
        }


        [DataMember]
        public Int64 JournalID { get; set; }


        [DataMember]
        public IList<Range<DateTime>> Periods { get; set; }
    }


    [DataContract]
    public class ExpensesReportData
    {
        [DataMember]
        public DateTime? MinDate { get; set; }


        [DataMember]
        public DateTime? MaxDate { get; set; }


        [DataMember]
        public String Journal { get; set; }


        [DataMember]
        public ExpenseAccountSummary[] ExpenseSummary { get; set; }
    }


    [DataContract]
    public class ExpenseAccountSummary
    {

        public ExpenseAccountSummary()
        {
            this.Initialize();
        }


        /// <summary>
        /// DataContractSerializer does not run constructors when it rebuilds an object, so this
        /// hook creates the empty dictionary and list before members are filled in. Without it, a
        /// summary sent with no periods or children would arrive with null collections.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            this.PeriodSummaries = new Dictionary<Range<DateTime>, decimal>();
            this.ChildSummaries = new List<ExpenseAccountSummary>();
        }


        [DataMember]
        public Int64? AccountID { get; set; }


        [DataMember]
        public Int64? CategoryID { get; set; }


        [DataMember]
        public Int64? ParentCategoryID { get; set; }


        [DataMember]
        public String AccountName { get; set; }


        [DataMember]
        public String AccountCode { get; set; }


        [DataMember]
        public String AccountCategory { get; set; }


        /// <summary>
        /// Amounts are keyed by period, so lookups rely on the equality and hash code of
        /// Range&lt;DateTime&gt;, and two equal ranges share one entry.
        /// </summary>
        [DataMember]
        public IDictionary<Range<DateTime>, Decimal> PeriodSummaries { get; set; }


        [DataMember]
        public IList<ExpenseAccountSummary> ChildSummaries { get; set; }
    }
}
