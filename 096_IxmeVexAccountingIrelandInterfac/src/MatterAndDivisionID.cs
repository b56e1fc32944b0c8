/*
 * Groups a matter ID with a division ID and a trust ledger ID, and carries no data contract
 * attributes.
 */
namespace IxmeVex.Accounting.Ireland.Interface
{
    public class MatterAndDivisionID
    {
        public MatterAndDivisionID()
        {

        }

        public long MatterID { get; set; }

        public long DivisionID { get; set; }

        public long TrustLedgerID { get; set; }
    }
}
