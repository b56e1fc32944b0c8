/*
 * One row of the recovery rates report: the fee earner, division, department, matter and client
 * that identify it, and the fees billed, WIP billed and WIP written off amounts for it.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class RecoveryRatesReportDataRow
    {
        #region constructors
        #endregion

        #region private properties
        #endregion

        #region public properties
        [DataMember]
        public string FeeEarnerName { get; set; }
        [DataMember]
        public long MatterID { get; set; }
        [DataMember]
        public long DivisionID { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string MatterTitle { get; set; }
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public long ClientID { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public decimal FeesBilled { get; set; }
        /// <summary>
        /// The row holds no rate field itself; it carries only the billed and written-off amounts
        /// next to fees billed.
        /// </summary>
        [DataMember]
        public decimal WipBilled { get; set; }
        [DataMember]
        public decimal WipWrittenOff { get; set; }
        #endregion
    }
}
