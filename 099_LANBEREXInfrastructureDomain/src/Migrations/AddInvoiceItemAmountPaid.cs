/*
 * Adds a required decimal ItemAmountPaid column to InvoiceItem, and Down removes it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddInvoiceItemAmountPaid : DbMigration
    {
        public override void Up()
        {
            // Precision 29 with scale 10 leaves 19 integer digits and 10 decimal places.
            AddColumn("dbo.InvoiceItem", "ItemAmountPaid", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.InvoiceItem", "ItemAmountPaid");
        }
    }
}
