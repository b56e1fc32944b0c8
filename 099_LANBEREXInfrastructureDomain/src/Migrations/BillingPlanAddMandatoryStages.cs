/*
 * Adds the MandatoryStages flag to dbo.BillingPlan on Up and drops it on Down.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class BillingPlanAddMandatoryStages : DbMigration
    {
        public override void Up()
        {
            // The false default fills existing rows, because a non-null column cannot be added to
            // a table that already has rows without one.
            AddColumn("dbo.BillingPlan", "MandatoryStages", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.BillingPlan", "MandatoryStages");
        }
    }
}
