using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    #region Class ThirdPartyReturnReportData

    /// <summary>
    /// Report data for the Third Party Payments Return
    /// </summary>
    [DataContract]
    public class ThirdPartyReturnReportData
    {
        /// <summary>
        /// Reporting period
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        /// Division name
        /// </summary>
        [DataMember]
        public string Division { get; set; }

        /// <summary>
        /// Transactions for suppliers
        /// </summary>
        [DataMember]
        public IList<ThirdPartyReturnReportRow> Rows { get; set; }
    }

    #endregion

    #region Class ThirdPartyReturnReportRow

    /// <summary>
    /// Row data for the Third Party Payments Return
    /// </summary>
    [DataContract]
    public class ThirdPartyReturnReportRow
    {
        /// <summary>
        /// Entity ID (third party or supplier)
        /// </summary>
        [DataMember]
        public long EntityID { get; set; }
        
        /// <summary>
        /// Supplier ID
        /// </summary>
        [DataMember]
        public long SupplierID { get; set; }

        /// <summary>
        /// Date of transaction
        /// </summary>
        [DataMember]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Transaction type
        /// </summary>
        [DataMember]
        public TransactionType TransactionType { get; set; }

        /// <summary>
        /// Name of entity receiving the payment
        /// </summary>
        [DataMember]
        public string EntityName { get; set; }

        /// <summary>
        /// Postal address of entity receiving the payment
        /// </summary>
        [DataMember]
        public string EntityAddress { get; set; }

        /// <summary>
        /// BusinessType
        /// </summary>
        [DataMember]
        public string BusinessType { get; set; }

        /// <summary>
        /// Tax file number of the entity
        /// </summary>
        [DataMember]
        public string TaxFileNumber { get; set; }

        /// <summary>
        /// Code of the entity's normal place of business
        /// </summary>
        [DataMember]
        public string CountyCode { get; set; }

        /// <summary>
        /// Transaction ID
        /// </summary>
        [DataMember]
        public long TransactionID { get; set; }

        /// <summary>
        /// Amount of the payment
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Transaction memo
        /// </summary>
        [DataMember]
        public string TransactionMemo { get; set; }

        /// <summary>
        /// Journal memos
        /// </summary>
        [DataMember]
        public string JournalMemos { get; set; }

        /// <summary>
        /// Ledger memos
        /// </summary>
        [DataMember]
        public string LedgerMemo { get; set; }
    }

    #endregion

    #region Class ThirdPartyReturnReportCriteria

    /// <summary>
    /// Criteria for running the Third Party Payments Return
    /// </summary>
    [DataContract]
    public class ThirdPartyReturnReportCriteria
    {
        /// <summary>
        /// Reporting period
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        /// Division ID
        /// </summary>
        [DataMember]
        public long DivisionID { get; set; }

        /// <summary>
        /// Entity ID
        /// </summary>
        [DataMember]
        public long? EntityID { get; set; }
    }

    #endregion
}
