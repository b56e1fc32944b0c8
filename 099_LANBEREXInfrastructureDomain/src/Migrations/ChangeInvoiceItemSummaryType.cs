/*
 * Widens dbo.InvoiceItem.Summary to unlimited length; Down restores the 4000-character limit,
 * which can fail if any stored summary has grown longer.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeInvoiceItemSummaryType : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.InvoiceItem", "Summary", c => c.String());
        }
        
        public override void Down()
        {
            AlterColumn("dbo.InvoiceItem", "Summary", c => c.String(maxLength: 4000));
        }
    }
}
