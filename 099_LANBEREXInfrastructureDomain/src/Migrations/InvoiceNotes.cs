/*
 * An Entity Framework 6 migration that adds the InvoiceNote table, which holds free-text notes for
 * invoices. Up creates the table and Down drops it. InvoiceID is nullable, so a note may have no
 * invoice. Its foreign key has no cascade, so deleting an invoice that still has notes is
 * rejected.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceNotes : DbMigration
    {
        public override void Up()
        {
            // NoteText is required. It omits unicode: false, so it becomes nvarchar(4000), unlike
            // the varchar audit columns.
            CreateTable(
                "dbo.InvoiceNote",
                c => new
                    {
                        NoteID = c.Long(nullable: false, identity: true),
                        InvoiceID = c.Long(),
                        NoteText = c.String(nullable: false, maxLength: 4000),
                        VersionNumber = c
                            .Binary(
                                nullable: false,
                                fixedLength: true,
                                timestamp: true,
                                storeType: "rowversion"),
                        DateAdded = c.DateTime(nullable: false),
                        AddedBy = c.String(maxLength: 50, unicode: false),
                        DateChanged = c.DateTime(nullable: false),
                        ChangedBy = c.String(maxLength: 50, unicode: false),
                        RowGUID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.NoteID)
                .ForeignKey("dbo.Invoice", t => t.InvoiceID)
                .Index(t => t.InvoiceID);
            
        }
        
        public override void Down()
        {
            // The constraint is dropped before its index and the table, reversing the order in Up.
            DropForeignKey("dbo.InvoiceNote", "InvoiceID", "dbo.Invoice");
            DropIndex("dbo.InvoiceNote", new[] { "InvoiceID" });
            DropTable("dbo.InvoiceNote");
        }
    }
}
