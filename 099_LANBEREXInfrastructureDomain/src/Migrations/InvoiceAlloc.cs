/*
 * Creates the dbo.InvoiceAllocation table on upgrade and removes it on downgrade. Each row is tied
 * to one invoice and one ledger entry through foreign keys, and each of those two columns gets an
 * index.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceAlloc : DbMigration
    {
        public override void Up()
        {
            // AllocationID is an identity key the database assigns. Timestamp is a rowversion the
            // server sets on each write. Only eBillInvoiceAllocationID and the two user-name
            // columns accept nulls. Precision 29 with scale 10 leaves 19 digits before the decimal
            // point.
            CreateTable(
                "dbo.InvoiceAllocation",
                c => new
                    {
                        AllocationID = c.Long(nullable: false, identity: true),
                        InvoiceID = c.Long(nullable: false),
                        LedgerEntryID = c.Long(nullable: false),
                        SequenceNo = c.Short(nullable: false),
                        TimekeeperID = c.Short(nullable: false),
                        eBillInvoiceAllocationID = c.Long(),
                        LineAmount = c.Decimal(nullable: false, precision: 29, scale: 10),
                        UnitCost = c.Decimal(nullable: false, precision: 29, scale: 10),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateDate = c.DateTime(nullable: false),
                        CreateUserName = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false),
                        ModifyUserName = c.String(maxLength: 50),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.AllocationID)
                .ForeignKey("dbo.Invoice", t => t.InvoiceID)
                .ForeignKey("dbo.LedgerEntry", t => t.LedgerEntryID)
                .Index(t => t.LedgerEntryID)
                .Index(t => t.InvoiceID);
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse: it drops both foreign keys, then both indexes, and only
            // then the table.
            DropForeignKey("dbo.InvoiceAllocation", "LedgerEntryID", "dbo.LedgerEntry");
            DropForeignKey("dbo.InvoiceAllocation", "InvoiceID", "dbo.Invoice");
            DropIndex("dbo.InvoiceAllocation", new[] { "InvoiceID" });
            DropIndex("dbo.InvoiceAllocation", new[] { "LedgerEntryID" });
            // All stored allocation rows are lost with the table.
            DropTable("dbo.InvoiceAllocation");
        }
    }
}
