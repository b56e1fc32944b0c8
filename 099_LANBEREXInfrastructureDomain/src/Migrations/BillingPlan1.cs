/*
 * Links each invoice item to an optional billing stage by adding a nullable BillingStageID column
 * to dbo.InvoiceItem, indexed and referencing dbo.MatterBillingStage.MatterBillingStageID.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class BillingPlan1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.InvoiceItem", "BillingStageID", c => c.Long());
            CreateIndex("dbo.InvoiceItem", "BillingStageID");
            AddForeignKey("dbo.InvoiceItem", "BillingStageID", "dbo.MatterBillingStage", "MatterBillingStageID");
        }
        
        public override void Down()
        {
            // The teardown runs in reverse order of Up: key, index, column. The column can't go
            // while the key or index still uses it.
            DropForeignKey("dbo.InvoiceItem", "BillingStageID", "dbo.MatterBillingStage");
            DropIndex("dbo.InvoiceItem", new[] { "BillingStageID" });
            DropColumn("dbo.InvoiceItem", "BillingStageID");
        }
    }
}
