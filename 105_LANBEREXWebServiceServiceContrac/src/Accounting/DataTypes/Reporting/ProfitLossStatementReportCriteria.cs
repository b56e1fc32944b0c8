/*
 * Holds the request for a profit and loss statement. It takes journals, cost centres and divisions
 * by identifier, a main period with an optional comparison period and budget sets, and an optional
 * period type for each of two data sets. Display options cover depth, zero balances, categories
 * only, grouping and closing entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class ProfitLossStatementReportCriteria
    {
        [DataMember]
        public IList<Int64> JournalIDs { get; set; }


        [DataMember]        
        public IList<Int64?> CostCentreIDs { get; set; }


        [DataMember]
        public IList<Int64?> DivisionIDs { get; set; }


        [DataMember]
        public DateTime PeriodStart { get; set; }


        [DataMember]
        public DateTime PeriodEnd { get; set; }

        /// <summary>
        /// Comparison dates and budget set identifiers are nullable, while PeriodStart and
        /// PeriodEnd are not.
        /// </summary>
        [DataMember]
        public DateTime? ComparisonPeriodStart { get; set; }

        [DataMember]
        public DateTime? ComparisonPeriodEnd { get; set; }

        [DataMember]
        public Int64? BudgetSetID { get; set; }

        [DataMember]
        public Int64? ComparisonBudgetSetID { get; set; }

        [DataMember]
        public Boolean AccrualBasis { get; set; }

        [DataMember]
        public GLReportPeriodType? DataSet1PeriodType { get; set; }

        [DataMember]
        public GLReportPeriodType? DataSet2PeriodType { get; set; }

        [DataMember]
        public Boolean HideZeroBalanceWithoutBudget { get; set; }

        [DataMember]
        public Boolean ShowOnlyCategories { get; set; }

        /// <summary>
        /// Plain Int32 with no range check here; zero is also the value a message without it
        /// yields.
        /// </summary>
        [DataMember]
        public Int32 ShowToDepth { get; set; }

        [DataMember]
        public Boolean GroupByCostCentres { get; set; }

        [DataMember]
        public Boolean GroupByAccountCode { get; set; }

        [DataMember]
        public Boolean ExcludeClosingEntries { get; set; }
    }
}
