/*
 * Creates two VAT return history tables: a header keyed by a period key of up to ten characters,
 * and a child table of transaction numbers tied to it by that key. Down removes both in reverse
 * dependency order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddVATTablesToEvlaLin : DbMigration
    {
        public override void Up()
        {
            // The period key is the primary key, so each period has at most one header row;
            // RowVersion is a server-maintained rowversion for concurrency checks.
            CreateTable(
                "dbo.VATReturnHistory",
                c => new
                    {
                        PeriodKey = c.String(nullable: false, maxLength: 10),
                        EarliestChangeDate = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        AddDate = c.DateTime(nullable: false),
                        AddUser = c.String(maxLength: 50),
                        EditDate = c.DateTime(nullable: false),
                        EditUser = c.String(maxLength: 50),
                        UniqueID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.PeriodKey);
            
            // Each child row has its own GUID key, so one period can hold many transactions, and
            // the PeriodKey index backs the foreign key.
            CreateTable(
                "dbo.VATReturnHistoryTransaction",
                c => new
                    {
                        UniqueID = c.Guid(nullable: false),
                        PeriodKey = c.String(nullable: false, maxLength: 10),
                        TransactionNumber = c.String(maxLength: 10),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        AddDate = c.DateTime(nullable: false),
                        AddUser = c.String(maxLength: 50),
                        EditDate = c.DateTime(nullable: false),
                        EditUser = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.UniqueID)
                .ForeignKey("dbo.VATReturnHistory", t => t.PeriodKey)
                .Index(t => t.PeriodKey);
            
        }
        
        public override void Down()
        {
            // The foreign key and its index go first, then the child table, then the parent,
            // because the parent cannot be dropped while still referenced.
            DropForeignKey("dbo.VATReturnHistoryTransaction", "PeriodKey", "dbo.VATReturnHistory");
            DropIndex("dbo.VATReturnHistoryTransaction", new[] { "PeriodKey" });
            DropTable("dbo.VATReturnHistoryTransaction");
            DropTable("dbo.VATReturnHistory");
        }
    }
}
