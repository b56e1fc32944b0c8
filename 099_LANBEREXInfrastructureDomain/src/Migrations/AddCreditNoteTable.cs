/*
 * Entity Framework 6 migration that creates the dbo.CreditNote table, which must link to a
 * dbo.Invoice row and may link to a dbo.Matter row, and gives dbo.InvoiceItem an optional link to
 * a credit note. Up builds the table, keys and indexes; Down removes them in reverse dependency
 * order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCreditNoteTable : DbMigration
    {
        public override void Up()
        {
            // RowVersion is a SQL Server rowversion column that the database changes on each
            // write. AmountExcludingGST keeps 10 decimal places and 19 digits before the point.
            // Matter_MatterID is nullable but InvoiceID is not.
            CreateTable(
                "dbo.CreditNote",
                c => new
                    {
                        CreditNoteID = c.Long(nullable: false, identity: true),
                        InvoiceID = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        LastSavedOn = c.DateTime(nullable: false),
                        LastSavedBy = c.String(maxLength: 50),
                        CorrelationID = c.Guid(nullable: false),
                        Note = c.String(),
                        AmountExcludingGST = c.Decimal(nullable: false, precision: 29, scale: 10),
                        Matter_MatterID = c.Long(),
                    })
                .PrimaryKey(t => t.CreditNoteID)
                .ForeignKey("dbo.Invoice", t => t.InvoiceID)
                .ForeignKey("dbo.Matter", t => t.Matter_MatterID)
                .Index(t => t.InvoiceID)
                .Index(t => t.Matter_MatterID);
            
            // The column is nullable so existing InvoiceItem rows stay valid with no credit note,
            // and the table must exist before the foreign key.
            AddColumn("dbo.InvoiceItem", "CreditNote_CreditNoteID", c => c.Long());
            CreateIndex("dbo.InvoiceItem", "CreditNote_CreditNoteID");
            AddForeignKey("dbo.InvoiceItem", "CreditNote_CreditNoteID", "dbo.CreditNote", "CreditNoteID");
        }
        
        public override void Down()
        {
            // Foreign keys go first, since their indexes, columns and target table cannot be
            // removed while constraints reference them.
            DropForeignKey("dbo.CreditNote", "Matter_MatterID", "dbo.Matter");
            DropForeignKey("dbo.InvoiceItem", "CreditNote_CreditNoteID", "dbo.CreditNote");
            DropForeignKey("dbo.CreditNote", "InvoiceID", "dbo.Invoice");
            DropIndex("dbo.CreditNote", new[] { "Matter_MatterID" });
            DropIndex("dbo.CreditNote", new[] { "InvoiceID" });
            DropIndex("dbo.InvoiceItem", new[] { "CreditNote_CreditNoteID" });
            DropColumn("dbo.InvoiceItem", "CreditNote_CreditNoteID");
            DropTable("dbo.CreditNote");
        }
    }
}
