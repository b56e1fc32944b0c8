/*
 * Creates the UnallocatedEntry table, keyed by an identity long and linked by required foreign
 * keys to Account (through CashAccountID) and to Reconciliation, with an index on each key column.
 * Down undoes this in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UnallocatedEntry : DbMigration
    {
        public override void Up()
        {
            // Both decimals use precision 29 and scale 10, but only Amount may be null. The
            // rowguid column is a binary rowversion that the database fills in, while RowVersion
            // is a separate nullable long. The audit user columns are capped at 50 characters and
            // Merged at 4000.
            CreateTable(
                "dbo.UnallocatedEntry",
                c => new
                    {
                        UnallocatedEntryID = c.Long(nullable: false, identity: true),
                        CashAccountID = c.Long(nullable: false),
                        ReconciliationID = c.Long(nullable: false),
                        StatementDateTime = c.DateTime(nullable: false),
                        Amount = c.Decimal(precision: 29, scale: 10),
                        IsCredit = c.Boolean(nullable: false),
                        DepositAllocatedAmount = c.Decimal(nullable: false, precision: 29, scale: 10),
                        Identifier = c.Guid(nullable: false),
                        rowguid = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        InsertDateTime = c.DateTime(nullable: false),
                        InsertUser = c.String(maxLength: 50),
                        LastUpdateDateTime = c.DateTime(nullable: false),
                        LastUpdateUser = c.String(maxLength: 50),
                        Merged = c.String(maxLength: 4000),
                        RowVersion = c.Long(),
                        EntityId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.UnallocatedEntryID)
                .ForeignKey("dbo.Account", t => t.CashAccountID)
                .ForeignKey("dbo.Reconciliation", t => t.ReconciliationID)
                .Index(t => t.CashAccountID)
                .Index(t => t.ReconciliationID);
            
        }
        
        public override void Down()
        {
            // The foreign keys are removed first, then the indexes on their columns, mirroring Up
            // in reverse.
            DropForeignKey("dbo.UnallocatedEntry", "ReconciliationID", "dbo.Reconciliation");
            DropForeignKey("dbo.UnallocatedEntry", "CashAccountID", "dbo.Account");
            DropIndex("dbo.UnallocatedEntry", new[] { "ReconciliationID" });
            DropIndex("dbo.UnallocatedEntry", new[] { "CashAccountID" });
            // Dropping the table discards every stored entry, so rolling back this migration loses
            // data.
            DropTable("dbo.UnallocatedEntry");
        }
    }
}
