/*
 * Entity Framework migration that makes InvoiceInstalmentPlan.InvoiceID a non-nullable bigint in
 * Up and turns it back into a nullable bigint in Down, rebuilding its index around each change.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddInvoiceInstallmentPlanForeignKey : DbMigration
    {
        public override void Up()
        {
            // The index is dropped before the column is altered and recreated after it, so the
            // alteration does not run against an indexed column.
            DropIndex("dbo.InvoiceInstalmentPlan", new[] { "InvoiceID" });
            // Any existing rows with a null InvoiceID make this step fail.
            AlterColumn("dbo.InvoiceInstalmentPlan", "InvoiceID", c => c.Long(nullable: false));
            CreateIndex("dbo.InvoiceInstalmentPlan", "InvoiceID");
        }
        
        public override void Down()
        {
            DropIndex("dbo.InvoiceInstalmentPlan", new[] { "InvoiceID" });
            AlterColumn("dbo.InvoiceInstalmentPlan", "InvoiceID", c => c.Long());
            CreateIndex("dbo.InvoiceInstalmentPlan", "InvoiceID");
        }
    }
}
