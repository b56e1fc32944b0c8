/*
 * Entity Framework 6 migration that removes the InvoiceItem-to-CreditNote and CreditNote-to-Matter
 * links, with their indexes and columns, leaving CreditNote tied only to Invoice; Down restores
 * both links.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CreditNoteFKFix : DbMigration
    {
        public override void Up()
        {
            // Constraints must be dropped before their indexes and columns.
            DropForeignKey("dbo.InvoiceItem", "CreditNote_CreditNoteID", "dbo.CreditNote");
            DropForeignKey("dbo.CreditNote", "Matter_MatterID", "dbo.Matter");
            DropIndex("dbo.InvoiceItem", new[] { "CreditNote_CreditNoteID" });
            DropIndex("dbo.CreditNote", new[] { "Matter_MatterID" });
            DropColumn("dbo.InvoiceItem", "CreditNote_CreditNoteID");
            DropColumn("dbo.CreditNote", "Matter_MatterID");
        }
        
        public override void Down()
        {
            // Restored columns are nullable, so existing rows get NULL and the foreign keys can be
            // added without failing.
            AddColumn("dbo.CreditNote", "Matter_MatterID", c => c.Long());
            AddColumn("dbo.InvoiceItem", "CreditNote_CreditNoteID", c => c.Long());
            CreateIndex("dbo.CreditNote", "Matter_MatterID");
            CreateIndex("dbo.InvoiceItem", "CreditNote_CreditNoteID");
            AddForeignKey("dbo.CreditNote", "Matter_MatterID", "dbo.Matter", "MatterID");
            AddForeignKey("dbo.InvoiceItem", "CreditNote_CreditNoteID", "dbo.CreditNote", "CreditNoteID");
        }
    }
}
