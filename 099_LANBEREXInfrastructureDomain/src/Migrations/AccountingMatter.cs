/*
 * Links accounting matters to an optional trust interest ledger by adding two nullable bigint
 * columns and a foreign key to Ledger.LedgerID on one of them; Down undoes these steps in reverse
 * order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AccountingMatter : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingMatter", "TrustInterestLedgerID", c => c.Long());
            AddColumn("dbo.AccountingMatter", "TrustInterestLedger_LedgerID", c => c.Long());
            AddForeignKey("dbo.AccountingMatter", "TrustInterestLedgerID", "dbo.Ledger", "LedgerID");
        }
        
        public override void Down()
        {
            // The constraint has to be dropped before the column it references can be dropped.
            DropForeignKey("dbo.AccountingMatter", "TrustInterestLedgerID", "dbo.Ledger");
            DropColumn("dbo.AccountingMatter", "TrustInterestLedger_LedgerID");
            DropColumn("dbo.AccountingMatter", "TrustInterestLedgerID");
        }
    }
}
