/*
 * Two data contracts for a general ledger summary. GeneralLedgerSummary bundles a journal and
 * account category data with two lists of the same row type, one for summaries and one for
 * budgets. GLAccountSummaryData is a flat row with optional account, cost centre, category,
 * division and parent category ids, names, a hierarchy key and an amount.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    [DataContract]
    public class GeneralLedgerSummary
    {
        [DataMember]
        public Journal Journal { get; set; }

        [DataMember]
        public IList<AccountCategoryData> AccountCategories { get; set; }

        [DataMember]
        public IList<GLAccountSummaryData> AccountSummaries { get; set; }

        [DataMember]
        public IList<GLAccountSummaryData> AccountBudgets { get; set; }
    }

    [DataContract]
    public class GLAccountSummaryData
    {
        [DataMember]
        public Int64? AccountID { get; set; }

        [DataMember]
        public Int64? CostCentreID { get; set; }

        [DataMember]
        public Int64? CategoryID { get; set; }

        [DataMember]
        public Int64? DivisionID { get; set; }

        [DataMember]
        public String HierarchyKey { get; set; }

        [DataMember]
        public Int64? ParentCategoryID { get; set; }

        [DataMember]
        public String CategoryName { get; set; }

        [DataMember]
        public String AccountCode { get; set; }

        [DataMember]
        public String AccountName { get; set; }

        [DataMember]
        public String CostCentreName { get; set; }

        [DataMember]
        public Decimal? PeriodAmount { get; set; }

        /// <summary>
        /// Formats as name[cost centre] : amount, using AccountName or, when it is null,
        /// CategoryName. The n2 format gives group separators and two decimals in the current
        /// culture, for example Fees[London] : 1,234.50; a null PeriodAmount prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}[{1}] : {2:n2}", 
                AccountName ?? CategoryName,
                CostCentreName,
                PeriodAmount 
                );
        }
    }
}
