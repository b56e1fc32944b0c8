/*
 * Adds the OpenBilling flag to dbo.BillingPlan on Up and drops it on Down.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CRE3077_OpenBilling : DbMigration
    {
        public override void Up()
        {
            // The column is non-null, so existing plans receive the false default when it is
            // added.
            AddColumn("dbo.BillingPlan", "OpenBilling", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.BillingPlan", "OpenBilling");
        }
    }
}
