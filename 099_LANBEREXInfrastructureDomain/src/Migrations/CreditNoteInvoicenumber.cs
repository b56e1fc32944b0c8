/*
 * Entity Framework 6 migration adding an unbounded, nullable InvoiceNumber string column to
 * dbo.CreditNote; Down drops it with its data.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CreditNoteInvoicenumber : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CreditNote", "InvoiceNumber", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CreditNote", "InvoiceNumber");
        }
    }
}
