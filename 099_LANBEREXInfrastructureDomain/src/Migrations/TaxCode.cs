/*
 * Adds a non-null TaxCode column to InvoiceAllocation and changes the type of some disbursement
 * invoice items. Down drops only the column and leaves the item types as changed.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TaxCode : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.InvoiceAllocation", "TaxCode", c => c.Long(nullable: false, defaultValue: 0));

            // For each disbursement, takes its lowest LedgerEntryID. If that entry has IsDebit =
            // 0, the disbursement's invoice items with ItemType 1 become ItemType 5.
            Sql(@"update ii set ItemType = 5
                from (
	                select d.DisbursementID, min(le.ledgerentryid) LedgerEntryID from Disbursement d
		                inner join LedgerEntry le on le.DisbursementID = d.DisbursementID
	                group by d.DisbursementID 
                ) dle
	                inner join LedgerEntry le on le.LedgerEntryID = dle.LedgerEntryID
	                inner join InvoiceItem ii on ii.DisbursementID = dle.DisbursementID
                where le.IsDebit = 0 and ii.ItemType = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.InvoiceAllocation", "TaxCode");
        }
    }
}
