/*
 * Holds an optional disbursement ID and a read-only flag.
 */
namespace LANBEREX.SmartClient.Accounting
{
    public class DisbursementActionTarget
    {
        public long? DisbursementID { get; set; }
        /// <summary>
        /// A new instance starts as false.
        /// </summary>
        public bool ReadOnly { get; set; }
    }
}
