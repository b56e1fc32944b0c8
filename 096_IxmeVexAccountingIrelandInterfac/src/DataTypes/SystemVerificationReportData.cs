using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// System verification report data
    /// </summary>
    [DataContract]
    public class SystemVerificationReportData
    {
        /// <summary>
        /// Disbursements
        /// </summary>
        [DataMember]
        public decimal Disbursements { get; set; }

        /// <summary>
        /// Disbursements verification amount
        /// </summary>
        [DataMember]
        public decimal DisbursementsAged { get; set; }

        /// <summary>
        /// Debtors
        /// </summary>
        [DataMember]
        public decimal DebtorsNominal { get; set; }

        /// <summary>
        /// Debtors verification amount
        /// </summary>
        [DataMember]
        public decimal DebtorsAged { get; set; }

        /// <summary>
        /// Matter credits
        /// </summary>
        [DataMember]
        public decimal MatterCreditsNominal { get; set; }

        /// <summary>
        /// Matter credits verification amount
        /// </summary>
        [DataMember]
        public decimal MatterCreditsAged { get; set; }

        /// <summary>
        /// Office money verification amount
        /// </summary>
        [DataMember]
        public decimal OfficeBalanceAged { get; set; }

        /// <summary>
        /// Client balance
        /// </summary>
        [DataMember]
        public decimal ClientBalanceNominal { get; set; }

        /// <summary>
        /// Client balance
        /// </summary>
        [DataMember]
        public decimal ClientBalanceAged { get; set; }

        /// <summary>
        /// Client balance client control
        /// </summary>
        [DataMember]
        public decimal ClientBalanceClientControlNominal { get; set; }

        /// <summary>
        /// Client balance client control
        /// </summary>
        [DataMember]
        public decimal ClientBalanceClientControlAged { get; set; }

        /// <summary>
        /// Client deposits
        /// </summary>
        [DataMember]
        public decimal ClientDepositNominal { get; set; }

        /// <summary>
        /// Client deposits verification amount
        /// </summary>
        [DataMember]
        public decimal ClientDepositAged { get; set; }

        /// <summary>
        /// Client deposits client control
        /// </summary>
        [DataMember]
        public decimal ClientDepositControlNominal { get; set; }

        /// <summary>
        /// Client deposits verification amount
        /// </summary>
        [DataMember]
        public decimal ClientDepositControlAged { get; set; }

        /// <summary>
        /// Trade creditors
        /// </summary>
        [DataMember]
        public decimal TradeCreditorsNominal { get; set; }

        /// <summary>
        /// Trade creditors verification amount
        /// </summary>
        [DataMember]
        public decimal TradeCreditorsAged { get; set; }

        /// <summary>
        /// Supplier credits
        /// </summary>
        [DataMember]
        public decimal SupplierCreditsNominal { get; set; }

        /// <summary>
        /// Supplier credits verification amount
        /// </summary>
        [DataMember]
        public decimal SupplierCreditsAged { get; set; }
    }
}
