using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// High volume matter summary report data
    /// </summary>
    [DataContract]
    public class HighVolumeMatterSummaryReportData
    {
        /// <summary>
        /// Matter number
        /// </summary>
        [DataMember]
        public string MatterNumber { get; set; }

        /// <summary>
        /// Client name
        /// </summary>
        [DataMember]
        public string ClientName { get; set; }

        /// <summary>
        /// Matter details
        /// </summary>
        [DataMember]
        public string Details { get; set; }

        /// <summary>
        /// Acting person
        /// </summary>
        [DataMember]
        public string ActingPerson { get; set; }

        /// <summary>
        /// Debtor balance
        /// </summary>
        [DataMember]
        public decimal DebtorBalance { get; set; }

        /// <summary>
        /// Unbilled disbursements
        /// </summary>
        [DataMember]
        public decimal UnbilledDisbursements { get; set; }

        /// <summary>
        /// Credits on matter
        /// </summary>
        [DataMember]
        public decimal MatterCredits { get; set; }

        /// <summary>
        /// Office money on matter
        /// </summary>
        [DataMember]
        public decimal OfficeBalance { get; set; }

        /// <summary>
        /// Client money on matter
        /// </summary>
        [DataMember]
        public decimal ClientBalance { get; set; }

        /// <summary>
        /// Deposit on matter
        /// </summary>
        [DataMember]
        public decimal DepositBalance { get; set; }

        /// <summary>
        /// Time value on matter
        /// </summary>
        [DataMember]
        public decimal WIPBilled { get; set; }
    }
}
