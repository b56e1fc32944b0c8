/*
 * An Entity Framework 6 migration that adds the InvoiceLabel link table, which ties an invoice to
 * a label. Up creates the table with its keys and indexes. Down removes the constraints and
 * indexes, then the table. Only the invoice foreign key cascades: deleting an invoice removes its
 * label links, while deleting a label that is still linked is refused.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddInvoiceLabel : DbMigration
    {
        public override void Up()
        {
            // SQL Server fills VersionNumber as a rowversion on each insert and update. The audit
            // columns are non-nullable except the varchar(50) user names.
            CreateTable(
                "dbo.InvoiceLabel",
                c => new
                    {
                        InvoiceLabelID = c.Long(nullable: false, identity: true),
                        InvoiceID = c.Long(nullable: false),
                        LabelID = c.Long(nullable: false),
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
                .PrimaryKey(t => t.InvoiceLabelID)
                .ForeignKey("dbo.Invoice", t => t.InvoiceID, cascadeDelete: true)
                .ForeignKey("dbo.Label", t => t.LabelID)
                .Index(t => t.LabelID)
                .Index(t => t.InvoiceID);
            
        }
        
        public override void Down()
        {
            // The steps undo Up in reverse order: foreign keys first, then the indexes they used,
            // and the table last.
            DropForeignKey("dbo.InvoiceLabel", "LabelID", "dbo.Label");
            DropForeignKey("dbo.InvoiceLabel", "InvoiceID", "dbo.Invoice");
            DropIndex("dbo.InvoiceLabel", new[] { "InvoiceID" });
            DropIndex("dbo.InvoiceLabel", new[] { "LabelID" });
            DropTable("dbo.InvoiceLabel");
        }
    }
}
