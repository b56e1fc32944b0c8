/*
 * Switches InvoiceItem.Tax between decimal(18,2) and decimal(29,10), dropping two InvoiceItem
 * indexes before the column change in both directions.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DecimalPrecision1 : DbMigration
    {
        public override void Up()
        {
            // Neither Up nor Down recreates these indexes after the column is altered.
            DropIndex("dbo.InvoiceItem", "IX_InvoiceItem_Details");
            DropIndex("dbo.InvoiceItem", "InvoiceItem_Index_01");
            // Precision 29 with scale 10 leaves 19 digits before the decimal point, against 16
            // under precision 18 with scale 2.
            AlterColumn("dbo.InvoiceItem", "Tax", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropIndex("dbo.InvoiceItem", "IX_InvoiceItem_Details");
            DropIndex("dbo.InvoiceItem", "InvoiceItem_Index_01");
            AlterColumn("dbo.InvoiceItem", "Tax", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
